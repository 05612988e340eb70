/*
 * Header bar of a reading view that shows a case code, client name and matter description,
 * coloured and given tooltips according to whether the case was found. It turns left-button
 * mouse-ups on the logo, case number and print areas into the LogoClicked, CaseNumberClicked and
 * PrintClicked events. No click handler raises its event directly: it replaces a 100 ms WinForms
 * timer, and that timer's Tick stops and drops the timer before raising the event. As a result,
 * the event fires outside the mouse handler, and a burst of clicks within 100 ms yields one event.
 * The Loaded handler records a time that the logo handler uses to ignore clicks in the first
 * seconds, and GetActualHeight sizes the control from the grid's first row.
 */
#pragma warning disable IDE1006 // Naming Styles
#pragma warning disable IDE0051 // Remove unused private members

using System;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Microsoft.VisualBasic.CompilerServices;
using Microsoft.VisualBasic.FileIO;
using WF = System.Windows.Forms;

namespace LorroRix
{
	/// <summary>
	/// Interaction logic for ReadTopControl.xaml
	/// </summary>
	[DesignerGenerated()]
	public partial class ReadTopControl : UserControl
	{
		public delegate void LogoClickedEventHandler();
		public event LogoClickedEventHandler LogoClicked;

		public delegate void CaseNumberClickedEventHandler();
		public event CaseNumberClickedEventHandler CaseNumberClicked;

		public delegate void PrintClickedEventHandler();
		public event PrintClickedEventHandler PrintClicked;
		/// <summary>
		/// Backing field for dtLogoClicked; assigning through the property keeps dtLogoClicked_Tick
		/// attached only to the current timer.
		/// </summary>
		private WF.Timer _dtLogoClicked;

		private WF.Timer dtLogoClicked
		{
			get
			{
				return _dtLogoClicked;
			}

			// Synchronized locks on this instance; the setter unhooks the Tick handler from the
			// old timer before hooking the new one, so a replaced or nulled timer can no longer
			// raise LogoClicked.
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				EventHandler EventHandler = dtLogoClicked_Tick;
				if (_dtLogoClicked != null)
				{
					_dtLogoClicked.Tick -= EventHandler;
				}

				_dtLogoClicked = value;
				if (_dtLogoClicked != null)
				{
					_dtLogoClicked.Tick += EventHandler;
				}
			}
		}

		/// <summary>
		/// Set by the Loaded handler; until then it holds DateTime.MinValue, so the three-second
		/// guard in gIcon_MouseUp lets clicks through.
		/// </summary>
		private DateTime dLoaded;
		private WF.Timer _dtCaseNumberClicked;

		private WF.Timer dtCaseNumberClicked
		{
			get
			{
				return _dtCaseNumberClicked;
			}

			// Same pattern as dtLogoClicked: the old timer is detached from
			// dtCaseNumberClicked_Tick before the new value is attached.
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				EventHandler EventHandler = dtCaseNumberClicked_Tick;
				if (_dtCaseNumberClicked != null)
				{
					_dtCaseNumberClicked.Tick -= EventHandler;
				}

				_dtCaseNumberClicked = value;
				if (_dtCaseNumberClicked != null)
				{
					_dtCaseNumberClicked.Tick += EventHandler;
				}
			}
		}

		private WF.Timer _dtPrintButtonClicked;

		private WF.Timer dtPrintButtonClicked
		{
			get
			{
				return _dtPrintButtonClicked;
			}

			// Same detach-then-attach pattern, so only the latest print timer can raise
			// PrintClicked.
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				EventHandler EventHandler = dtPrintButtonClicked_Tick;
				if (_dtPrintButtonClicked != null)
				{
					_dtPrintButtonClicked.Tick -= EventHandler;
				}

				_dtPrintButtonClicked = value;
				if (_dtPrintButtonClicked != null)
				{
					_dtPrintButtonClicked.Tick += EventHandler;
				}
			}
		}

		/// <summary>
		/// Returns 27 when the grid is missing, has no rows, or its first row has an ActualHeight
		/// of 0, which means layout has not run yet. Otherwise the first row's height is rounded
		/// away from zero (26.5 gives 27) and applied to both this control and the grid; the
		/// checked cast throws OverflowException for heights beyond the int range.
		/// </summary>
		public int GetActualHeight()
		{
			if (gReadTopControl is null)
				return 27; // the default grid height
			else if (gReadTopControl.RowDefinitions is null)
			{
				gReadTopControl.Height = 27d;
				return 27;
			}
			else if (gReadTopControl.RowDefinitions.Count == 0)
			{
				gReadTopControl.Height = 27d;
				return 27;
			}
			else if (gReadTopControl.RowDefinitions[0].ActualHeight == 0d)
			{
				gReadTopControl.Height = 27d;
				return 27;
			}
			else
			{
				int w = checked((int)Math.Round(Math.Round(gReadTopControl.RowDefinitions[0].ActualHeight, 0, MidpointRounding.AwayFromZero)));
				Height = w;
				gReadTopControl.Height = w;
				return w;
			}
		}

		/// <summary>
		/// bFound picks the colour. When it is true the text is RoyalBlue, and the tooltip is
		/// sSetTooltip, or no tooltip if that is null or empty. When it is false the text is Red,
		/// and the tooltip is sSetTooltip or the built-in warning text. Tooltips are set on the
		/// containing g elements, not on the text blocks.
		/// </summary>
		public void SetClientAndMatter(string sCaseCode, string sClientName, string sMatterDescription, bool bFound, string sSetTooltip)
		{
			lblCaseNumber.Text = sCaseCode;
			lblClientName.Text = sClientName;
			lblMatterDescription.Text = sMatterDescription;
			if (bFound)
			{
				lblCaseNumber.Foreground = Brushes.RoyalBlue;
				lblClientName.Foreground = Brushes.RoyalBlue;
				lblMatterDescription.Foreground = Brushes.RoyalBlue;
				if (string.IsNullOrEmpty(sSetTooltip))
				{
					gCaseNumber.ToolTip = null;
					gClientName.ToolTip = null;
					gMatterDescription.ToolTip = null;
				}
				else
				{
					gCaseNumber.ToolTip = sSetTooltip;
					gClientName.ToolTip = sSetTooltip;
					gMatterDescription.ToolTip = sSetTooltip;
				}
			}
			else
			{
				lblCaseNumber.Foreground = Brushes.Red;
				lblClientName.Foreground = Brushes.Red;
				lblMatterDescription.Foreground = Brushes.Red;
				string TooltipText = !string.IsNullOrEmpty(sSetTooltip) ? sSetTooltip : "This item contains a Case Reference but\r\nthe corresponding Case Diary entry\r\nappears to have been removed\r\n\r\nPlease note that the system will not automatically set\r\na Case Reference when you Reply or Forward this mail";

				gCaseNumber.ToolTip = TooltipText;
				gClientName.ToolTip = TooltipText;
				gMatterDescription.ToolTip = TooltipText;
			}
		}

		private void gIcon_MouseUp(object sender, MouseButtonEventArgs e)
		{
			// do not accept fast clicks after it has been loaded (this is a fix for test-event firing after activating Outlook window, just before clicking with the mouse)
			if (Microsoft.VisualBasic.DateAndTime.DateDiff(Microsoft.VisualBasic.DateInterval.Second, dLoaded, DateTime.Now, Microsoft.VisualBasic.FirstDayOfWeek.Sunday, Microsoft.VisualBasic.FirstWeekOfYear.Jan1) < 3)
				return;

			// Only the left button arms the timer; other buttons are ignored.
			if (e.ChangedButton == MouseButton.Left)
			{
				// A pending timer is given a huge interval, stopped, disabled and set to null,
				// which unhooks its Tick, so only the new timer below can raise LogoClicked.
				if (dtLogoClicked is object)
				{
					dtLogoClicked.Interval = 1000000;
					dtLogoClicked.Stop();
					dtLogoClicked.Enabled = false;
					dtLogoClicked = null;
				}

				// LogoClicked is raised about 100 ms later from dtLogoClicked_Tick via the message
				// loop, not from inside this mouse handler.
				dtLogoClicked = new WF.Timer();
				dtLogoClicked.Interval = 100;
				dtLogoClicked.Enabled = true;
			}
		}

		private void dtLogoClicked_Tick(object sender, EventArgs e)
		{
			// Tearing the timer down first makes the event one-shot; left enabled, it would raise
			// LogoClicked every 100 ms.
			if (dtLogoClicked is object)
			{
				dtLogoClicked.Interval = 1000000;
				dtLogoClicked.Stop();
				dtLogoClicked.Enabled = false;
				dtLogoClicked = null;
			}

			// Copied to a local so the null check and the call use the same delegate.
			LogoClickedEventHandler LogoClickedEvent = this.LogoClicked;
			if (LogoClickedEvent is object)
				LogoClickedEvent();
		}

		/// <summary>
		/// Same deferral as the logo, but without the three-second start-up guard.
		/// </summary>
		private void gCaseNumber_MouseUp(object sender, MouseButtonEventArgs e)
		{
			if (e.ChangedButton == MouseButton.Left)
			{
				if (dtCaseNumberClicked is object)
				{
					dtCaseNumberClicked.Interval = 1000000;
					dtCaseNumberClicked.Stop();
					dtCaseNumberClicked.Enabled = false;
					dtCaseNumberClicked = null;
				}

				dtCaseNumberClicked = new WF.Timer();
				dtCaseNumberClicked.Interval = 100;
				dtCaseNumberClicked.Enabled = true;
			}
		}

		private void dtCaseNumberClicked_Tick(object sender, EventArgs e)
		{
			if (dtCaseNumberClicked is object)
			{
				dtCaseNumberClicked.Interval = 1000000;
				dtCaseNumberClicked.Stop();
				dtCaseNumberClicked.Enabled = false;
				dtCaseNumberClicked = null;
			}

			CaseNumberClickedEventHandler CaseNumberClickedEvent = this.CaseNumberClicked;
			if (CaseNumberClickedEvent is object)
				CaseNumberClickedEvent();
		}

		/// <summary>
		/// Repeated left clicks within 100 ms restart the timer, giving a single PrintClicked.
		/// </summary>
		private void gPrintButton_MouseUp(object sender, MouseButtonEventArgs e)
		{
			if (e.ChangedButton == MouseButton.Left)
			{
				if (dtPrintButtonClicked is object)
				{
					dtPrintButtonClicked.Interval = 1000000;
					dtPrintButtonClicked.Stop();
					dtPrintButtonClicked.Enabled = false;
					dtPrintButtonClicked = null;
				}

				dtPrintButtonClicked = new WF.Timer();
				dtPrintButtonClicked.Interval = 100;
				dtPrintButtonClicked.Enabled = true;
			}
		}

		private void dtPrintButtonClicked_Tick(object sender, EventArgs e)
		{
			if (dtPrintButtonClicked is object)
			{
				dtPrintButtonClicked.Interval = 1000000;
				dtPrintButtonClicked.Stop();
				dtPrintButtonClicked.Enabled = false;
				dtPrintButtonClicked = null;
			}

			PrintClickedEventHandler PrintClickedEvent = this.PrintClicked;
			if (PrintClickedEvent is object)
				PrintClickedEvent();
		}

		private void ReadTopControl_Loaded(object sender, RoutedEventArgs e)
		{
			dLoaded = DateTime.Now;
		}

		public ReadTopControl()
		{
			// Loaded is hooked before InitializeComponent so dLoaded is recorded when the control
			// is first loaded.
			Loaded += ReadTopControl_Loaded;
			InitializeComponent();
		}
	}
}
