internal sealed partial class TimedDispatchStep : ContextOwner
{
	internal TimedDispatchStep(Document2 document, System.TimeSpan interval)
		: base(document)
	{
		dispatchInterval = interval;
	}

	/// <summary>
	/// Begin lets the options start on the document first. Then, when enabled, it posts a start
	/// event to the profiler root's empty-named channel and starts the diagnostics timer.
	/// </summary>
	internal override void Begin(SearchOptions options)
	{
		options.Begin(GetDocument());
		ProfilerService profiler = ((ScriptEngine)GetDocument().Context).GetService<ProfilerService>();
		if (profiler.IsEnabled())
		{
			profiler.GetSession().GetRoot().GetChannel(string.Empty).Post((object)new ProfilerEvent(StringTable.Get(-881049327), EventCategory.Op, EventPhase.Start));
		}
		if (DiagnosticsMonitor.GetInstance().IsActive())
		{
			DiagnosticsMonitor.GetInstance().GetTimer().Start();
		}
	}

	/// <summary>
	/// End undoes Begin and CreateTasks in reverse. It posts the profiler stop event and stops the
	/// diagnostics timer, then calls options.End, disposes the scope, resets the tracker and stops
	/// the dispatcher timer.
	/// </summary>
	internal override void End(SearchOptions options)
	{
		ProfilerService profiler = ((ScriptEngine)GetDocument().Context).GetService<ProfilerService>();
		if (profiler.IsEnabled())
		{
			profiler.GetSession().GetRoot().GetChannel(string.Empty).Post((object)new ProfilerEvent(StringTable.Get(-881049327), EventCategory.Op, EventPhase.Stop));
		}
		if (DiagnosticsMonitor.GetInstance().IsActive())
		{
			DiagnosticsMonitor.GetInstance().GetTimer().Stop();
		}
		options.End();
		// taskScope is assigned only in CreateTasks, so End depends on CreateTasks having run
		// first.
		taskScope.Dispose();
		((ScriptEngine)GetDocument().Context).GetService<ContextTracker>().Reset(GetDocument());
		GetDocument().GetHost().TaskDispatcher.StopTimer();
	}

	internal override System.Collections.Generic.IEnumerable<ContextItem> CreateTasks(SearchOptions options, ContextOwner owner)
	{
		// The dispatcher timer starts with the interval given at construction; End stops it.
		GetDocument().GetHost().TaskDispatcher.StartTimer(dispatchInterval);
		ScopeContext ctx = ScopeFactory.Create(options.GetTarget(), GetDocument());
		taskScope = new DispatchScope(GetDocument().GetHost(), ctx);
		((ScriptEngine)GetDocument().Context).GetService<ContextTracker>().Reset(GetDocument());
		// Sources are requested only after the tracker has been reset for this document; End
		// resets it again.
		TaskSource[] sources = ((ScriptEngine)GetDocument().Context).GetService<TaskProvider>().CreateSources(GetDocument(), ctx);
		ContextItem[] tasks = new ContextItem[sources.Length];
		// Each source becomes one TaskItem tied to the passed owner. The array is built eagerly,
		// so zero sources yields an empty array.
		for (int i = 0; i < sources.Length; i++)
		{
			tasks[i] = new TaskItem(sources[i], owner);
		}
		return tasks;
	}
}
