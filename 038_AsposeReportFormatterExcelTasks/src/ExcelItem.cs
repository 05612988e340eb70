/*
 * Drives one Excel report as the root task. It rejects a missing file name, creates a workbook
 * whose first worksheet becomes the current sheet, and runs its child tasks, which read and change
 * CurrentExcel and CurrentSheet. It then applies any license files and saves the workbook to
 * FileName. Because licensing runs after the children, evaluation messages go to whichever sheet
 * the children left current.
 */
using Aspose.Excel;
using System;
using System.Drawing;
using System.Globalization;
using System.Reflection;

using log4net;

using Aspose.Report.RDL;
using Aspose.Report.RDL.Attributes;
using Aspose.Report.RDL.Tasks;


namespace Aspose.Report.Formatter.Excel.Tasks
{
	/// <summary>
	/// Item class
	/// </summary>
	[TaskName("excel")]
	public class ExcelItem:ReportItemBase
	{
		// logger for this class
		static private readonly ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

		private string _fileName = null;
	
		private bool _preview = false;
		private bool _viewOutputFile = false;

		private Aspose.Excel.Excel _excel = null;
		private Worksheet _sheet = null;

		public ExcelItem()
		{
		}

		/// <summary>
		/// The output file
		/// </summary>
		[ElementPropAttribute("filename", Required = true)]
		public string FileName
		{
			get { return _fileName; }
			set { _fileName = value; }
		}

		/// <summary>
		/// Preview the result file after finishing the report
		/// </summary>
		[ElementPropAttribute("preview")]
		public bool Preview
		{
			get { return _preview; }
			set { _preview = value; }
		}

		/// <summary>
		/// Open the output file after finishing the report
		/// </summary>
		[Obsolete("Use preview instead.", false)]
		[ElementPropAttribute("viewoutputfile")]
		public bool ViewOutputFile
		{
			get { return _viewOutputFile; }
			set { _viewOutputFile = value; }
		}

		public Aspose.Excel.Excel CurrentExcel
		{
			get { return _excel; }
			set { _excel = value; }
		}

		public Worksheet CurrentSheet
		{
			get { return _sheet; }
			set { _sheet = value; }
		}

		/// <summary>
		/// Applies the report license file and then the Excel license file, each only when
		/// License.IsFileExisted reports it. If the library still reports evaluation mode, it
		/// writes each of the report's alert messages into the current sheet.
		/// </summary>
		private void SetLicense()
		{
			License report_lic = null;
			Aspose.Excel.Cell cell = null;
			int iStyle;
			Style style;

			if (License.IsFileExisted("Aspose.Report.Lic"))
			{
				report_lic = new License();
				logger.Debug(string.Format(CultureInfo.InstalledUICulture, "Set aspose.report license file {0} ", "Aspose.Report.Lic"));
				report_lic.SetLicense("Aspose.Report.Lic");
			}
            
			if (License.IsFileExisted("Aspose.Excel.Lic"))
			{
				logger.Debug(string.Format(CultureInfo.InstalledUICulture, "Set aspose.excel license file {0} ", "Aspose.Excel.Lic"));
                Aspose.Excel.Excel.SetLicense("Aspose.Excel.Lic");
			 
			}			
			// Checked after both license attempts, so a license set just above is already in
			// effect.
			if (License.IsEval())
			{
				cell = null;

				// One new style is shared by every message cell. Message i goes to row i, column
				// index 8, so three messages fill rows 0 to 2.
				iStyle = this.CurrentExcel.Styles.Add();
				style = this.CurrentExcel.Styles[iStyle];

				for (int i = 0; i < this.Report.EvalAlertMessages.Count; i++)
				{
					cell = this.CurrentSheet.Cells[i , 8];
					cell.Style = style;
					cell.Style.Font.Color = Color.Blue;
					cell.PutValue(this.Report.EvalAlertMessages[i]);
				}
			}
		}

		/// <summary>
		/// The order matters. The workbook must exist before base.ExecuteTask runs the children
		/// that write into it, and licensing and eval text come after them. Save is last.
		/// </summary>
		protected override void ExecuteTask()
		{
			// Only null is rejected here, so an empty name gets past this check.
			if (FileName == null)
			{
				throw new ReportException(string.Format(CultureInfo.InvariantCulture, "You have to specify a file name for '{0}' of <{1} ... />.", XmlNode.Name, Name), Location);
			}

			CurrentExcel = new Aspose.Excel.Excel();
			CurrentSheet = CurrentExcel.Worksheets[0];

			base.ExecuteTask();

			SetLicense();

			CurrentExcel.Save(FileName);

			Log(Level.Decision, " Save to excel file {0}", FileName);
		}
	}
}
