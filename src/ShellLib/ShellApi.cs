/*
 * Two overloads of SHAddToRecentDocs: one marshals the item as a wide-string path, the other
 * passes a raw pointer, which uFlags must describe.
 */
using System;
using System.Runtime.InteropServices;

namespace ShellLib
{
    /// <summary>
    /// Plattformaufrufe der Shell (shell32.dll), die ShellAddRecent verwendet.
    /// </summary>
    public class ShellApi
    {
        [DllImport("shell32.dll", CharSet = CharSet.Unicode)]
        public static extern void SHAddToRecentDocs(uint uFlags, [MarshalAs(UnmanagedType.LPWStr)] string pv);

        [DllImport("shell32.dll")]
        public static extern void SHAddToRecentDocs(uint uFlags, IntPtr pv);
    }
}
