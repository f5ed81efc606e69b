/*
 * Grants the local "everyone" account full-control allow rules on a directory, its whole subtree
 * and every file in it, and can check whether the current user belongs to the built-in
 * Administrators group. The recursive method first applies the directory rule to the root and each
 * subdirectory, then applies the file rule to each file. Each per-item method reads the item's
 * ACL, optionally leaves the item alone when its owner SID is not the current user, edits the ACL
 * in memory and writes it back. Both rules are built once in the constructor and shared by every
 * call.
 */
using System;
using System.Threading;
using System.IO;

using System.DirectoryServices.AccountManagement;
using System.Security.AccessControl;
using System.Security.Principal;

namespace FileACL
{
    public class FileACL
    {

        /// <summary>
        /// Carries ContainerInherit and ObjectInherit with no propagation limit, so subfolders and
        /// files under the directory inherit it, including ones created later.
        /// </summary>
        private System.Security.AccessControl.FileSystemAccessRule directoryEveryoneFullControlAccessRule;
        private System.Security.AccessControl.FileSystemAccessRule fileEveryoneFullControlAccessRule;


        public FileACL()
        {
            directoryEveryoneFullControlAccessRule = new System.Security.AccessControl.FileSystemAccessRule(new System.Security.Principal.NTAccount("everyone"),
            System.Security.AccessControl.FileSystemRights.FullControl,
            System.Security.AccessControl.InheritanceFlags.ContainerInherit | System.Security.AccessControl.InheritanceFlags.ObjectInherit,
            System.Security.AccessControl.PropagationFlags.None,
            System.Security.AccessControl.AccessControlType.Allow);

            // Has no inheritance flags because a file has no children to pass it on to.
            fileEveryoneFullControlAccessRule = new System.Security.AccessControl.FileSystemAccessRule(new System.Security.Principal.NTAccount("everyone"),
            System.Security.AccessControl.FileSystemRights.FullControl,
            System.Security.AccessControl.AccessControlType.Allow);
        }

        /**
        * 管理者権限を所有してるか
        */
        public static bool IsAdministratorsMember(){

            // A machine context resolves the group against local accounts rather than a domain.
            using (var domain = new PrincipalContext(ContextType.Machine))
            {
                UserPrincipal user = UserPrincipal.Current;

                // S-1-5-32-544 is the well-known SID of the built-in Administrators group, so the
                // lookup does not depend on the group's localized name.
                GroupPrincipal administrators = GroupPrincipal.FindByIdentity(domain, "S-1-5-32-544");

                //参加しているかどうかを調べる
                return user.IsMemberOf(administrators);
            }

        }

        public void setDirectoryParmsionEveryoneFullControl(string path, bool checkOwner)
        {
            System.Security.AccessControl.DirectorySecurity ds = System.IO.Directory.GetAccessControl(path);

            if (checkOwner)
            {
                // With checkOwner true, a directory owned by anyone else is skipped without an
                // exception.
                if (IsOnerDirectory(ds) == false)
                {
                    return;
                }
            }

            // SetAccessRule drops existing allow rules for the same identity before adding this
            // one, so repeated calls do not pile up duplicate entries.
            ds.SetAccessRule(directoryEveryoneFullControlAccessRule);

            // Nothing changes on disk until the edited security object is written back here.
            System.IO.Directory.SetAccessControl(path, ds);
        }

        private static bool IsOnerDirectory(System.Security.AccessControl.DirectorySecurity security)
        {
            SecurityIdentifier current_user = WindowsIdentity.GetCurrent().User;
            IdentityReference owner_reference = security.GetOwner(typeof(SecurityIdentifier));
            // Compares SIDs exactly. If the owner is a group such as Administrators, this is false
            // even for a member of that group.
            return owner_reference.Equals(current_user);
        }
        private bool IsOnerFile(System.Security.AccessControl.FileSecurity security)
        {
            System.Security.Principal.SecurityIdentifier current_user = System.Security.Principal.WindowsIdentity.GetCurrent().User;
            IdentityReference owner_reference = security.GetOwner(typeof(System.Security.Principal.SecurityIdentifier));
            return owner_reference.Equals(current_user);
        }

        public void setFileParmsionEveryoneFullControl(string path, bool checkOwner){
            System.Security.AccessControl.FileSecurity fs = System.IO.File.GetAccessControl(path);

            if (checkOwner)
            {
                if (IsOnerFile(fs) == false)
                {
                    return;
                }
            }

            // Inherited rules are scanned too (second argument true), and the identity is matched
            // by name case-insensitively.
            bool aclFind = false;
            foreach (System.Security.AccessControl.FileSystemAccessRule s in fs.GetAccessRules(true, true, typeof(System.Security.Principal.NTAccount)))
            {

                if (string.Equals(s.IdentityReference.Value, "everyone", StringComparison.OrdinalIgnoreCase))
                {
                    aclFind = true;
                }
            }

            // An existing "everyone" rule is replaced. Otherwise the rule is added alongside the
            // current entries.
            if (aclFind)
            {
                fs.SetAccessRule(fileEveryoneFullControlAccessRule);
            }
            else
            {
                fs.AddAccessRule(fileEveryoneFullControlAccessRule);
            }

            System.IO.File.SetAccessControl(path, fs);
        }


        /// <summary>
        /// Each listing is taken in full before its loop runs. An exception on any item stops the
        /// remaining items, and items already changed stay changed.
        /// </summary>
        public void SetPermissionEveryoneFullControlRecursive(string dir, bool checkOwner)
        {
            setDirectoryParmsionEveryoneFullControl(dir, checkOwner);

            // The root is changed before this enumeration, so all subdirectories are handled
            // before any file.
            string[] dirs = System.IO.Directory.GetDirectories(dir, "*",
                            System.IO.SearchOption.AllDirectories);
            foreach (string d in dirs)
            {
                //ディレクトリのアクセス権を設定する
                setDirectoryParmsionEveryoneFullControl(d, checkOwner);
            }
            //すべてのファイルに対して
            {
                string[] files = System.IO.Directory.GetFiles(dir, "*",
                    System.IO.SearchOption.AllDirectories);
                foreach (string f in files)
                {
                    //ファイルのアクセス権を設定する
                    setFileParmsionEveryoneFullControl(f, checkOwner);
                }
            }

        }

        private static void test()
        {
            // Without this policy, Thread.CurrentPrincipal is not a WindowsPrincipal and the cast
            // below would throw.
            AppDomain.CurrentDomain.SetPrincipalPolicy(System.Security.Principal.PrincipalPolicy.WindowsPrincipal);

            System.Security.Principal.WindowsPrincipal p = (System.Security.Principal.WindowsPrincipal)Thread.CurrentPrincipal;

            Console.WriteLine("ユーザー名：{0}", p.Identity.Name);
            Console.WriteLine("Administratorsのグループ:{0}", IsAdministratorsMember());

            // IsInRole checks the process token, so under UAC it can differ from the group
            // membership reported just above.
            Console.WriteLine("Administrators権限の有無:{0}",
                p.IsInRole(System.Security.Principal.WindowsBuiltInRole.Administrator));
            Console.WriteLine("Users権限の有無：{0}",
                p.IsInRole(System.Security.Principal.WindowsBuiltInRole.User));
            Console.WriteLine("Admin権限の有無：{0}",
                p.IsInRole(System.Security.Principal.WindowsBuiltInRole.Administrator));
            
        }

    }
}
