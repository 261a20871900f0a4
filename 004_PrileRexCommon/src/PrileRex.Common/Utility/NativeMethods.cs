using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace PrileRex.Common.Utility
{
    /// <summary>
    /// Windows API calls (user32, gdi32, wininet) used by the application.
    /// </summary>
    public static class NativeMethods
    {
        #region Constants

        /// <summary>
        /// The WPARAM that marks the application's own commands sent between its instances.
        /// </summary>
        public const int WmVsCmd = 0x5653;

        #endregion

        #region Structures

        /// <summary>
        /// The data of a WM_COPYDATA message (COPYDATASTRUCT).
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct CopyData
        {
            public IntPtr dwData;

            public int cbData;

            [MarshalAs(UnmanagedType.LPStr)]
            public string lpData;
        }

        #endregion

        #region user32

        [DllImport("user32.dll", SetLastError = true)]
        public static extern int FindWindow(string lpClassName, string lpWindowName);

        [DllImport("user32.dll")]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool ShowWindow(IntPtr hWnd, int nCmdShow);

        [DllImport("user32.dll")]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool ShowWindow(int hWnd, int nCmdShow);

        [DllImport("user32.dll")]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool SetForegroundWindow(IntPtr hWnd);

        [DllImport("user32.dll")]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool SetForegroundWindow(HandleRef hWnd);

        [DllImport("user32.dll", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool PostMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);

        [DllImport("user32.dll")]
        public static extern IntPtr SendMessage(IntPtr hWnd, int msg, int wParam, ref CopyData lParam);

        [DllImport("user32.dll")]
        public static extern IntPtr GetDC(IntPtr hWnd);

        [DllImport("user32.dll")]
        public static extern int ReleaseDC(IntPtr hWnd, IntPtr hDc);

        #endregion

        #region gdi32

        [DllImport("gdi32.dll")]
        public static extern uint GetPixel(IntPtr hDc, int x, int y);

        #endregion

        #region wininet

        [DllImport("wininet.dll", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool InternetGetConnectedState(out int lpdwFlags, int dwReserved);

        #endregion

        #region Methods

        /// <summary>
        /// Gets the size of the application icons (16, 20, 24, 32 or 64) that best fits the system's small icon size.
        /// </summary>
        /// <returns>The size that ends the name of the icon resource.</returns>
        public static int GetOptimalIconSize()
        {
            var size = SystemInformation.SmallIconSize.Width;
            foreach (var candidate in new[] { 16, 20, 24, 32 })
            {
                if (size <= candidate)
                {
                    return candidate;
                }
            }

            return 64;
        }

        #endregion
    }
}
