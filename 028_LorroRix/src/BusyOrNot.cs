/*
 * Shows a wait cursor during UI work and restores the arrow once the WPF dispatcher falls idle.
 * SetBusy sets the cursor and starts a 100 ms timer at ApplicationIdle priority. The timer's tick,
 * handled by HandleDT, runs only after that interval and once the dispatcher has no
 * higher-priority work queued. HandleDT then discards the timer, clears the busy flag and resets
 * the cursor. The flag and the timer are static, so all callers share them.
 */
using System;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using Microsoft.VisualBasic;

namespace LorroRix
{
    internal class BusyOrNot
    {
        private static bool bBusy;
        private static DispatcherTimer moDT;

        /// <summary>
        /// Timer assignments in SetBusy and HandleDT go through this setter, which moves the Tick
        /// handler from the old timer to the new one. Removing a freshly created delegate works
        /// because delegates compare by target and method.
        /// </summary>
        private static DispatcherTimer _moDT
        {
            get
            {
                return moDT;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                var Handler = new EventHandler(HandleDT);
                if (moDT != null)
                {
                    moDT.Tick -= Handler;
                }

                moDT = value;
                if (moDT != null)
                {
                    moDT.Tick += Handler;
                }
            }
        }

        public static void SetBusy()
        {
            // Calls made while already busy are ignored, so repeated calls keep a single timer
            // running.
            if (bBusy)
            {
                return;
            }

            // A leftover timer is stopped and unhooked first, so no stale tick can end the new
            // busy period early.
            if (moDT is object)
            {
                try
                {
                    moDT.Stop();
                }
                catch (Exception ex)
                {
                }

                try
                {
                    moDT.IsEnabled = false;
                }
                catch (Exception ex)
                {
                }

                _moDT = null;
            }

            try
            {
                _moDT = new DispatcherTimer(DispatcherPriority.ApplicationIdle);
            }
            catch (Exception ex)
            {
            }

            if (moDT is object)
            {
                try
                {
                    moDT.Interval = TimeSpan.FromMilliseconds(100d);
                }
                catch (Exception ex)
                {
                }

                try
                {
                    moDT.Start();
                    // The busy flag is set only after Start succeeds, so a failed start leaves
                    // later SetBusy calls free to try again.
                    bBusy = true;
                    Mouse.SetCursor(System.Windows.Input.Cursors.Wait);
                }
                catch (Exception ex)
                {
                }
            }
        }

        private static void HandleDT(object sender, EventArgs e)
        {
            // Stopping and unhooking the timer on its first tick limits each SetBusy to a single
            // tick.
            if (moDT is object)
            {
                try
                {
                    moDT.Stop();
                }
                catch (Exception ex)
                {
                }

                try
                {
                    moDT.IsEnabled = false;
                }
                catch (Exception ex)
                {
                }

                _moDT = null;
            }

            bBusy = false;
            try
            {
                if (Application.Current is object)
                {
                    if (Application.Current.Dispatcher is object)
                    {
                        // The cursor reset runs through the application's dispatcher at Background
                        // priority; when there is no current application or dispatcher, the reset
                        // is skipped.
                        Application.Current.Dispatcher.Invoke(() =>
                        {
                            KillMouse();
                        }, DispatcherPriority.Background);
                    }
                }
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Each step has its own try block, so a failure while setting the arrow still lets
        /// OverrideCursor be cleared.
        /// </summary>
        private static void KillMouse()
        {
            try
            {
                Mouse.SetCursor(System.Windows.Input.Cursors.Arrow);
            }
            catch (Exception ex)
            {
            }

            try
            {
                Mouse.OverrideCursor = null;
            }
            catch (Exception ex)
            {
            }
        }
    }
}
