/*
 * Groups row tasks under a rows element. It adds no behaviour of its own and just runs its
 * children through the base task.
 */
using Aspose.Excel;
using System.Reflection;

using log4net;

using Aspose.Report.RDL;
using Aspose.Report.RDL.Attributes;
using Aspose.Report.RDL.Tasks;

namespace Aspose.Report.Formatter.Excel.Tasks
{
	[TaskName("rows")]
	public class RowCollection : ExcelItemBase
	{
		// logger for this class
		static private readonly ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

		public RowCollection()
		{
		}
        
		protected override void ExecuteTask()
		{
			base.ExecuteTask();
		}
	}
}
