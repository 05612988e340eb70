/*
 * Runs ConversionJob.Execute on an STA thread and uses its result as the process exit code.
 */
using System;

internal sealed class Program
{
	[STAThread]
	private static void Main()
	{
		Environment.ExitCode = ConversionJob.Execute();
	}
}
