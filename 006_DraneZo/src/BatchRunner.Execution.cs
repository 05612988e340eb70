/*
 * Runs a batch as iterations of steps, each step going through the current run context's step
 * handler, with lifecycle hooks around the whole run and each iteration.
 */
using System;

internal abstract partial class BatchRunner : RunnableBase
{
	/// <summary>
	/// Looked up again on every call, so Execute sees whatever context ExecutionHost holds at that
	/// moment.
	/// </summary>
	internal RunContext GetRunContext()
	{
		RunContext result = ExecutionHost.GetCurrentContext();
		return result;
	}

	internal void Execute()
	{
		if (GetRunContext().IsVerbose())
		{
			DiagnosticLog.Write($"{DateTime.Now}{LocalizedStrings.Get(1905707045)}");
		}
		OnRunStarting();
		GetRunContext().Start();
		int num = 0;
		while (num < ExecutionHost.GetIterationCount())
		{
			// ExecutionHost gets one-based iteration and step numbers, while the logged counters
			// stay zero-based.
			ExecutionHost.SetCurrentIteration(num + 1);
			OnIterationStarting();
			for (int i = 0; i < ExecutionHost.GetStepCount(); i++)
			{
				ExecutionHost.SetCurrentStep(i + 1);
				GetRunContext().GetStepHandler().Value.Run(this);
				if (GetRunContext().IsVerbose())
				{
					DiagnosticLog.Write(DateTime.Now.ToString() + LocalizedStrings.Get(1905707038) + num + LocalizedStrings.Get(1905707021) + i);
				}
				GetRunContext().CompleteStep();
				// A stop request skips the remaining steps and iterations, but OnIterationFinished
				// and OnRunFinished still run.
				if (GetRunContext().IsStopRequested())
				{
					break;
				}
			}
			OnIterationFinished();
			if (GetRunContext().IsStopRequested())
			{
				break;
			}
			num++;
		}
		OnRunFinished();
		if (GetRunContext().IsVerbose())
		{
			DiagnosticLog.Write($"{DateTime.Now}{LocalizedStrings.Get(1905707135)}");
		}
	}
}
