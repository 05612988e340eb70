/*
 * Wraps another interrupt monitor, forwarding its two flags, and throttles polling: one counter
 * shared by both check methods skips checks between intervals, and -1 marks a termination without
 * exception that was already reported.
 */
using System.Diagnostics;
using System.Runtime.CompilerServices;
using Aspose.Cells;

internal sealed class DelegatingInterruptMonitor : AbstractInterruptMonitor
{
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal readonly AbstractInterruptMonitor Inner;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private int counter;

	internal DelegatingInterruptMonitor(AbstractInterruptMonitor monitor)
	{
		Inner = monitor;
	}

	internal override bool CheckInterrupt()
	{
		counter = 0;
		if (Inner.IsInterruptionRequested)
		{
			if (Inner.TerminateWithoutException)
			{
				counter = -1;
				return true;
			}
			cbgg();
		}
		return false;
	}

	/// <summary>
	/// With interval 3, the first two calls only count and return false, and the third calls
	/// CheckInterrupt, which resets the counter to 0. An interval below 2 checks on every call.
	/// </summary>
	internal override bool CheckInterruptEvery(int interval)
	{
		if (counter < 0)
		{
			if (Inner.TerminateWithoutException)
			{
				return true;
			}
			cbgg();
		}
		if (interval < 2)
		{
			counter = 0;
			return CheckInterrupt();
		}
		counter++;
		if (counter < interval)
		{
			return false;
		}
		return CheckInterrupt();
	}

	public override bool IsInterruptionRequested => Inner.IsInterruptionRequested;

	public override bool TerminateWithoutException => Inner.TerminateWithoutException;

	[SpecialName]
	internal override AbstractInterruptMonitor GetInner()
	{
		return Inner;
	}
}
