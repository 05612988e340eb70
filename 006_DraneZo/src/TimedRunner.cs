/*
 * Drives this visitor over every group and run counted by DocumentPages, visiting the registry's
 * current stack value once per run. Each group is bracketed by BeginGroup and EndGroup, and the
 * whole pass by BeginRun and EndRun. A nesting counter is reset at the start and incremented after
 * each visit; once it is exceeded, both loops stop.
 */
using System;

internal abstract class TimedRunner : ContentVisitorBase
{
	internal abstract void BeginRun();

	internal abstract void EndRun();

	internal abstract void BeginGroup();

	internal abstract void EndGroup();

	internal ResourceRegistry4 GetTracer()
	{
		ResourceRegistry4 performance_reporter_instance_ = DocumentPages.GetRegistry();
		return performance_reporter_instance_;
	}

	internal void Run()
	{
		bool needToLog = this.GetTracer().GetIsLocked();
		if (needToLog)
		{
			SvgParser.LogMessage(DateTime.Now.ToString() + StringDecoder2.GetString(1581224301));
		}
		this.BeginRun();
		this.GetTracer().ResetNesting();
		int k = 0;
		while (k < DocumentPages.GetGroupCount())
		{
			// Group and run indices are set 1-based.
			DocumentPages.SetGroupIndex(k + 1);
			this.BeginGroup();
			int i = 0;
			while (i < DocumentPages.GetRunCount())
			{
				DocumentPages.SetRunIndex(i + 1);
				this.GetTracer().GetCurrentOtherStack().Value.Accept(this);
				bool needToLog2 = this.GetTracer().GetIsLocked();
				if (needToLog2)
				{
					string[] array = new string[5];
					array[0] = DateTime.Now.ToString();
					array[1] = StringDecoder2.GetString(1581227577);
					// The log shows 0-based k and i, one less than the indices set on
					// DocumentPages.
					array[2] = k.ToString();
					array[3] = StringDecoder2.GetString(1581227720);
					array[4] = i.ToString();
					SvgParser.LogMessage(string.Concat(array));
				}
				this.GetTracer().IncrementNesting();
				bool fordDone = this.GetTracer().IsNestingExceeded();
				// Breaking here still calls EndGroup, after which the outer check stops any
				// further groups; EndRun runs either way.
				if (fordDone)
				{
					break;
				}
				i++;
			}
			this.EndGroup();
			bool whileDone = this.GetTracer().IsNestingExceeded();
			if (whileDone)
			{
				break;
			}
			k++;
		}
		this.EndRun();
		bool needToLog3 = this.GetTracer().GetIsLocked();
		if (needToLog3)
		{
			SvgParser.LogMessage(DateTime.Now.ToString() + StringDecoder2.GetString(1581224421));
		}
	}
}
