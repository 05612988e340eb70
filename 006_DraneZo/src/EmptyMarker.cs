/*
 * Node whose Font override always reports NodeKind8.Empty.
 */
using System;

internal class EmptyMarker : NodeTraversal, BlockBox, IContentWriter, IPropertySet, IDisposable
{
	public override NodeKind8 Font()
	{
		return NodeKind8.Empty;
	}
}
