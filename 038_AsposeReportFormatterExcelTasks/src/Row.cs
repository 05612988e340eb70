using Aspose.Excel;
using System.Reflection;

using log4net;

using Aspose.Report.RDL;
using Aspose.Report.RDL.Attributes;
using Aspose.Report.RDL.Tasks;

namespace Aspose.Report.Formatter.Excel.Tasks
{
	/// <summary>
	/// Row class. Sets the height of a worksheet row
	/// </summary>
	[TaskName("row")]
	public class Row : ExcelItemBase
	{
		// logger for this class
		static private readonly ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
		
		private string _postion = null;
		private string _hiden = null;

		public Row()
		{
		}

		[ElementPropAttribute("position")]
		public string Position
		{
			get { return _postion; }
			set { _postion = value; }
		}

		[ElementPropAttribute("hiden")]
		public string Hiden
		{
			get { return _hiden; }
			set { _hiden = value; }
		}

		protected override void ExecuteTask()
		{
			// Base runs first so that Top and Height are resolved before they are used here.
			base.ExecuteTask();

			Worksheet ws = this.ParentExcel.CurrentSheet;
			if (ws != null)
			{
                // Position is an optional offset from the row's Top and, when given, must be an
                // integer string; a non-numeric value throws.
                int _top = base.Top + (this.Position == null ? 0 : int.Parse(this.Position));
				ws.Cells.SetRowHeight(_top, (double)this.Height);
				if (string.Compare(this.Hiden, "true", true) == 0)
				{
					ws.Cells.HideRow(_top);
				}
			}
		}
	}
}
