/*
 * Adapts a System.Diagnostics ActivitySource to the SymbolScope contract. Each resolve call asks
 * the source for an Internal activity and wraps it in a TelemetrySpan, falling back to
 * ChainableBuilder.avor when the source returns null. Register makes a wrapped activity the
 * ambient Activity.Current.
 */
using System.Diagnostics;

internal sealed class ActivityTracer : SymbolScope
{
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private ActivitySource activitySource;

	public ActivityTracer(ActivitySource activitySource)
	{
		this.activitySource = activitySource;
	}

	public override string Prefix()
	{
		return activitySource.Name;
	}

	public override ChainableBuilder ResolveLocal(string activityName)
	{
		// CreateActivity does not start the activity or change Activity.Current, and the source
		// returns null when no listener wants it.
		Activity activity = activitySource.CreateActivity(activityName, ActivityKind.Internal);
		if (activity != null)
		{
			return new TelemetrySpan(activity);
		}
		return ChainableBuilder.avor;
	}

	public override ChainableBuilder ResolveGlobal(string activityName)
	{
		// StartActivity, unlike ResolveLocal's call, starts the activity, which also makes it
		// Activity.Current.
		Activity activity = activitySource.StartActivity(activityName, ActivityKind.Internal);
		if (activity != null)
		{
			return new TelemetrySpan(activity);
		}
		return ChainableBuilder.avor;
	}

	public override ChainableBuilder __n53a3df958be80e7decce572c()
	{
		if (Activity.Current != null)
		{
			return new TelemetrySpan(Activity.Current);
		}
		return ChainableBuilder.avor;
	}

	public override void Register(ChainableBuilder activity)
	{
		TelemetrySpan span = activity as TelemetrySpan;
		if (span != null)
		{
			Activity.Current = span.GetActivity();
		}
	}

	protected override void ReleaseResources(bool P_0)
	{
		if (activitySource != null)
		{
			activitySource.Dispose();
			activitySource = null;
		}
		base.ReleaseResources(P_0);
	}
}
