/*
 * A command that flushes standard output and reports true. Its kind name is read from
 * StringDecoder2.
 */
using System;

[Serializable]
internal sealed class ConsoleFlushCommand : ComponentRegistry6
{
	public override string GetKindName()
	{
		return StringDecoder2.GetString(1580452499);
	}

	public override bool Process(ExecutionContext context)
	{
		Console.Out.Flush();
		return true;
	}
}
