/*
 * Monitor that never reports an interruption request; a single static Instance is provided for
 * reuse.
 */
using Aspose.Cells;
namespace Aspose.Cells.CellsSs
{
	internal class InterruptMonitorEmpty : AbstractInterruptMonitor
	{
		internal static readonly InterruptMonitorEmpty Instance = new InterruptMonitorEmpty();

		public override bool IsInterruptionRequested => false;
	}
}
