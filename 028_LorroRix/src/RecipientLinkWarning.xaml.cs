/*
 * Warning dialog whose "do not show again" checkbox is mirrored to a yes/no registry string and
 * read back into DoNotShowAgain by the constructor; on close it logs how long it stayed open if
 * that exceeded two minutes.
 */
#pragma warning disable IDE1006 // Naming Styles
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Microsoft.VisualBasic.CompilerServices;

namespace LorroRix
{
	[DesignerGenerated()]
	public partial class RecipientLinkWarningDialog : Window
	{
		/// <summary>
		/// Ticks taken at construction, not at Loaded; the Closed handler subtracts them to get the
		/// open time.
		/// </summary>
		private long mnDialogLoaded;
		private bool _DoNotShowAgain;

		public bool DoNotShowAgain
		{
			get
			{
				return _DoNotShowAgain;
			}

			set
			{
				_DoNotShowAgain = value;
			}
		}

		/// <summary>
		/// The choice is written to the registry on every toggle, so it persists however the dialog
		/// is then closed.
		/// </summary>
		private void cbDoNotShowAgain_Checked(object sender, RoutedEventArgs e)
		{
			DoNotShowAgain = true;
			var key = Globals.GetKHOUTLRegistryKey();
			key.SetValue("RecipientLinkWarning_DoNotShowAgain", "yes", Microsoft.Win32.RegistryValueKind.String);
		}

		private void cbDoNotShowAgain_MouseEnter(object sender, MouseEventArgs e)
		{
			tbAreYouSure.Visibility = Visibility.Visible;
		}

		private void cbDoNotShowAgain_MouseLeave(object sender, MouseEventArgs e)
		{
			tbAreYouSure.Visibility = Visibility.Hidden;
		}

		private void cbDoNotShowAgain_Unchecked(object sender, RoutedEventArgs e)
		{
			DoNotShowAgain = false;
			var key = Globals.GetKHOUTLRegistryKey();
			key.SetValue("RecipientLinkWarning_DoNotShowAgain", "no", Microsoft.Win32.RegistryValueKind.String);
		}

		public RecipientLinkWarningDialog() : base()
		{
			Closed += RecipientLinkWarning_Closed;
			DoNotShowAgain = false;
			mnDialogLoaded = System.DateTime.Now.Ticks;
			InitializeComponent();
			var key = Globals.GetKHOUTLRegistryKey();
			// Case-sensitive comparison: only the exact string yes sets the flag, and a missing
			// value falls back to no.
			if (Operators.ConditionalCompareObjectEqual(key.GetValue("RecipientLinkWarning_DoNotShowAgain", "no"), "yes", false))
				DoNotShowAgain = true;
			else
				DoNotShowAgain = false;
		}

		private void RecipientLinkWarning_Closed(object sender, System.EventArgs e)
		{
			var nLogDate = System.DateTime.Now.Ticks;
			// Example: open for 3 minutes gives TotalMinutes 3, which is logged; 90 seconds gives
			// 1.5 and is not logged.
			var diff = new System.TimeSpan(checked(nLogDate - mnDialogLoaded));
			if (diff.TotalMinutes > 2d) // just that we do not flood the log with trivia (2 minutes is just a guess what's the average)
				Globals.DoAskToLog(Microsoft.VisualBasic.CompilerServices.Versioned.TypeName(this), "Dialog ignored for " + diff.TotalMinutes.ToString() + " minutes", null);
		}
	}
}
