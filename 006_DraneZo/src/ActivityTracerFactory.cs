/*
 * Hands out ActivityTracer scopes: the parameterless overload shares the ActivitySource given at
 * construction, while the named overload creates a new ActivitySource with that name and an empty
 * version for each call.
 */
#nullable enable

internal sealed class ActivityTracerFactory : TracerFactory
{
	private readonly System.Diagnostics.ActivitySource activitySource;

	public ActivityTracerFactory(System.Diagnostics.ActivitySource source) => activitySource = source;

	public override SymbolScope CreateTracer()
	{
		ActivityTracer tracer = new ActivityTracer(activitySource);
		return tracer;
	}

	public override SymbolScope CreateTracer(string name)
	{
		ActivityTracer tracer = new ActivityTracer(new System.Diagnostics.ActivitySource(name, string.Empty));
		return tracer;
	}
}
