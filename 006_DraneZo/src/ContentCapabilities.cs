/*
 * Node traversal type that reports itself paused, active and pinned in every case, lists three
 * accepted types and identifies as NodeKind8.ContentCapabilities; it keeps no state.
 */
using System;

internal sealed class ContentCapabilities : NodeTraversal, PanelNode, IContentWriter, IPropertySet, IDisposable
{
	public override bool IsPaused()
	{
		return true;
	}

	public override bool IsActive()
	{
		return true;
	}

	public override bool IsPinned()
	{
		return true;
	}

	public override Type[] Types()
	{
		return new Type[3]
		{
			typeof(FilterGroup),
			typeof(UnitKindProvider),
			typeof(FlaggedElement)
		};
	}

	public override NodeKind8 Font()
	{
		return NodeKind8.ContentCapabilities;
	}
}
