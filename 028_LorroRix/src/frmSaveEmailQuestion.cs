/*
 * A modal WPF dialog asks how an email should be saved to a case. The constructor stores an open
 * timestamp and a shared case label. On load, the checkboxes are filled from any preset
 * CaseAnswers or from defaults. OK copies eight checkboxes into a new CaseAnswers, and the
 * shadowing ShowDialog clears it unless the dialog returned true. On close, a log request is made
 * if the dialog stayed open longer than two minutes.
 */
using System;
using System.CodeDom.Compiler;
using System.Windows;
using System.Windows.Controls;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System.Runtime.CompilerServices;

namespace LorroRix
{
	[DesignerGenerated()]
	public partial class frmSaveEmailQuestion : Window, System.Windows.Markup.IComponentConnector
	{
		/// <summary>
		/// Ticks are taken in the constructor, not in Loaded, so the time measured on close
		/// includes construction.
		/// </summary>
		private long mnDialogLoaded;

		/// <summary>
		/// A caller may set this before ShowDialog to preset the choices; afterwards it is non-null
		/// only when OK was pressed.
		/// </summary>
		public AssignToCaseQuestion CaseAnswers;

		private void btnOK_Click(object sender, EventArgs e)
		{
			CaseAnswers = new AssignToCaseQuestion() { AssignAsCompleteAction = chkActionCompleted.IsChecked.Value, SaveAsSingleAction = chkSingleAction.IsChecked.Value, StripEmailChain = chkStripEmailChain.IsChecked.Value, ApplyEmailDateToAllAttachments = chkUseEmailDateForAtts.IsChecked.Value, SetActionsGenerated = chkSetActionsGenerated.IsChecked.Value, ShouldDeleteEmail = chkDelEmail.IsChecked.Value, RetainAnswers = chkRetain.IsChecked.Value, DoNotAskAgain = chkDontAsk.IsChecked.Value };
			DialogResult = true;
		}

		private void btnCancel_Click(object sender, EventArgs e)
		{
			DialogResult = false;
		}

		public new bool ShowDialog()
		{
			bool result;
			try
			{
				var returned = base.ShowDialog().Value;
				if (returned)
				{
					result = true;
				}
				else
				{
					CaseAnswers = null;
					result = false;
				}
			}
			catch (Exception ex)
			{
				// Any exception is swallowed and treated as a cancel, so callers only see false
				// with CaseAnswers null.
				ProjectData.SetProjectError(ex);
				var ex2 = ex;
				CaseAnswers = null;
				result = false;
				ProjectData.ClearProjectError();
			}

			return result;
		}

		private void frmSaveEmailQuestion_Closed(object sender, EventArgs e)
		{
			var lTickCount = DateTime.Now.Ticks;
			// For example, 3 minutes open is 1,800,000,000 ticks, which gives TotalMinutes 3,
			// above 2, so it is logged.
			var elapsed = new TimeSpan(checked(lTickCount - mnDialogLoaded));
			if (elapsed.TotalMinutes > 2d)
				Globals.DoAskToLog(Versioned.TypeName(this), "Dialog ignored for " + elapsed.TotalMinutes.ToString() + " minutes");
		}

		private void SaveEmailQuestion_Loaded(object sender, RoutedEventArgs e)
		{
			if (CaseAnswers != null)
			{
				chkActionCompleted.IsChecked = CaseAnswers.AssignAsCompleteAction;
				chkSingleAction.IsChecked = CaseAnswers.SaveAsSingleAction;
				chkStripEmailChain.IsChecked = CaseAnswers.StripEmailChain;
				chkUseEmailDateForAtts.IsChecked = CaseAnswers.ApplyEmailDateToAllAttachments;
				chkSetActionsGenerated.IsChecked = CaseAnswers.SetActionsGenerated;
				chkDelEmail.IsChecked = CaseAnswers.ShouldDeleteEmail;
			}
			else
			{
				chkActionCompleted.IsChecked = true;
				chkSingleAction.IsChecked = true;
				chkStripEmailChain.IsChecked = false;
				chkUseEmailDateForAtts.IsChecked = false;
				chkSetActionsGenerated.IsChecked = true;
				chkDelEmail.IsChecked = false;
			}
			// Retain and don't-ask always start unchecked, because only the six action choices are
			// restored from presets.
			chkDontAsk.IsChecked = false;
			chkRetain.IsChecked = false;
		}

		public frmSaveEmailQuestion(string sCaseLabel)
		{
			Closed += frmSaveEmailQuestion_Closed;
			Loaded += SaveEmailQuestion_Loaded;
			CaseAnswers = null;
			mnDialogLoaded = DateTime.Now.Ticks;
			LabelHelper.GlobalCaseLabel = sCaseLabel;
			InitializeComponent();
		}
	}
}
