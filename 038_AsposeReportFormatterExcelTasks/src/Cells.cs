using Aspose.Report.RDL;
using Aspose.Report.RDL.Types;
using Aspose.Report.RDL.Tasks;
using Aspose.Report.RDL.Attributes;
using Aspose.Report.Formatter.Excel;

namespace Aspose.Report.Formatter.Excel.Tasks
{
	/// <summary>
	/// Summary description for Cells.
	/// </summary>
	public class Cells
	{
		/// <summary>
		/// Holds no state or behaviour.
		/// </summary>
		public Cells()
		{
		}
	}
}
