using Aspose.Excel;
using System.Globalization;
using System.Reflection;

using log4net;

using Aspose.Report.RDL;
using Aspose.Report.RDL.Attributes;
using Aspose.Report.RDL.Tasks;

namespace Aspose.Report.Formatter.Excel.Tasks
{
	/// <summary>
	/// Worksheet class. Create a new sheet
	/// </summary>
	[TaskName("sheet")]
	public class WorkSheetItem : ExcelItemBase
	{
		// logger for this class
		static private readonly ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
		
		private string _tabname = null;
		private string _defaultColWidth = null;
		private string _defaultRowHeight = null;
		private string _defaultVertTextAlign = null;
		private int _iSequence = 0;

		public WorkSheetItem()
		{
		}

		[ElementPropAttribute("defaultcolwidth")]
		public string DefaultColWidth
		{
			get { return _defaultColWidth; }
			set { _defaultColWidth = value; }
		}
       	[ElementPropAttribute("defaultrowheight")]
		public string DefaultRowHeight
		{
			get { return _defaultRowHeight; }
			set { _defaultRowHeight = value; }
		}

       	[ElementPropAttribute("defaultverttextalign")]
		public string DefaultVertTextAlign
		{
			get { return _defaultVertTextAlign; }
			set { _defaultVertTextAlign = value; }
		}

		[ElementPropAttribute("itemsequence")]
		public int ItemSequence
		{
			get { return _iSequence; }
			set { _iSequence = value; }
		}

		[ElementPropAttribute("tabname")]
		public string TabName
		{
			get { return _tabname; }
			set { _tabname = value; }
		}

		/// <summary>
		/// A fresh workbook has one sheet, which the first &lt;sheet&gt; of the excel takes; each later
		/// one adds its own. The sheet is named, given its defaults and made ParentExcel.CurrentSheet
		/// before the child tasks run.
		/// </summary>
		protected override void ExecuteTask()
		{
			ExcelItem excel = ParentExcel;
			Worksheets sheets = excel.CurrentExcel.Worksheets;
			Worksheet sheet = excel.XmlNode.SelectSingleNode(".//sheet") == XmlNode ? sheets[0] : sheets[sheets.Add()];

			if (TabName != null) sheet.Name = TabName;
			if (DefaultColWidth != null) sheet.Cells.StandardWidth = double.Parse(DefaultColWidth, CultureInfo.InvariantCulture);
			if (DefaultRowHeight != null) sheet.Cells.StandardHeight = double.Parse(DefaultRowHeight, CultureInfo.InvariantCulture);
			if (DefaultVertTextAlign != null)
			{
				Style style = excel.CurrentExcel.Styles[excel.CurrentExcel.Styles.Add()];
				style.VerticalAlignment = getAlignment(DefaultVertTextAlign);
				StyleFlag flag = new StyleFlag();
				flag.VerticalAlignment = true;
				sheet.Cells.ApplyStyle(style, flag);
			}
			excel.CurrentSheet = sheet;

			base.ExecuteTask();
		}
	}
}
