using System;
using System.Runtime.InteropServices;

namespace RENVOTEC.Crawler.API.Utils
{
    /// <summary>
    /// Windows message constants and structures that the main window reads.
    /// </summary>
    public static class Win32
    {
        public const int WM_COPYDATA = 0x004A;

        /// <summary>
        /// Sequential layout keeps the fields in declared order, so this struct matches the native
        /// WM_COPYDATA payload layout.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct COPYDATASTRUCT
        {
            public IntPtr dwData;
            public int cbData;
            public IntPtr lpData;
        }
    }
}
