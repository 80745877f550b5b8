/*
 * Wraps user32 window functions so callers can find the window under a screen point, read its
 * bounds, title and owning process, and move, resize or bring it forward. The private externs
 * return results through out parameters or buffers, and the public wrappers hand back plain values
 * instead.
 */
using System;
using System.Drawing;
using System.Text;
using System.Diagnostics;
using System.Runtime.InteropServices;

namespace Pritara.SwapWin.Shell
{
    static class WinAPI
    {
        /// <summary>
        /// A zero handle passed as the insert-after window puts the window at the top of the Z
        /// order, unless IgnoreZOrder is set.
        /// </summary>
        public static readonly IntPtr HWND_TOP = IntPtr.Zero;

        public enum GetAncestor_Flags : uint
        {
            GetRootOwner = 3
        }

        [Flags]
        public enum SetWindowPosFlags : uint
        {
            IgnoreZOrder = 0x0004,
            DoNotActivate = 0x0010,
            ShowWindow = 0x0040
        }

        /// <summary>
        /// The field order matches the native rectangle layout so marshaling fills it; for example,
        /// Left 100 and Right 400 give Width 300.
        /// </summary>
        public struct Rect
        {
            public int Left, Top, Right, Bottom;

            public int X => Left;
            public int Y => Top;
            public int Width => Right - Left;
            public int Height => Bottom - Top;

            public override string ToString() => $"{{Left={Left}, Top={Top}, Right={Right}, Bottom={Bottom}}}";
        }

        [DllImport("user32.dll")]
        public static extern IntPtr WindowFromPoint(Point point);

        [DllImport("user32.dll")]
        public static extern IntPtr GetAncestor(IntPtr hWnd, GetAncestor_Flags flags);

        [DllImport("user32.dll")]
        private static extern bool GetWindowRect(IntPtr hWnd, out Rect rect);

        public static Rect GetWindowRect(IntPtr hWnd)
        {
            Rect rect;
            GetWindowRect(hWnd, out rect);
            return rect;
        }

        [DllImport("user32.dll")]
        private static extern int GetWindowText(IntPtr hWnd, StringBuilder text, int count);

        public static string GetWindowText(IntPtr hWnd)
        {
            // Titles longer than 255 characters come back cut short, since one slot is kept for
            // the terminator.
            var text = new StringBuilder(256);
            GetWindowText(hWnd, text, text.Capacity);
            return text.ToString();
        }

        [DllImport("user32.dll")]
        private static extern uint GetWindowThreadProcessId(IntPtr hWnd, out uint processId);

        public static Process GetProcessByWindow(IntPtr hWnd)
        {
            uint processId;
            GetWindowThreadProcessId(hWnd, out processId);
            // GetProcessById throws if no running process has this id.
            return Process.GetProcessById((int)processId);
        }

        [DllImport("user32.dll")]
        public static extern bool SetWindowPos(IntPtr hWnd, IntPtr hWndInsertAfter, int X, int Y, int cx, int cy, SetWindowPosFlags uFlags);

        [DllImport("user32.dll")]
        public static extern bool SetForegroundWindow(IntPtr hWnd);
    }
}
