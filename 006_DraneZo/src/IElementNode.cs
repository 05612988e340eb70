/*
 * Tree node that reports whether it is empty, returns its siblings, and returns its children as an
 * array or a list.
 */
using System.Collections.Generic;

internal interface IElementNode : IPageContext, IChannelState, IStreamObject, DocumentContext, ITreeNavigator
{
    bool IsEmpty();

    IElementNode GetNext();

    IElementNode GetPrevious();

    IElementNode[] GetChildArray();

    System.Collections.Generic.IList<IElementNode> GetChildList();
}
