/*
 * Forwards interruption queries to a client monitor and throttles how often they are made.
 * mCheckCount counts calls since the last real query and is set to -1 once termination without an
 * exception has been reported.
 */
using Aspose.Cells;
namespace Aspose.Cells.CellsSs
{
	internal class InterruptMonitorWrapper : AbstractInterruptMonitor
	{
		internal readonly AbstractInterruptMonitor mMonitor;

		private int mCheckCount = 0;

		public override bool IsInterruptionRequested => mMonitor.IsInterruptionRequested;

		public override bool TerminateWithoutException => mMonitor.TerminateWithoutException;

		internal override AbstractInterruptMonitor ClientMonitor => mMonitor;

		internal InterruptMonitorWrapper(AbstractInterruptMonitor monitor)
		{
			mMonitor = monitor;
		}

		/// <summary>
		/// Resets the counter and queries the client. If interruption is requested and the client
		/// asks to terminate without an exception, the -1 marker is set and true is returned;
		/// otherwise ThrowInterruptedException is called.
		/// </summary>
		internal override bool CheckInterrupt()
		{
			mCheckCount = 0;
			if (mMonitor.IsInterruptionRequested)
			{
				if (mMonitor.TerminateWithoutException)
				{
					mCheckCount = -1;
					return true;
				}
				ThrowInterruptedException();
			}
			return false;
		}

		/// <summary>
		/// After an earlier termination, the same outcome is repeated without counting. A limit
		/// below 2 queries on every call. Example: with limit 100, calls 1 to 99 return false and
		/// call 100 queries the client, which resets the count.
		/// </summary>
		internal override bool CheckInterrupt(int limit)
		{
			if (mCheckCount < 0)
			{
				if (mMonitor.TerminateWithoutException)
				{
					return true;
				}
				ThrowInterruptedException();
			}
			if (limit < 2)
			{
				mCheckCount = 0;
				return CheckInterrupt();
			}
			mCheckCount++;
			if (mCheckCount < limit)
			{
				return false;
			}
			return CheckInterrupt();
		}
	}
}
