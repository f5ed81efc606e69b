// The opaque native types of the DaisyPod core, as the C++/CLI build declares them:
// value types with no managed fields, only ever reached through pointers into native memory.
// The native members below are declared the way Module1 declares its other natives.
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;

[StructLayout(LayoutKind.Sequential, Size = 1)] internal struct SbcModel { }
[StructLayout(LayoutKind.Sequential, Size = 1)] internal struct SbcDb { }
[StructLayout(LayoutKind.Sequential, Size = 1)] internal struct SbcBookInfo { }
[StructLayout(LayoutKind.Sequential, Size = 1)] internal struct SbcBookInstanceInfo { }
[StructLayout(LayoutKind.Sequential, Size = 1)] internal struct SbcWebInterface { }
[StructLayout(LayoutKind.Sequential, Size = 1)] internal struct WebInterface { }
[StructLayout(LayoutKind.Sequential, Size = 1)] internal struct PathString { }
[StructLayout(LayoutKind.Sequential, Size = 1)] internal struct Utf8String { }
[StructLayout(LayoutKind.Sequential, Size = 1)] internal struct UnivString { }
[StructLayout(LayoutKind.Sequential, Size = 1)] internal struct DLMonitor { }
[StructLayout(LayoutKind.Sequential, Size = 1)] internal struct DeviceInfoWin { }
[StructLayout(LayoutKind.Sequential, Size = 1)] internal struct PthreadMutex { }
[StructLayout(LayoutKind.Sequential, Size = 1)] internal struct Allocator { }
[StructLayout(LayoutKind.Sequential, Size = 1)] internal struct Conveyer { }
[StructLayout(LayoutKind.Sequential, Size = 1)] internal struct IFlow { }
[StructLayout(LayoutKind.Sequential, Size = 1)] internal struct OFlow { }
[StructLayout(LayoutKind.Sequential, Size = 1)] internal struct CompositIFilter { }
[StructLayout(LayoutKind.Sequential, Size = 1)] internal struct RmOldProgressListener { }
[StructLayout(LayoutKind.Sequential, Size = 1)] internal struct ImportSbdd { }
[StructLayout(LayoutKind.Sequential, Size = 1)] internal struct JsonValue { }
[StructLayout(LayoutKind.Sequential, Size = 1)] internal struct _s__ThrowInfo { }
[StructLayout(LayoutKind.Sequential, Size = 1)] internal struct _EXCEPTION_POINTERS { }
[StructLayout(LayoutKind.Sequential, Size = 1)] internal struct y { }
[StructLayout(LayoutKind.Sequential, Size = 1)] internal struct cp { }
[StructLayout(LayoutKind.Sequential, Size = 1)] internal struct cv { }
[StructLayout(LayoutKind.Sequential, Size = 1)] internal struct da { }
[StructLayout(LayoutKind.Sequential, Size = 1)] internal struct db { }
[StructLayout(LayoutKind.Sequential, Size = 1)] internal struct bc { }
[StructLayout(LayoutKind.Sequential, Size = 1)] internal struct ie { }
[StructLayout(LayoutKind.Sequential, Size = 1)] internal struct gv { }
[StructLayout(LayoutKind.Sequential, Size = 1)] internal struct ko { }
[StructLayout(LayoutKind.Sequential, Size = 1)] internal struct kw { }
[StructLayout(LayoutKind.Sequential, Size = 1)] internal struct kx { }
[StructLayout(LayoutKind.Sequential, Size = 1)] internal struct ky { }

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal struct FileManager
{
    [StructLayout(LayoutKind.Sequential, Size = 1)] internal struct Status { }
}

// Native enums passed by value; their members are not named anywhere in the glue.
internal enum ProxyType { }
internal enum CeId { }

namespace std
{
    [StructLayout(LayoutKind.Sequential, Size = 1)] internal struct _Exception_ptr { }
    [StructLayout(LayoutKind.Sequential, Size = 1)] internal struct _Iterator_base12 { }
    [StructLayout(LayoutKind.Sequential, Size = 1)] internal struct _Lockit { }
    [StructLayout(LayoutKind.Sequential, Size = 1)] internal struct exception { }
    [StructLayout(LayoutKind.Sequential, Size = 1)] internal struct runtime_error { }
    [StructLayout(LayoutKind.Sequential, Size = 1)] internal struct system_error { }
    [StructLayout(LayoutKind.Sequential, Size = 1)] internal struct fo { }
    [StructLayout(LayoutKind.Sequential, Size = 1)] internal struct @string { }
    [StructLayout(LayoutKind.Sequential, Size = 1)] internal struct wstring { }
    [StructLayout(LayoutKind.Sequential, Size = 1)] internal struct ha { }
    [StructLayout(LayoutKind.Sequential, Size = 1)] internal struct hc { }
    [StructLayout(LayoutKind.Sequential, Size = 1)] internal struct hf { }
    [StructLayout(LayoutKind.Sequential, Size = 1)] internal struct hi { }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal struct locale
    {
        [StructLayout(LayoutKind.Sequential, Size = 1)] internal struct facet { }
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal struct ios_base
    {
        [StructLayout(LayoutKind.Sequential, Size = 1)] internal struct failure { }
    }
}

internal partial class Module1
{
    internal static unsafe DlManAppModel* appModelInstance;

    internal static unsafe DeviceInfoWin* deviceInfo;

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void AssignManagedString(string text, PathString* path);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void AssignManagedString(string text, y* str);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe string ToManagedString(y* str);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static extern unsafe bool AppModelSaveSharedSettings(DlManAppModel* model);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe std.@string* StringAssign(std.@string* str, sbyte* text, uint count);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe std.wstring* WideStringAssign(std.wstring* str, std.wstring* other, uint offset, uint count);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe char* AllocateWideChars(uint count, uint unused);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void IteratorBaseAdopt(std._Iterator_base12* iterator, std._Iterator_base12* other);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe DlManAppModel* AppModelConstruct(DlManAppModel* model);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void AppModelDestroy(DlManAppModel* model);
}
