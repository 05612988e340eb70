/*
 * Task bound to the "cols" element; its ExecuteTask only calls the base implementation and adds no
 * Excel work of its own.
 */
using log4net;

using Aspose.Report.RDL;
using Aspose.Report.RDL.Types;
using Aspose.Report.RDL.Tasks;
using Aspose.Report.RDL.Attributes;

namespace Aspose.Report.Formatter.Excel.Tasks
{
	/// <summary>
	/// <cols>
	/// </summary>
	[TaskName( "cols" )]
	public class ColumnCollection: ExcelItemBase
	{
		private static readonly ILog log = LogManager.GetLogger( System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType );

		public ColumnCollection() { }

		override protected void ExecuteTask()
		{
			base.ExecuteTask();
		}
	}
}
