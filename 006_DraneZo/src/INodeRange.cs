/*
 * Node with text, children, a parent, a settable ChartHost owner and start and end indices, which
 * also serves as a font host, channel state, stream object and document context.
 */
using System;

internal interface INodeRange : IFontHost, IChannelState, IStreamObject, DocumentContext
{
    String GetText();

    System.Collections.Generic.List<IStreamObject> GetChildren();

    IStreamObject GetParent();

    ChartHost GetOwner();

    void SetOwner(ChartHost owner);

    Int32 GetStartIndex();

    Int32 GetEndIndex();
}
