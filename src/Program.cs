/*
 * Swaps the top-level windows at the centres of the primary screen and of one non-primary screen,
 * moving each onto the other screen. Main picks one probe point per screen. Swap then resolves
 * each point's screen and root window. It shifts each window by the gap between its screen's
 * working-area origin and that of the next screen in the cycle, keeping the window's size. All
 * handles and rectangles are read before any window moves, so the first move cannot change which
 * window the second point finds.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Linq;
using System.Diagnostics;

namespace Pritara.SwapWin.Shell
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            Point[] checkpoints = GetCheckPoints();
            Swap(checkpoints);
        }

        private static void Swap(Point[] checkpoints)
        {
            // Steps the index by the rotation direction and wraps at both ends; with two
            // checkpoints and direction 1, index 0 maps to 1 and index 1 maps to 0.
            Func<int, int> GetNextIndex = (p) =>
            {
                p += GetRotateDirection();
                if (p == checkpoints.Length)
                    return 0;
                if (p == -1)
                    return checkpoints.Length - 1;
                return p;
            };

            // First throws if no screen's bounds contain the point.
            Screen[] targetScreens = checkpoints.Select(GetContainingScreen).ToArray();

            Rectangle[] WorkingAreas = targetScreens
                .Select(p => p.WorkingArea).ToArray();

            IntPtr[] targetHandles = checkpoints
                .Select(GetRootWindowUnderPos).ToArray();

            WinAPI.Rect[] originalRects = targetHandles
                .Select(WinAPI.GetWindowRect).ToArray();

            for (int i = 0; i < checkpoints.Length; i++)
            {

                Log(i, "Processing: #");
                Log(WinAPI.GetWindowText(targetHandles[i]), "Window Title: ");
                Log(WinAPI.GetProcessByWindow(targetHandles[i]).ProcessName, "Process Name: ");
                Log(originalRects[i], "Original Rect: ");

                int targetIndex = GetNextIndex(i);
                // With the primary working area at (0,0) and the other at (1920,0), index 0 gets
                // offset (1920,0) and index 1 gets (-1920,0), so each window keeps its place
                // relative to its working area.
                Point offset = new Point(WorkingAreas[targetIndex].X - WorkingAreas[i].X, WorkingAreas[targetIndex].Y - WorkingAreas[i].Y);

                var r1 = WinAPI.SetWindowPos(targetHandles[i], WinAPI.HWND_TOP,
                    originalRects[i].X + offset.X,
                    originalRects[i].Y + offset.Y,
                    originalRects[i].Width,
                    originalRects[i].Height,
                    WinAPI.SetWindowPosFlags.DoNotActivate | WinAPI.SetWindowPosFlags.IgnoreZOrder | WinAPI.SetWindowPosFlags.ShowWindow);
                Log(r1, "Set position result: ");

                var r2 = WinAPI.SetForegroundWindow(targetHandles[i]);
                Log(r2, "Set foreground result: ");
            }
        }

        private static int GetRotateDirection()
        {
            return 1; //theoraticly -1 is posible where screens should confirm to right hand (cross product of of axis-directions should be positive)
        }

        private static Point[] GetCheckPoints()
        {
            // Needs at least one non-primary screen, because First throws otherwise; with several,
            // only the first one enumerated is used.
            return new[] 
            { 
                GetSignificantPointOfRect(Screen.PrimaryScreen.WorkingArea),
                GetSignificantPointOfRect(Screen.AllScreens.First(p => !p.Primary).WorkingArea)
            };
        }

        private static IntPtr GetRootWindowUnderPos(Point pos)
        {
            // The root-owner ancestor walks up the parent and owner chain, so a child control
            // under the point resolves to the window that owns it.
            return WinAPI.GetAncestor(WinAPI.WindowFromPoint(pos), WinAPI.GetAncestor_Flags.GetRootOwner);
        }

        private static Screen GetContainingScreen(Point point)
        {
            return Screen.AllScreens.First(p => p.Bounds.Contains(point));
        }

        private static Point GetSignificantPointOfRect(Rectangle rect)
        {
            // Integer midpoint; a rect from 0 to 1920 wide gives x = 960.
            return new Point((rect.Left + rect.Right) / 2, (rect.Top + rect.Bottom) / 2);
        }

        private static void Log(object content, string category)
        {
            Debug.WriteLine(content, category);
        }
    }
}
