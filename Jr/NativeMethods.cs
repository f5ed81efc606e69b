using System;
using System.IO;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;
using System.Windows.Forms;

internal partial class Module1
{
    [DllImport("msvcrt", EntryPoint = "malloc", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void* @new(uint size);

    [DllImport("msvcrt", EntryPoint = "exit", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void exit(int code);

    [DllImport("msvcrt", EntryPoint = "__CxxQueryExceptionSize", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int __CxxQueryExceptionSize();

    [DllImport("msvcrt", EntryPoint = "__CxxDetectRethrow", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int __CxxDetectRethrow(void* exception);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static extern unsafe bool SbcDbOpen(SbcDb* db, Utf8String* path);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static extern unsafe bool SbcDbClose(SbcDb* db);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static extern unsafe bool SbcDbGetRecord(SbcDb* db, int id, uint index, [MarshalAs(UnmanagedType.U1)] bool flag, int* recordId, Utf8String* name, Utf8String* value, int* state);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static extern unsafe bool SbcDbSetState(SbcDb* db, int id, int state);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static extern unsafe bool SbcDbSetFlag(SbcDb* db, int id, int flag);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static extern unsafe bool SbcDbGetCount(SbcDb* db, int id, uint* count);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static extern unsafe bool SbcDbGetId(SbcDb* db, int id, uint index, int* result);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static extern unsafe bool SbcDbGetTotal(SbcDb* db, int* value);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static extern unsafe bool SbcDbGetTotal(SbcDb* db, uint* value);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static extern unsafe bool SbcModelDownload(SbcModel* model, int bookId, PathString* path, DLMonitor* monitor);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static extern unsafe bool SbcModelImport(SbcModel* model, Utf8String* userId, Utf8String* password, PathString* path, Utf8String* message);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static extern unsafe bool SbcModelExport(SbcModel* model, PathString* path, Utf8String* message);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe uint SbcModelGetBookCount(SbcModel* model, [MarshalAs(UnmanagedType.U1)] bool all);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static extern unsafe bool SbcModelGetBookName(SbcModel* model, uint index, [MarshalAs(UnmanagedType.U1)] bool all, Utf8String* name, int* id);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static extern unsafe bool SbcModelGetBookId(SbcModel* model, uint index, [MarshalAs(UnmanagedType.U1)] bool all, int* id);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static extern unsafe bool SbcModelSetBookName(SbcModel* model, uint index, [MarshalAs(UnmanagedType.U1)] bool all, Utf8String* name, int id);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static extern unsafe bool SbcModelFindBook(SbcModel* model, int* id, uint* index, Utf8String* name, int kind);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static extern unsafe bool SbcModelGetListCount(SbcModel* model, uint* count);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static extern unsafe bool SbcModelGetBookDetail(SbcModel* model, int id, Utf8String* title, Utf8String* author, Utf8String* publisher, Utf8String* note);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static extern unsafe bool SbcModelGetBookDetail(SbcModel* model, uint index, int* id, Utf8String* title, Utf8String* author, Utf8String* publisher, Utf8String* note);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static extern unsafe bool SbcModelGetCatalogCount(SbcModel* model, uint* count);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static extern unsafe bool SbcModelGetBookInfo(SbcModel* model, uint index, SbcBookInfo* info);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static extern unsafe bool SbcModelGetBookInfoCount(SbcModel* model, int kind, [MarshalAs(UnmanagedType.U1)] bool all, uint* count);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static extern unsafe bool SbcModelGetBookInfoAt(SbcModel* model, int kind, [MarshalAs(UnmanagedType.U1)] bool all, uint index, SbcBookInfo* info);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static extern unsafe bool SbcModelGetInstanceCount(SbcModel* model, int bookId, int kind, int state, uint* count);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static extern unsafe bool SbcModelGetInstanceInfo(SbcModel* model, int bookId, int kind, int state, uint index, SbcBookInstanceInfo* info);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static extern unsafe bool SbcModelGetInstanceById(SbcModel* model, int instanceId, SbcBookInstanceInfo* info);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static extern unsafe bool SbcModelSetInstanceState(SbcModel* model, int instanceId, int kind, int state);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static extern unsafe bool SbcModelGetInstanceState(SbcModel* model, int instanceId, int kind, int* state);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static extern unsafe bool SbcModelRemovePath(SbcModel* model, PathString* path);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static extern unsafe bool SbcModelSetUser(SbcModel* model, Utf8String* user);

    [DllImport("msvcrt", EntryPoint = "_CxxThrowException", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void _CxxThrowException(void* exception, _s__ThrowInfo* throwInfo);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe y* YConstruct(y* str);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void YDestroy(y* str);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void YClear(y* str);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void YAssign(y* str, y* other);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void YCopy(y* target, y* source);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void YAssign(y* str, sbyte* text);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe sbyte* YCStr(y* str);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int DaFind(da* array, sbyte* key);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static extern unsafe bool PathExists(PathString* path, bool* isDirectory);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static extern unsafe bool FileCopy(PathString* source, PathString* destination, FileManager.Status* status);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe db* DbConstruct(db* document, sbyte* text);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void DbDestroy(db* document);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe bc* DbGetElement(db* document, sbyte* name);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe uint DbWrite(db* document, y* output, [MarshalAs(UnmanagedType.U1)] bool indent);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe ushort* CpData(cp* str);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe PthreadMutex* MutexConstruct(PthreadMutex* mutex);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void MutexDestroy(PthreadMutex* mutex);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int CvCompare(cv* left, cv* right);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe Utf8String* Utf8StringConstruct(Utf8String* str);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe PathString* PathStringConstruct(PathString* path, sbyte* text);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe PathString* PathStringConstruct(PathString* path, PathString* other);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe PathString* PathStringConstruct(PathString* path);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void PathStringDestroy(PathString* path);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void PathStringSetUtf8(PathString* path, sbyte* text);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void PathStringCombine(PathString* result, PathString* directory, sbyte* name);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void PathStringCombine(PathString* result, PathString* directory, PathString* name);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void PathStringNormalize(PathString* path);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe uint PathStringLength(PathString* path);

    [DllImport("msvcrt", EntryPoint = "__CxxUnregisterExceptionObject", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void __CxxUnregisterExceptionObject(void* exceptionState, int caught);

    [DllImport("msvcrt", EntryPoint = "free", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void delete(void* pointer);

    [DllImport("msvcrt", EntryPoint = "__CxxExceptionFilter", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int __CxxExceptionFilter(void* exception, void* type, int flags, void* copy);

    [DllImport("kernel32", EntryPoint = "CopyFileW", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int CopyFileW(char* existingFileName, char* newFileName, int failIfExists);

    [DllImport("msvcrt", EntryPoint = "__CxxRegisterExceptionObject", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int __CxxRegisterExceptionObject(void* exception, void* storage);

    [DllImport("msvcrt", EntryPoint = "abort", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void FacetIncRef(std.locale.facet* facet);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void SbcDbSetPath(SbcDb* db, PathString* path);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe SbcModel* SbcModelConstruct(SbcModel* model);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void SbcModelDestroy(SbcModel* model);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static extern unsafe bool SbcModelGetBookById(SbcModel* model, int bookId, SbcBookInfo* info);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static extern unsafe bool SbcModelSetBookState(SbcModel* model, int bookId, int state);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static extern unsafe bool SbcModelDeleteBook(SbcModel* model, int bookId);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static extern unsafe bool SbcModelSetDataDir(SbcModel* model, PathString* path);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void DeviceInfoSetProxy(DeviceInfoWin* info, ProxyType type, y* address, int port);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void DeviceInfoGetProxy(DeviceInfoWin* info, ProxyType* type, y* address, int* port);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static extern unsafe bool DeviceInfoLoad(DeviceInfoWin* info, [MarshalAs(UnmanagedType.U1)] bool useMachine);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static extern unsafe bool DeviceInfoSave(DeviceInfoWin* info, [MarshalAs(UnmanagedType.U1)] bool useMachine);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static extern unsafe bool DeviceInfoCreate(DeviceInfoWin* info, [MarshalAs(UnmanagedType.U1)] bool useMachine);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe y* YConstruct(y* str, y* other);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe cp* CpConstruct(cp* str, ushort* text);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void CpDestroy(cp* str);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe ie* IeConstruct(ie* list, cp* path);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void IeDestroy(ie* list);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe gv* IeGetItem(ie* list, int index);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe uint IeFind(ie* list, cp* name, [MarshalAs(UnmanagedType.U1)] bool ignoreCase);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static extern unsafe bool ConvertEncoding(CeId from, CeId to, cp* source, y* destination);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe uint CvLength(cv* str);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe PathString* PathStringCopyAssign(PathString* path, PathString* other);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void PathStringAssign(PathString* path, sbyte* text);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void PathStringAssign(PathString* path, PathString* other);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void PathStringAppend(PathString* path, char* text);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void PathStringAppend(PathString* path, sbyte* text);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void PathStringAppend(PathString* path, ushort ch);

    [DllImport("msvcrt", EntryPoint = "free", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void FreeMemory(void* pointer);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static extern unsafe bool Unzip(std.@string* zipPath, std.@string* destination);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void WebInterfaceSetPath(WebInterface* web, PathString* path);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void SbcWebInterfaceSetEndpoint(SbcWebInterface* web, Utf8String* url);

    [DllImport("msvcrt", EntryPoint = "malloc", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void* AllocateMemory(uint size);

    [DllImport("msvcrt", EntryPoint = "memmove", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void* memmove(void* destination, void* source, uint count);

    [DllImport("msvcrt", EntryPoint = "abort", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void __ExceptionPtrCopy(void* destination, void* source);

    [DllImport("msvcrt", EntryPoint = "abort", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void RaiseLengthError(sbyte* message);

    [DllImport("msvcrt", EntryPoint = "abort", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe std._Lockit* LockitConstruct(std._Lockit* lockit, int kind);

    [DllImport("msvcrt", EntryPoint = "abort", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void LockitDestroy(std._Lockit* lockit);

    [DllImport("msvcrt", EntryPoint = "abort", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void RaiseOutOfRange(sbyte* message);

    [DllImport("msvcrt", EntryPoint = "??0exception@@QAE@ABV0@@Z", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe std.exception* ExceptionConstruct(std.exception* exception, std.exception* other);

    [DllImport("msvcrt", EntryPoint = "??0exception@@QAE@ABQBD@Z", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe std.exception* ExceptionConstruct(std.exception* exception, sbyte** message);

    [DllImport("msvcrt", EntryPoint = "??1exception@@UAE@XZ", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void ExceptionDestroy(std.exception* exception);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void YAssign(y* str, sbyte* text, uint length);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe uint DaSize(da* array);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe uint EncodeToString(byte* data, uint length, y* output);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe uint EncodeToBuffer(byte* data, uint length, Allocator* output);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe Allocator* AllocatorConstruct(Allocator* allocator, uint size);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void AllocatorDestroy(Allocator* allocator);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static extern unsafe bool SbcModelQuery(SbcModel* model, Utf8String* method, Utf8String* path, Utf8String* body, JsonValue** response);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static extern unsafe bool SbcModelPost(SbcModel* model, Utf8String* method, Utf8String* path, Utf8String* body, JsonValue** response);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static extern unsafe bool SbcModelLogin(SbcModel* model, Utf8String* userId, Utf8String* password, Utf8String* message);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static extern unsafe bool SbcModelSync(SbcModel* model);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static extern unsafe bool SbcModelSyncUser(SbcModel* model, int userId);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe Utf8String* Utf8StringConstruct(Utf8String* str, sbyte* text);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe ko* KoConstruct(ko* value);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe cp* CpConstruct(cp* str);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void CpAppend(cp* str, ushort ch);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe CompositIFilter* CreateEncodingFilter(CeId from, CeId to);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe kw* KwConstruct(kw* flow, cp* text);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe kx* KxConstruct(kx* flow, ko* source);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe ky* KyConstruct(ky* flow, y* text);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe UnivString* UnivStringConstruct(UnivString* str, CeId encoding, ko* source);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe UnivString* UnivStringConstruct(UnivString* str, CeId encoding, y* source);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void UnivStringDestroy(UnivString* str);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe cp* UnivStringGet(UnivString* str, CeId encoding);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe Conveyer* ConveyerConstruct(Conveyer* conveyer, IFlow* source, OFlow* destination);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void ConveyerRun(Conveyer* conveyer);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void PathStringAssign(PathString* path, ushort* text);

    [MethodImpl(MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool InitializeLibrary() => true;

    [MethodImpl(MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool FinalizeLibrary() => true;

    [DllImport("kernel32", EntryPoint = "Sleep", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void Sleep(uint milliseconds);

    [DllImport("msvcrt", EntryPoint = "abort", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int __FrameUnwindFilter(_EXCEPTION_POINTERS* pointers);

    [DllImport("msvcrt", EntryPoint = "abort", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void terminate();

    internal static unsafe void Utf8StringDestroy(Utf8String* self)
    {
        YDestroy((y*)self);
    }

    internal static unsafe SbcDb* SbcModelGetDb(SbcModel* self)
    {
        return (SbcDb*)self;
    }

    internal static unsafe Utf8String* SbcModelGetUserId(SbcModel* self)
    {
        return (Utf8String*)((int)self + 72);
    }

    internal static unsafe Utf8String* SbcModelGetUserName(SbcModel* self)
    {
        return (Utf8String*)((int)self + 100);
    }

    internal static unsafe int SbcModelGetStatus(SbcModel* self)
    {
        return *(int*)((int)self + 68);
    }

    internal static unsafe int SbcModelGetErrorCode(SbcModel* self)
    {
        return *(int*)((int)self + 0xa0);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool SbcModelIsLoggedIn(SbcModel* self)
    {
        return *(byte*)((int)self + 0xac) != 0;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool SbcModelIsOnline(SbcModel* self)
    {
        return *(byte*)((int)self + 0xad) != 0;
    }

    internal static unsafe SbcModel* AppModelGetSbcModel(DlManAppModel* self)
    {
        return (SbcModel*)((int)self + 8);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool AppModelCanSaveSettings(DlManAppModel* self)
    {
        return *(byte*)((int)self + 0xba) != 0;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool AppModelGetPortableAutoErasing(DlManAppModel* self)
    {
        return *(byte*)((int)self + 0x170) != 0;
    }

    internal static unsafe PathString* AppModelGetDataDir(DlManAppModel* self)
    {
        return (PathString*)((int)self + 244);
    }

    internal static unsafe PathString* AppModelGetAmisPath(DlManAppModel* self)
    {
        return (PathString*)((int)self + 372);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool AppModelGetUseDere(DlManAppModel* self)
    {
        return *(byte*)((int)self + 400) != 0;
    }

    internal static unsafe void AppModelSetUseDere(DlManAppModel* self, [MarshalAs(UnmanagedType.U1)] bool value)
    {
        *(bool*)((int)self + 400) = value;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool AppModelGetUseCb(DlManAppModel* self)
    {
        return *(byte*)((int)self + 0x191) != 0;
    }

    internal static unsafe void AppModelSetUseCb(DlManAppModel* self, [MarshalAs(UnmanagedType.U1)] bool value)
    {
        *(bool*)((int)self + 0x191) = value;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool AppModelGetKeepZipFile(DlManAppModel* self)
    {
        return *(byte*)((int)self + 0x150) != 0;
    }

    internal static unsafe void AppModelSetKeepZipFile(DlManAppModel* self, [MarshalAs(UnmanagedType.U1)] bool value)
    {
        *(bool*)((int)self + 0x150) = value;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool AppModelGetShowZipNumber(DlManAppModel* self)
    {
        return *(byte*)((int)self + 0x151) != 0;
    }

    internal static unsafe void AppModelSetShowZipNumber(DlManAppModel* self, [MarshalAs(UnmanagedType.U1)] bool value)
    {
        *(bool*)((int)self + 0x151) = value;
    }

    internal static unsafe y* AppModelGetEndpointUrl(DlManAppModel* self)
    {
        return (y*)((int)self + 0x134);
    }

    internal static unsafe void AppModelSetEndpointUrl(DlManAppModel* self, y* url)
    {
        YAssign((y*)((int)self + 0x134), url);
    }

    internal static unsafe PathString* AppModelGetExportDir(DlManAppModel* self)
    {
        return (PathString*)((int)self + 340);
    }

    internal static unsafe ImportSbdd* ImportSbddConstruct(ImportSbdd* self)
    {
        PathStringConstruct((PathString*)((int)self + 8));
        return self;
    }

    internal static unsafe void ImportSbddDestroy(ImportSbdd* self)
    {
        PathStringDestroy((PathString*)((int)self + 8));
    }

    internal static unsafe void DLMonitorDestroy(DLMonitor* self)
    {
        MutexDestroy((PthreadMutex*)((int)self + 20));
    }

    internal static unsafe char* wmemmove(char* _S1, char* _S2, uint _N)
    {
        return (char*)memmove((void*)_S1, (void*)_S2, _N << 1);
    }

    internal static unsafe SbcWebInterface* SbcModelGetWebInterface(SbcModel* self)
    {
        return (SbcWebInterface*)((int)self + 32);
    }

    internal static unsafe void DlManModelSetSbcModel(DlManModel* self, SbcModel* sbc_model_)
    {
        *(SbcModel**)self = sbc_model_;
    }

    internal static unsafe DeviceInfoWin* GetDeviceInfo()
    {
        return deviceInfo;
    }

    [SpecialName]
    internal static unsafe std._Exception_ptr* ExceptionPtrCopy(std._Exception_ptr* self, std._Exception_ptr* _Rhs)
    {
        __ExceptionPtrCopy((void*)self, (void*)_Rhs);
        return self;
    }

    internal static unsafe char* WideCharMove(char* _First1, char* _First2, uint _Count)
    {
        return (char*)memmove((void*)_First1, (void*)_First2, _Count << 1);
    }

    internal static unsafe void WideCharAssign(char* _Left, char* _Right)
    {
        *(short*)_Left = *(short*)_Right;
    }

    internal static unsafe uint CharLength(sbyte* _First)
    {
        sbyte* _Ptr = _First;
        if (*_First != 0)
        {
            do
            {
                _Ptr += 1;
            }
            while ((int)(*(sbyte*)((int)_Ptr)) != 0);
        }
        return (uint)((int)_Ptr - (int)_First);
    }

    internal static unsafe sbyte* CharMove(sbyte* _First1, sbyte* _First2, uint _Count)
    {
        return (sbyte*)memmove((void*)_First1, (void*)_First2, _Count);
    }

    internal static unsafe void CharAssign(sbyte* _Left, sbyte* _Right)
    {
        *(sbyte*)_Left = *(sbyte*)_Right;
    }

    [SpecialName]
    internal static unsafe std._Iterator_base12* IteratorBaseCopy(std._Iterator_base12* self, std._Iterator_base12* _Right)
    {
        *(int*)self = 0;
        *(int*)((int)self + 4) = 0;
        IteratorBaseAdopt(self, _Right);
        return self;
    }

    internal static unsafe void IteratorBaseDestroy(std._Iterator_base12* self)
    {
    }

    [SpecialName]
    internal static unsafe std.fo* AllocatorCopy(std.fo* self, std.fo* other)
    {
        return self;
    }

    internal static unsafe void RuntimeErrorDestroy(std.runtime_error* self)
    {
        ExceptionDestroy((std.exception*)self);
    }

    [SpecialName]
    internal static unsafe std.locale* LocaleCopy(std.locale* self, std.locale* _Right)
    {
        std.locale.facet* facet = *(std.locale.facet**)_Right;
        *(std.locale.facet**)self = facet;
        FacetIncRef(facet);
        return self;
    }

    internal static unsafe void SystemErrorDestroy(std.system_error* self)
    {
        ExceptionDestroy((std.exception*)self);
    }

    internal static unsafe void IosFailureDestroy(std.ios_base.failure* self)
    {
        ExceptionDestroy((std.exception*)self);
    }

    internal static unsafe DlManAppModel* AppModelGetInstance()
    {
        if (appModelInstance == null)
        {
            DlManAppModel* memory = (DlManAppModel*)@new(404u);
            bool constructed = false;
            DlManAppModel* result;
            try
            {
                if (memory != null)
                {
                    result = AppModelConstruct(memory);
                }
                else
                {
                    result = null;
                }
                constructed = true;
            }
            finally
            {
                if (!constructed)
                {
                    delete((void*)memory);
                }
            }
            appModelInstance = result;
        }
        return appModelInstance;
    }

    internal static unsafe DlManAppModel* AppModelPeekInstance()
    {
        return appModelInstance;
    }

    internal static unsafe void AppModelDeleteInstance()
    {
        DlManAppModel* instance = appModelInstance;
        if (appModelInstance != null)
        {
            AppModelDestroy(appModelInstance);
            delete((void*)instance);
        }
        appModelInstance = null;
    }

    internal static unsafe void* AppModelDelete(DlManAppModel* self, uint flags)
    {
        AppModelDestroy(self);
        if ((flags & 1u) != 0u)
        {
            delete((void*)self);
        }
        return (void*)self;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool AppModelReadInstallDir(DlManAppModel* self)
    {
        bool result = false;
        Microsoft.Win32.RegistryKey localMachine = Microsoft.Win32.Registry.LocalMachine;
        if (localMachine == null)
        {
            result = false;
        }
        else
        {
            Microsoft.Win32.RegistryKey registryKey = localMachine.OpenSubKey("SOFTWARE\\CALSARO\\DaisyPod4");
            if (registryKey == null)
            {
                localMachine.Close();
            }
            else
            {
                object value = registryKey.GetValue("InstDir", "");
                if (value != null)
                {
                    AssignManagedString((string)value, (PathString*)((int)self + 216));
                }
                else
                {
                    registryKey.Close();
                    localMachine.Close();
                }
                registryKey.Close();
                localMachine.Close();
                result = true;
            }
        }
        return result;
    }

    internal static unsafe string AppModelGetInstallDir(DlManAppModel* self)
    {
        return ToManagedString((cp*)((int)self + 216));
    }

    internal static unsafe void AppModelSetDefaultDataDir(DlManAppModel* self)
    {
        AssignManagedString(Environment.GetEnvironmentVariable("SystemDrive") + "\\DaisyPod4", (PathString*)((int)self + 244));
    }

    internal static unsafe void AppModelSetDataPath(DlManAppModel* self, string data_path)
    {
        AssignManagedString(data_path, (PathString*)((int)self + 244));
        AssignManagedString(data_path, (PathString*)((int)self + 188));
    }

    internal static unsafe void AppModelApplyEndpointUrl(DlManAppModel* self)
    {
        SbcWebInterfaceSetEndpoint((SbcWebInterface*)((int)self + 40), (Utf8String*)((int)self + 0x134));
    }

    internal static unsafe void AppModelSetDataDir(DlManAppModel* self, PathString* dir)
    {
        PathStringAssign((PathString*)((int)self + 244), dir);
    }

    internal static unsafe void AppModelSetAmisPath(DlManAppModel* self, PathString* path)
    {
        PathStringAssign((PathString*)((int)self + 372), path);
    }

    internal static unsafe void AppModelGetProxy(DlManAppModel* self, ProxyType* pt, y* address, int* port)
    {
        *(int*)pt = *(int*)((int)self + 272);
        YCopy((y*)address, (y*)((int)self + 276));
        *port = *(int*)((int)self + 304);
    }

    internal static unsafe void AppModelSetProxy(DlManAppModel* self, ProxyType pt, y* address, int port)
    {
        *(int*)((int)self + 272) = (int)pt;
        YCopy((y*)((int)self + 276), (y*)address);
        *(int*)((int)self + 0x130) = port;
    }

    internal static unsafe void AppModelSetExportDir(DlManAppModel* self, PathString* path)
    {
        PathStringAssign((PathString*)((int)self + 340), path);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool AppModelSetModelDataDir(DlManAppModel* self, PathString* path)
    {
        return SbcModelSetDataDir((SbcModel*)((int)self + 8), (PathString*)path);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool AppModelRemoveModelPath(DlManAppModel* self, PathString* path)
    {
        return SbcModelRemovePath((SbcModel*)((int)self + 8), (PathString*)path);
    }

    internal static unsafe void AppModelSetPortableAutoErasing(DlManAppModel* self, [MarshalAs(UnmanagedType.U1)] bool value)
    {
        *(bool*)((int)self + 0x170) = value;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool AppModelLoadSettings(DlManAppModel* self)
    {
        bool result = false;
        Microsoft.Win32.RegistryKey registryKey = null;
        Microsoft.Win32.RegistryKey rootKey = null;
        try
        {
            rootKey = Microsoft.Win32.Registry.LocalMachine;
            if (rootKey == null)
            {
                return false;
            }
            registryKey = rootKey.OpenSubKey("SOFTWARE\\CALSARO\\DaisyPod4");
            if (registryKey == null)
            {
                rootKey.Close();
            }
            else
            {
                object value = registryKey.GetValue("useHKLM");
                if (value != null)
                {
                    if (Convert.ToInt32(value) != 1)
                    {
                        *((sbyte*)((int)self + 185)) = 0;
                    }
                    else
                    {
                        *((sbyte*)((int)self + 186)) = 0;
                        *((sbyte*)((int)self + 185)) = 1;
                    }
                }
                else
                {
                    *((sbyte*)((int)self + 185)) = 0;
                }
                object value2 = registryKey.GetValue("DefaultUseDERE");
                if (value2 != null)
                {
                    *((sbyte*)((int)self + 400)) = (sbyte)((Convert.ToInt32(value2) == 0) ? 0 : 1);
                }
                object value3 = registryKey.GetValue("DefaultUseCB");
                if (value3 != null)
                {
                    *((sbyte*)((int)self + 401)) = (sbyte)((Convert.ToInt32(value3) == 0) ? 0 : 1);
                }
                object value4 = registryKey.GetValue("DefaultPortableAutoErasing");
                if (value4 != null)
                {
                    *((sbyte*)((int)self + 368)) = (sbyte)((Convert.ToInt32(value4) == 0) ? 0 : 1);
                }
            }
            bool keyOpened = true;
            if (*((byte*)((int)self + 185)) == 0)
            {
                registryKey?.Close();
                rootKey = Microsoft.Win32.Registry.CurrentUser;
                if (rootKey == null)
                {
                    return false;
                }
                registryKey = rootKey.OpenSubKey("SOFTWARE\\CALSARO\\DaisyPod4", true);
                if (registryKey == null)
                {
                    registryKey = rootKey.CreateSubKey("SOFTWARE\\CALSARO\\DaisyPod4");
                    if (registryKey == null)
                    {
                        rootKey.Close();
                        keyOpened = false;
                    }
                }
            }
            if (keyOpened)
            {
                bool dataDirStored = false;
                if (*((byte*)((int)self + 186)) != 0)
                {
                    PathString* dataPath = (PathString*)((int)self + 188);
                    if (CvLength((cv*)dataPath) > 0u)
                    {
                        PathStringAssign((PathString*)((int)self + 244), dataPath);
                        string text = ToManagedString((cp*)dataPath);
                        registryKey.SetValue("DataDir", text, Microsoft.Win32.RegistryValueKind.String);
                        dataDirStored = true;
                    }
                }
                if (!dataDirStored)
                {
                    object obj = registryKey.GetValue("DataDir");
                    if (obj != null)
                    {
                        string text2 = (string)obj;
                        AssignManagedString(text2, (PathString*)((int)self + 0xf4));
                    }
                    else if (*((byte*)((int)self + 0xba)) != 0)
                    {
                        string text3 = ToManagedString((cp*)((int)self + 244));
                        registryKey.SetValue("DataDir", text3, Microsoft.Win32.RegistryValueKind.String);
                    }
                }
                if (!DeviceInfoLoad(GetDeviceInfo(), *((byte*)((int)self + 185)) != 0))
                {
                    DeviceInfoCreate(GetDeviceInfo(), *((byte*)((int)self + 185)) != 0);
                }
                DeviceInfoGetProxy(GetDeviceInfo(), (ProxyType*)((int)self + 0x110), (y*)((int)self + 0x114), (int*)((int)self + 0x130));
                object obj3 = registryKey.GetValue("EndpointUrl");
                if (obj3 != null)
                {
                    string text4 = (string)obj3;
                    AssignManagedString(text4, (y*)((int)self + 0x134));
                }
                else if (*((byte*)((int)self + 0xba)) != 0)
                {
                    string text5 = ToManagedString((y*)((int)self + 0x134));
                    registryKey.SetValue("EndpointUrl", text5, Microsoft.Win32.RegistryValueKind.String);
                }
                AppModelApplyEndpointUrl(self);
                object obj5 = registryKey.GetValue("KeepZipFile");
                if (obj5 != null)
                {
                    *((sbyte*)((int)self + 0x150)) = (sbyte)((Convert.ToInt32(obj5) == 0) ? 0 : 1);
                }
                else if (*((byte*)((int)self + 0xba)) != 0)
                {
                    int keepZipFile = (*((byte*)((int)self + 0x150)) == 0) ? 0 : 1;
                    registryKey.SetValue("KeepZipFile", keepZipFile, Microsoft.Win32.RegistryValueKind.DWord);
                }
                object obj7 = registryKey.GetValue("ShowZipNumber");
                if (obj7 != null)
                {
                    *((sbyte*)((int)self + 0x151)) = (sbyte)((Convert.ToInt32(obj7) == 0) ? 0 : 1);
                }
                else if (*((byte*)((int)self + 0xba)) != 0)
                {
                    int showZipNumber = (*((byte*)((int)self + 0x151)) == 0) ? 0 : 1;
                    registryKey.SetValue("ShowZipNumber", showZipNumber, Microsoft.Win32.RegistryValueKind.DWord);
                }
                object exportDir = registryKey.GetValue("ExportDir");
                if (exportDir != null)
                {
                    string text6 = (string)exportDir;
                    AssignManagedString(text6, (PathString*)((int)self + 340));
                }
                else if (*((byte*)((int)self + 185)) == 0)
                {
                    string text7 = ToManagedString((cp*)((int)self + 340));
                    registryKey.SetValue("ExportDir", text7, Microsoft.Win32.RegistryValueKind.String);
                }
                object obj2 = registryKey.GetValue("PortableAutoErasing");
                if (obj2 != null)
                {
                    *((sbyte*)((int)self + 368)) = (sbyte)((Convert.ToInt32(obj2) == 0) ? 0 : 1);
                }
                else if (*((byte*)((int)self + 185)) == 0)
                {
                    int autoErasing = (*((byte*)((int)self + 0x170)) == 0) ? 0 : 1;
                    registryKey.SetValue("PortableAutoErasing", autoErasing, Microsoft.Win32.RegistryValueKind.DWord);
                }
            }
            registryKey.Close();
            rootKey.Close();
            rootKey = Microsoft.Win32.Registry.CurrentUser;
            if (rootKey == null)
            {
                return false;
            }
            registryKey = rootKey.OpenSubKey("SOFTWARE\\CALSARO\\DaisyPod4", true);
            if (registryKey == null)
            {
                registryKey = rootKey.CreateSubKey("SOFTWARE\\CALSARO\\DaisyPod4");
                if (registryKey == null)
                {
                    rootKey.Close();
                }
            }
            if (registryKey != null)
            {
                object obj4 = registryKey.GetValue("AmisPath");
                if (obj4 != null)
                {
                    string text8 = (string)obj4;
                    AssignManagedString(text8, (PathString*)((int)self + 372));
                }
                else
                {
                    string text9 = ToManagedString((cp*)((int)self + 0x174));
                    registryKey.SetValue("AmisPath", text9, Microsoft.Win32.RegistryValueKind.String);
                }
                object useDere = registryKey.GetValue("UseDERE");
                if (useDere != null)
                {
                    *((sbyte*)((int)self + 400)) = (sbyte)((Convert.ToInt32(useDere) == 0) ? 0 : 1);
                }
                else
                {
                    int useDereValue = (*((byte*)((int)self + 0x190)) == 0) ? 0 : 1;
                    registryKey.SetValue("UseDERE", useDereValue, Microsoft.Win32.RegistryValueKind.DWord);
                }
                object obj8 = registryKey.GetValue("UseCB");
                if (obj8 != null)
                {
                    *((sbyte*)((int)self + 0x191)) = (sbyte)((Convert.ToInt32(obj8) == 0) ? 0 : 1);
                }
                else
                {
                    int useCbValue = (*((byte*)((int)self + 401)) == 0) ? 0 : 1;
                    registryKey.SetValue("UseCB", useCbValue, Microsoft.Win32.RegistryValueKind.DWord);
                }
                result = true;
            }
        }
        catch (Exception ex)
        {
            string message = ex.Message;
            string details = ex.ToString();
            Console.WriteLine(message);
            Console.WriteLine(details);
        }
        if (registryKey != null)
        {
            registryKey.Close();
        }
        if (rootKey != null)
        {
            rootKey.Close();
        }
        return result;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool AppModelSaveDataDir(DlManAppModel* self)
    {
        bool result = false;
        Microsoft.Win32.RegistryKey registryKey = null;
        Microsoft.Win32.RegistryKey rootKey = null;
        try
        {
            rootKey = Microsoft.Win32.Registry.CurrentUser;
            if (rootKey == null)
            {
                return false;
            }
            registryKey = rootKey.OpenSubKey("SOFTWARE\\CALSARO\\DaisyPod4", true);
            if (registryKey == null)
            {
                registryKey = rootKey.CreateSubKey("SOFTWARE\\CALSARO\\DaisyPod4");
                if (registryKey == null)
                {
                    rootKey.Close();
                }
            }
            if (registryKey != null)
            {
                string text = ToManagedString((cp*)((int)self + 244));
                registryKey.SetValue("DataDir", text, Microsoft.Win32.RegistryValueKind.String);
                result = true;
            }
        }
        catch (Exception)
        {
        }
        if (registryKey != null)
        {
            registryKey.Close();
        }
        if (rootKey != null)
        {
            rootKey.Close();
        }
        return result;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool AppModelSaveSettings(DlManAppModel* self)
    {
        bool result = false;
        if (AppModelSaveUserSettings(self) && AppModelSaveSharedSettings(self))
        {
            result = true;
        }
        return result;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool AppModelSaveUserSettings(DlManAppModel* self)
    {
        bool result = false;
        Microsoft.Win32.RegistryKey registryKey = null;
        Microsoft.Win32.RegistryKey rootKey = null;
        try
        {
            rootKey = Microsoft.Win32.Registry.CurrentUser;
            if (rootKey == null)
            {
                return false;
            }
            registryKey = rootKey.OpenSubKey("SOFTWARE\\CALSARO\\DaisyPod4", true);
            if (registryKey == null)
            {
                registryKey = rootKey.CreateSubKey("SOFTWARE\\CALSARO\\DaisyPod4");
                if (registryKey == null)
                {
                    rootKey.Close();
                }
            }
            if (registryKey != null)
            {
                string text = ToManagedString((cp*)((int)self + 372));
                registryKey.SetValue("AmisPath", text, Microsoft.Win32.RegistryValueKind.String);
                int useDere = (*((byte*)((int)self + 400)) == 0) ? 0 : 1;
                registryKey.SetValue("UseDERE", useDere, Microsoft.Win32.RegistryValueKind.DWord);
                int useCb = (*((byte*)((int)self + 401)) == 0) ? 0 : 1;
                registryKey.SetValue("UseCB", useCb, Microsoft.Win32.RegistryValueKind.DWord);
                result = true;
            }
        }
        catch (Exception)
        {
        }
        if (registryKey != null)
        {
            registryKey.Close();
        }
        if (rootKey != null)
        {
            rootKey.Close();
        }
        return result;
    }

    internal static unsafe string AppModelGetDataDirText(DlManAppModel* self)
    {
        return ToManagedString((cp*)((int)self + 244));
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool AppModelDeleteZipFile(DlManAppModel* self, PathString* zip_path)
    {
        bool result = true;
        string text = ToManagedString((cp*)zip_path);
        try
        {
            File.Delete(text);
        }
        catch (Exception)
        {
            result = false;
        }
        return result;
    }

    internal static unsafe std.@string* StringConstruct(std.@string* self, sbyte* _Ptr)
    {
        *(int*)((int)self + 0x14) = 15;
        *(int*)((int)self + 16) = 0;
        *(sbyte*)self = 0;
        sbyte* ptr = _Ptr;
        if (*_Ptr != 0)
        {
            do
            {
                ptr += 1;
            }
            while ((int)(*(sbyte*)((int)ptr)) != 0);
        }
        int count = (int)ptr - (int)_Ptr;
        StringAssign(self, _Ptr, (uint)count);
        return self;
    }

    internal static unsafe void StringDestroy(std.@string* self)
    {
        if (*(int*)((int)self + 0x14) >= 16)
        {
            delete((void*)(*(int*)self));
        }
        *(int*)((int)self + 0x14) = 15;
        *(int*)((int)self + 16) = 0;
        *(sbyte*)self = 0;
    }

    [SpecialName]
    internal static unsafe std.wstring* WideStringCopy(std.wstring* self, std.wstring* _Right)
    {
        *(int*)((int)self + 0x14) = 7;
        *(int*)((int)self + 16) = 0;
        *(short*)self = 0;
        WideStringAssign(self, _Right, 0u, uint.MaxValue);
        return self;
    }

    internal static unsafe void WideStringDestroy(std.wstring* self)
    {
        if (*(int*)((int)self + 0x14) > 7)
        {
            delete((void*)(*(int*)self));
        }
        *(int*)((int)self + 0x14) = 7;
        *(int*)((int)self + 16) = 0;
        *(short*)self = 0;
    }

    internal static unsafe std.@string* StringAssign(std.@string* self, sbyte* _Ptr)
    {
        sbyte* ptr = _Ptr;
        if (*_Ptr != 0)
        {
            do
            {
                ptr += 1;
            }
            while ((int)(*(sbyte*)((int)ptr)) != 0);
        }
        int count = (int)ptr - (int)_Ptr;
        return StringAssign(self, _Ptr, (uint)count);
    }

    internal static unsafe uint StringSize(std.@string* self)
    {
        return (uint)(*(int*)((int)self + 16));
    }

    internal static unsafe std.hf* StringValConstruct(std.hf* self, std.ha* _Al)
    {
        return self;
    }

    internal static unsafe void StringValDestroy(std.hf* self)
    {
    }

    internal static unsafe std.ha* CharAllocatorConstruct(std.ha* self)
    {
        return self;
    }

    [SpecialName]
    internal static unsafe std.ha* CharAllocatorConstruct(std.ha* self, std.ha* other)
    {
        return self;
    }

    internal static unsafe uint WideStringSize(std.wstring* self)
    {
        return *(uint*)((int)self + 16);
    }

    internal static unsafe std.hi* WideStringValConstruct(std.hi* self, std.hc* _Al)
    {
        return self;
    }

    internal static unsafe void WideStringValDestroy(std.hi* self)
    {
    }

    [SpecialName]
    internal static unsafe std.hc* WideCharAllocatorCopy(std.hc* self, std.hc* other)
    {
        return self;
    }

    internal static unsafe void CharAllocatorDeallocate(std.ha* self, sbyte* _Ptr, uint count)
    {
        delete((void*)_Ptr);
    }

    internal static unsafe void WideStringSetEnd(std.wstring* self, uint _Newsize)
    {
        *(int*)((int)self + 16) = (int)_Newsize;
        char* ptr;
        if (*(int*)((int)self + 0x14) > 7)
        {
            ptr = *(char**)((int)self);
        }
        else
        {
            ptr = (char*)((int)self);
        }
        *(short*)((int)(_Newsize << 1) + (int)ptr) = 0;
    }

    internal static unsafe void WideCharAllocatorDeallocate(std.hc* self, char* _Ptr, uint count)
    {
        delete((void*)_Ptr);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool StringInside(std.@string* self, sbyte* _Ptr)
    {
        if (_Ptr != null)
        {
            sbyte* ptr;
            sbyte* ptr2;
            if (*(int*)((int)self + 0x14) > 15)
            {
                ptr = *(sbyte**)((int)self);
            }
            else
            {
                ptr = (sbyte*)((int)self);
            }
            if ((uint)((int)_Ptr) >= (uint)((int)ptr))
            {
                if (*(int*)((int)self + 0x14) > 15)
                {
                    ptr2 = *(sbyte**)((int)self);
                }
                else
                {
                    ptr2 = (sbyte*)((int)self);
                }
                if ((uint)(*(int*)((int)self + 16) + (int)ptr2) > (uint)((int)_Ptr))
                {
                    return true;
                }
            }
        }
        return false;
    }

    internal static unsafe uint WideStringMaxSize(std.wstring* self)
    {
        return 2147483646u;
    }

    internal static unsafe uint StringMaxSize(std.@string* self)
    {
        return 4294967294u;
    }

    internal static unsafe char* WideCharAllocatorAllocate(std.hc* self, uint _Count)
    {
        return AllocateWideChars(_Count, 0u);
    }

    internal static unsafe uint WideCharAllocatorMaxSize(std.hc* self)
    {
        return 2147483647u;
    }

    internal static unsafe uint CharAllocatorMaxSize(std.ha* self)
    {
        return 4294967295u;
    }

    internal static unsafe void* AllocatorGetData(Allocator* self)
    {
        return *(void**)((int)self);
    }

    internal static unsafe uint AllocatorGetSize(Allocator* self)
    {
        return *(uint*)((int)self + 8);
    }

    internal static unsafe int SbcModelGetLoginStatus(SbcModel* self)
    {
        return *(int*)((int)self + 128);
    }

    internal static unsafe DlManModel* DlManModelConstruct(DlManModel* self)
    {
        *(int*)self = 0;
        return self;
    }

    internal static unsafe void DlManModelDestroy(DlManModel* self)
    {
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool DlManModelSyncUser(DlManModel* self, int luid)
    {
        return SbcModelSyncUser(*(SbcModel**)self, luid);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool DlManModelSync(DlManModel* self)
    {
        return SbcModelSync(*(SbcModel**)self);
    }

    internal static unsafe void RmOldProgressStart(RmOldProgressListener* self, int total_steps)
    {
    }

    internal static unsafe void RmOldProgressUpdate(RmOldProgressListener* self, int step)
    {
    }

    internal static unsafe void RmOldProgressFinish(RmOldProgressListener* self)
    {
    }

    internal static unsafe void ConveyerSetSource(Conveyer* self, IFlow* src)
    {
        *(IFlow**)self = src;
    }

    internal static unsafe void ConveyerSetDestination(Conveyer* self, OFlow* dest)
    {
        *(OFlow**)((int)self + 4) = dest;
    }

    internal static unsafe sbyte* ToAnsiString(string dotnet_str)
    {
        int length = dotnet_str.Length;
        sbyte* result = (sbyte*)@new((uint)(length + 1));
        sbyte* ptr = (sbyte*)result;
        int i = 0;
        if (0 < length)
        {
            do
            {
                char c = dotnet_str[i];
                if (c <= 'ÿ')
                {
                    *ptr = (sbyte)c;
                    ptr += 1;
                }
                i++;
            }
            while (i < length);
        }
        *ptr = 0;
        return result;
    }

    internal static unsafe cp* ToWideString(string dotnet_str)
    {
        int length = dotnet_str.Length;
        cp* ptr = (cp*)@new(28u);
        cp* result;
        bool constructed = false;
        try
        {
            if (ptr != null)
            {
                result = CpConstruct(ptr);
            }
            else
            {
                result = null;
            }
            constructed = true;
        }
        finally
        {
            if (!constructed)
            {
                delete((void*)ptr);
            }
        }
        int i = 0;
        if (0 < length)
        {
            do
            {
                char c = dotnet_str[i];
                CpAppend((cp*)result, c);
                i++;
            }
            while (i < length);
        }
        return result;
    }

    internal static unsafe string ToManagedString(cp* utf16)
    {
        return new string((char*)CpData(utf16));
    }

    internal static byte galois_mul2(byte value)
    {
        if ((value & 128) != 0)
        {
            int current_byte = value * 2 ^ 27;
            return (byte)current_byte;
        }
        return (byte)(value * 2);
    }

    [STAThread]
    internal static int Main(string[] args)
    {
        InitializeLibrary();
        Application.EnableVisualStyles();
        Application.SetCompatibleTextRenderingDefault(false);
        new DlManApp().runJr();
        FinalizeLibrary();
        return 0;
    }
}
