/// <summary>
/// Writes each message to standard output as one line and reports itself as both readable and
/// writable.
/// </summary>
internal sealed class ConsoleLogger : ContentWriterBase
{
	public bool CanRead()
	{
		return true;
	}

	public bool CanWrite()
	{
		return true;
	}

    public void LogMessage(string msg)
	{
		System.Console.Out.WriteLine(msg);
	}
	public void LogLine(string msg)
	{
		System.Console.Out.WriteLine(msg);
	}
}
