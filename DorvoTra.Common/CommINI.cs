/*
 * Reads and writes key values in INI files kept in the application's base directory by calling the
 * Win32 private-profile functions. Both methods catch every exception and report failure only
 * through their return value.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;
using System.IO;

namespace DorvoTra.Common
{
    public class CommINI
    {
        //<Start>为了使用API读取Ini文件
        [DllImport("kernel32.dll")]
        private static extern long GetPrivateProfileString(string lpApplicationName, string lpKeyName, string lpDefault, StringBuilder lpReturnedString, int nSize, string lpFileName);
    
         [DllImport("kernel32.dll")]
        private static extern long WritePrivateProfileString(string lpApplicationName, string lpKeyName, string lpString, string lpFileName);

        #region 读INI文件
        public static string GetIniInfo(string strHeader, string varName, string FileName)
        {
            try
            {
                string curDir = AppDomain.CurrentDomain.BaseDirectory;
                StringBuilder temp = new StringBuilder(255);
                // FileName is appended to the base directory as is, with no separator added, so it
                // must be a path relative to that directory.
                string path = curDir + FileName;

                // A missing section or key yields the empty default. nSize is the 255-character
                // buffer capacity, so longer values come back cut short.
                GetPrivateProfileString(strHeader, varName, "", temp, temp.Capacity, path);
                return temp.ToString();
            }
            catch { 
                // An empty result can mean a missing key, an empty value or a failed call.
                return ""; 
            }
        } 
        #endregion

        #region 更新INI文件中的条目
         public static bool WriteIniInfo(string strHeader, string varName, string strValue, string FileName)
        {
            try
            {
                string curDir = AppDomain.CurrentDomain.BaseDirectory;
                string path = curDir +FileName;

                if (File.Exists(path))
                {
                    FileInfo fileinfo = new FileInfo(path);
                    // The read-only attribute is cleared first so the profile write can change an
                    // existing file.
                    fileinfo.IsReadOnly = false;
                }

                // The API's own result is not checked, so true means only that no exception was
                // thrown.
                WritePrivateProfileString(strHeader, varName, strValue, path);
                return true;
            }
            catch
            {
               return false;
            }

        }
        #endregion
    }
}
