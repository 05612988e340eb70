/*
 * Holds per-instance state for an element built from a ChartSeries: a HostContext fixed at
 * construction, plus a child list and path data that callers assign later. Children and path data
 * start null and are only stored and returned, never copied or checked. The context kind is a
 * constant.
 */
using System;
using System.Collections.Generic;

internal sealed class ConnectionSession : ComponentBase4, IDocumentContext, IBindable, IDocumentObject, IDisposable
{
	private HostContext scheduler;

	private List<ItemEntry> children;

	private PathData2 pathData;

	public ConnectionSession(HostContext host, ChartSeries series)
		: base(series)
	{
		SetScheduler(host);
	}

	[System.Runtime.CompilerServices.SpecialName]
	public HostContext GetScheduler()
	{
		return scheduler;
	}

	private void SetScheduler(HostContext value)
	{
		scheduler = value;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public List<ItemEntry> GetChildren3()
	{
		return children;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public void SetChildren(List<ItemEntry> value)
	{
		children = value;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override ElementKind10 GetContext()
	{
		return ElementKind10.qix;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public PathData2 GetContext2()
	{
		return pathData;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public void SetContext2(PathData2 value)
	{
		pathData = value;
	}
}
