/*
 * Keeps one shared main form and sends it commands from startup arguments. DoCommand uses the
 * given window handle or looks up a window by its title. It then posts a notification or raise
 * request, or sends the joined arguments as copy data. Raising a window shows it and then moves it
 * to the foreground.
 */
using System;
using System.Text;
using PrileRex.Common.Utility;
using PrileRex.Controls.Interface;

namespace PrileRex.Controls
{
    internal class MainFormFactory
    {
        internal const int WmQueryNotif = 101;
        internal const int WmCopyData   = 74;
        internal const int WmRaiseForm  = 205;

        private const int SwShow = 5;

        private static IMainForm _mainForm;

        private MainFormFactory() {}

        public static IMainForm GetMainForm(params string[] args)
        {
            // The form is created on the first call only. Later calls return the same instance and
            // ignore their arguments.
            return _mainForm ?? (_mainForm = new MainForm(args));
        }

        public static void RaiseForm(IntPtr hWnd)
        {
            if (hWnd == IntPtr.Zero) return;

            NativeMethods.ShowWindow(hWnd, SwShow);
            NativeMethods.SetForegroundWindow(hWnd);
        }

        public static void DoCommand(string[] args, IntPtr hWnd)
        {
            if (hWnd == IntPtr.Zero)
            {
                // Falls back to finding a window by the padded title that MainForm.Localize sets.
                hWnd = new IntPtr(NativeMethods.FindWindow(null, @"     VPN Shield     "));
            }

            if (hWnd == IntPtr.Zero) return;

            if (args.Length > 0)
            {
                // A single START_NOTIF_ARG or RAISE_FORM_ARG becomes its own message. Any other
                // arguments are joined with spaces into one command string.
                if (args.Length == 1 && args[0].Equals("START_NOTIF_ARG"))
                {
                    NativeMethods.PostMessage(hWnd, WmQueryNotif, IntPtr.Zero, IntPtr.Zero);
                }
                else if (args.Length == 1 && args[0].Equals("RAISE_FORM_ARG"))
                {
                    NativeMethods.PostMessage(hWnd, WmRaiseForm, new IntPtr(NativeMethods.WmVsCmd), IntPtr.Zero);
                }
                else
                {
                    var command = string.Join(" ", args);
                    var data = new NativeMethods.CopyData
                    {
                        dwData = IntPtr.Zero,
                        cbData = Encoding.Default.GetByteCount(command) + 1,
                        lpData = command
                    };
                    NativeMethods.SendMessage(hWnd, WmCopyData, NativeMethods.WmVsCmd, ref data);
                }
            }
            else RaiseForm(hWnd);
        }
    }
}
