/*
 * Associates a file extension with this program through HKEY_CLASSES_ROOT: the extension key's
 * default value names a type key, and that type key holds the description, the icon path and the
 * open command. FileTypeRegistered only checks whether the extension key exists. RegisterFileType
 * creates or overwrites all three levels in one pass.
 */
using Microsoft.Win32;

namespace ValveSql
{
    /// <summary>
    /// 文件类型注册(扩展名关联到本程序)
    /// </summary>
    public class SqlFileTypeRegister
    {
        /// <summary>
        /// 文件类型信息
        /// </summary>
        public class FileTypeRegInfo
        {
            public string ExtendName;
            public string Description;
            public string IcoPath;
            public string ExePath;

            public FileTypeRegInfo(string extendName)
            {
                ExtendName = extendName;
            }
        }

        /// <summary>
        /// 扩展名是否已注册
        /// </summary>
        public static bool FileTypeRegistered(string extendName)
        {
            // OpenSubKey returns null when the key is absent, and a using block accepts null, so a
            // missing extension simply yields false.
            using (RegistryKey key = Registry.ClassesRoot.OpenSubKey(extendName))
            {
                return key != null;
            }
        }

        /// <summary>
        /// 注册文件类型:扩展名 → 类型名 → 说明、图标、打开命令
        /// </summary>
        public static void RegisterFileType(FileTypeRegInfo regInfo)
        {
            // The type name drops the first character and upper-cases the rest, e.g. .xyz gives
            // XYZ_FileType. ExtendName must therefore include its dot and be non-empty, or
            // Substring throws.
            string relationName = regInfo.ExtendName.Substring(1).ToUpper() + "_FileType";
            using (RegistryKey extKey = Registry.ClassesRoot.CreateSubKey(regInfo.ExtendName))
            {
                extKey.SetValue("", relationName);
            }
            using (RegistryKey relationKey = Registry.ClassesRoot.CreateSubKey(relationName))
            {
                relationKey.SetValue("", regInfo.Description);
                using (RegistryKey iconKey = relationKey.CreateSubKey("DefaultIcon"))
                {
                    iconKey.SetValue("", regInfo.IcoPath);
                }
                using (RegistryKey commandKey = relationKey.CreateSubKey(@"Shell\Open\Command"))
                {
                    // Both parts are quoted so paths with spaces survive, and the shell replaces
                    // %1 with the file being opened.
                    commandKey.SetValue("", "\"" + regInfo.ExePath + "\" \"%1\"");
                }
            }
        }
    }
}
