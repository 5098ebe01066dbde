/*
 * Turns a numeric shell folder ID into a path string by calling SHGetSpecialFolderPath from
 * coredll.dll, and throws Win32Exception with the native error code when the call reports failure.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using System.ComponentModel;

namespace MisaLin
{
    class Envir
    {
        public const int _MYPICTURES=39;
        [DllImport("coredll.dll")]
        internal static extern bool SHGetSpecialFolderPath(IntPtr hwndOwner, StringBuilder lpszPath, int nFolder, int fCreate);

        public static string GetSysFolder(int folder)
        {
            StringBuilder pPath = new StringBuilder(250);
            // Passing 0 as fCreate asks only for the path and does not create a missing folder.
            if (!SHGetSpecialFolderPath( IntPtr.Zero, pPath, folder, 0))
            {

                throw new Win32Exception(Marshal.GetLastWin32Error(), "Error retrieving folder path");
            }
            return pPath.ToString();
        }
    }
}
