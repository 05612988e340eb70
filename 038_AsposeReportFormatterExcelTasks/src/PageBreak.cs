/*
 * Adds a horizontal page break, a vertical page break or both to the current Excel sheet at one
 * cell. The cell comes from the task's Top and Left, which are shifted by InnerTop and InnerLeft
 * when the task sits inside a report band. The position and the two break flags are properties
 * marked with ElementPropAttribute, and ExecuteTask reads them after the base task has run.
 */
using System.Reflection;
using Aspose.Excel;
using Aspose.Report.RDL;
using Aspose.Report.RDL.Tasks;
using Aspose.Report.Formatter.Excel;
using Aspose.Report.RDL.Attributes;

namespace Aspose.Report.Formatter.Excel.Tasks
{
	[TaskName("pagebreak")]
	public class PageBreak : ExcelItemBase
	{
        private string _designLeft = null;
        private string _designTop = null;
        private string _designWidth = null;
        private string _designHeight = null;
        private bool _breakRows = false;
        private bool _breakColumns = false;
        /// <summary>
        /// InnerTop and InnerLeft start at -1 and are used only when there is a parent band.
        /// </summary>
        private int _innerTop = -1;
        private  int _innerLeft = -1;        

		public PageBreak() : base()
		{
        }

        [ElementPropAttribute("innertop")]
        public int InnerTop
        {
            get { return _innerTop; }
            set { _innerTop = value; }

        }

        [ElementPropAttribute("innerleft")]
        public int InnerLeft
        {
            get { return _innerLeft; }
            set { _innerLeft = value; }

        }

        [ElementPropAttribute("designleft")]
        public string DesignLeft
        {
            get { return _designLeft; }
            set { _designLeft = value; }
        }

        [ElementPropAttribute("designtop")]
        public string DesignTop
        {
            get { return _designTop; }
            set { _designTop = value; }
        }

        [ElementPropAttribute("designwidth")]
        public string DesignWidth
        {
            get { return _designWidth; }
            set { _designWidth = value; }
        }

        [ElementPropAttribute("designheight")]
        public string DesignHeight
        {
            get { return _designHeight; }
            set { _designHeight = value; }
        }

        [ElementPropAttribute("breakrows")]
        public bool BreakRows
        {
            get { return _breakRows; }
            set { _breakRows = value; }
        }

        [ElementPropAttribute("breakcolumns")]
        public bool BreakColumns
        {
            get { return _breakColumns; }
            set { _breakColumns = value; }
        }

        protected override void ExecuteTask()
        {
            // The base task runs first, so the band-relative values assigned below replace
            // whatever Top and Left hold after it.
            base.ExecuteTask();
            ReportBand rb = ParentReportBand;
            if (rb != null)
            {
                // Inside a band, positions are band-relative: a band Top of 10 with InnerTop 3
                // gives Top 13, and the default -1 gives 9.
                Top = rb.Top + InnerTop;
                Left = rb.Left + InnerLeft;
            }

            // Left is cast to byte before it is turned into a column name, so it must lie in 0 to
            // 255 to name the intended column.
            string cellname = Aspose.Excel.Cells.ColumnIndexToName((byte)Left) + Aspose.Excel.Cells.RowIndexToName(Top);

            // The two flags are independent, so with neither set no break is added.
            if (BreakRows)
            {
                HPageBreaks hbs = ParentExcel.CurrentSheet.HPageBreaks;
                hbs.Add(cellname);
            }

            if (BreakColumns)
            {
                VPageBreaks vbs = ParentExcel.CurrentSheet.VPageBreaks;
                vbs.Add(cellname);
            }
        }

        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
    }
}
