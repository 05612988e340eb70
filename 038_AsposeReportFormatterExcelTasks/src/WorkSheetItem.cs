using Aspose.Excel;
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
		/// None of the sheet properties are applied here: no sheet is created, and the tab name and
		/// default sizes are never read, so only the child tasks act on ParentExcel.CurrentSheet.
		/// </summary>
		protected override void ExecuteTask()
		{
			base.ExecuteTask();
		}
	}
}
