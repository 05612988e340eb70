/*
 * Interrupt sets a flag that IsInterruptionRequested reports, and nothing here clears it again.
 */
using System.Diagnostics;

namespace Aspose.Diagram
{
	public class InterruptMonitor : AbstractInterruptMonitor
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private bool interruptionRequested;

		public override bool IsInterruptionRequested => interruptionRequested;

		public InterruptMonitor()
			: base()
		{
		}

		public void Interrupt()
		{
			interruptionRequested = true;
		}
	}
}
