/*
 * Shows a wait cursor while the UI thread is busy and puts the arrow back once the dispatcher
 * reaches idle. SetBusy sets the wait cursor and starts a 100 ms timer at ApplicationIdle
 * priority, so its tick runs only after pending higher-priority work has drained. HandleDT then
 * drops the timer and, through the application dispatcher, resets the cursor in KillMouse. While
 * StayBusy is true, both starting and ending are blocked, and bBusy makes repeated SetBusy calls
 * return at once until a tick clears it.
 */
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;

namespace ZenraNor
{
    internal class BusyOrNot
    {
        /// <summary>
        /// Set only after a timer has started successfully and cleared in HandleDT; while true,
        /// further SetBusy calls do nothing.
        /// </summary>
        private static bool bBusy;
        public static bool StayBusy = false;
        private static DispatcherTimer _moDT = null;

        /// <summary>
        /// The setter moves the Tick subscription: HandleDT is unhooked from the old timer before
        /// the new one is hooked. Assigning null after stopping therefore leaves no handler
        /// attached, so a discarded timer cannot fire HandleDT again.
        /// </summary>
        private static DispatcherTimer moDT
        {
            get { return _moDT; }
            set
            {
                if (_moDT != null) _moDT.Tick -= HandleDT;
                _moDT = value;
                if (_moDT != null) _moDT.Tick += HandleDT;
            }
        }

        public static void SetBusy()
        {
            if (StayBusy) return;
            if (bBusy) return;

            // A timer left from an earlier start is stopped and released before a new one is
            // created.
            if (moDT != null)
            {
                try
                {
                    moDT.Stop();
                }
                catch (Exception)
                {
                }
                try
                {
                    moDT.IsEnabled = false;
                }
                catch (Exception)
                {
                }
                moDT = null;
            }

            try
            {
                moDT = new DispatcherTimer(DispatcherPriority.ApplicationIdle);
            }
            catch (Exception)
            {
            }

            if (moDT != null)
            {
                try
                {
                    moDT.Interval = TimeSpan.FromMilliseconds(100);
                }
                catch (Exception)
                {
                }

                try
                {
                    moDT.Start();
                    // bBusy is set only after Start returns, so if Start throws, the next SetBusy
                    // call can try again.
                    bBusy = true;
                    Mouse.SetCursor(Cursors.Wait);
                }
                catch (Exception)
                {
                }
            }
        }

        private static void HandleDT(object sender, EventArgs e)
        {
            if (StayBusy) return;

            if (moDT != null)
            {
                try
                {
                    // The timer is stopped and dropped on its first tick once StayBusy is clear.
                    moDT.Stop();
                }
                catch (Exception)
                {
                }
                try
                {
                    moDT.IsEnabled = false;
                }
                catch (Exception)
                {
                }
                moDT = null;
            }

            // Checked again after the timer is dropped; if StayBusy is set by now, bBusy stays
            // true and the cursor is left unchanged.
            if (StayBusy) return;

            bBusy = false;
            try
            {
                if (Application.Current != null)
                {
                    if (Application.Current.Dispatcher != null)
                    {
                        // KillMouse is queued on the application's dispatcher at Background
                        // priority, and Invoke waits for it to run.
                        Application.Current.Dispatcher.Invoke(new Action(() => KillMouse()), DispatcherPriority.Background);
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        private static void KillMouse()
        {
            try
            {
                // SetCursor lasts only until the next mouse move, so clearing OverrideCursor also
                // removes any application-wide cursor override.
                Mouse.SetCursor(Cursors.Arrow);
            }
            catch (Exception)
            {
            }
            try
            {
                Mouse.OverrideCursor = null;
            }
            catch (Exception)
            {
            }
        }
    }
}
