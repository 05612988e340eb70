/*
 * Layout adapter that always reports itself as animated and gives NodeKind8.Flag as its Font.
 */
using System;

internal sealed class FlagProvider : LayoutAdapter, IEventSource, IDocumentTree2, IContentWriter, IPropertySet, IDisposable
{
    public override bool IsAnimated
    {
        get { return true; }
    }

    public override NodeKind8 Font
    {
        get { return NodeKind8.Flag; }
    }
}
