/*
 * A node whose kind is Final and which always reports itself as animated.
 */
using System;

internal sealed class FinalNode : ResponsiveLayout, IFinalMarker, ITableData, IContentWriter, IPropertySet, IDisposable
{
	public override bool IsAnimated()
	{
		return true;
	}

	public override NodeKind8 Font()
	{
		return NodeKind8.Final;
	}
}
