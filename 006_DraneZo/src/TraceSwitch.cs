/// <summary>
/// Holds a process-wide trace flag: EnableTrace sets it, with no argument meaning on, and
/// IsTraceEnabled reads it; GetSource returns CultureHolder2.sgy.evru().
/// </summary>
internal sealed class TraceSwitch
{
	private static bool traceEnabled;

	public static string GetSource()
	{
		return CultureHolder2.sgy.evru();
	}

	internal static void EnableTrace()
	{
		EnableTrace(true);
	}

	internal static void EnableTrace(bool enabled)
	{
		traceEnabled = enabled;
	}

	internal static bool IsTraceEnabled()
	{
		return traceEnabled;
	}
}
