/*
 * Shows a wait cursor while the application is busy and restores the normal cursor once it goes
 * idle. SetBusy sets the wait cursor and starts a one-shot 100 ms timer at ApplicationIdle
 * priority, so its tick runs only after pending higher-priority work. HandleDT then discards the
 * timer, clears the busy flag and calls KillMouse to reset the cursor. The static flag and timer
 * are shared by all callers.
 */
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;

namespace KHPreviewControl
{
	internal class BusyOrNot
	{
		private static bool bBusy = false;
		
		// Timer 
		private static DispatcherTimer m_DT = null;
		private static DispatcherTimer moDT
		{
			get
			{
				return m_DT;
			}
			// Synchronized locks on the type for this static setter. Removing a newly created
			// handler still works because delegates for the same static method compare equal.
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set
			{
				var handler = new EventHandler(HandleDT);
				if (m_DT != null)
				{
					m_DT.Tick -= handler;
				}

				m_DT = value;
				if (m_DT != null)
				{
					m_DT.Tick += handler;
				}
			}
		}
		

		// set wait
		public static void SetBusy()
		{
			// While a cycle is running, further calls are ignored, so the timer is not restarted.
			if (bBusy) return;
			if (moDT!=null)
            {
				try
				{
					moDT.Stop();
				} catch (Exception ex)
                {

                }
				try
				{
					moDT.IsEnabled = false;
				} catch (Exception ex)
                {

                }
				moDT = null;
			}

			try
			{
				moDT = new DispatcherTimer(DispatcherPriority.ApplicationIdle);
			} catch (Exception ex)
            {

            }

			if (moDT != null)
			{
                try
                {
                    moDT.Interval = TimeSpan.FromMilliseconds(100.0);
                }
                catch (Exception ex)
                {

                }

                // turn it on for a tenth of a second
                try
				{
                    moDT.Start();
					// The flag is set only after Start succeeds.
					bBusy = true;
					Mouse.SetCursor(Cursors.Wait);
				} catch (Exception ex)
                {

                }
			}
		}
		// handle DT
		private static void HandleDT(Object sender, EventArgs e)
		{
			if (moDT != null)
			{
				try
				{
					moDT.Stop();
				} catch (Exception ex)
                {

                }
				try
				{
					moDT.IsEnabled = false;
				} catch (Exception ex)
                {

                }
				moDT = null;
			}

			// Clearing the flag lets the next SetBusy start a new cycle.
			bBusy = false;
            try
            {
                if (Application.Current != null)
                    if (Application.Current.Dispatcher != null)
                        Application.Current.Dispatcher.Invoke(
                            delegate () { KillMouse(); }
                        , DispatcherPriority.Background);
            }
            catch (Exception ex)
            {

            }
		}
		// kill it
		private static void KillMouse()
		{
			// return the wait state to normal
			try
			{
				Mouse.SetCursor(Cursors.Arrow);
			} catch (Exception ex)
            {

            }
			try
			{
				Mouse.OverrideCursor = null;
			} catch (Exception ex)
            {

            }
		}
	}




}
