/*
 * DOM TreeWalker exposed to script, with a settable current node and seven navigation methods
 * mapped to their DOM names.
 */
using System;
using System.Runtime.InteropServices;

[ComVisible(true)]
[Exposed]
[DomName("TreeWalker")]
[ApiVersion(ApiVersionKind.Version3)]
internal interface ITreeWalker : INodeWalker, IDisposable
{
    [DomName("currentNode")]
    ContentItem CurrentNode { get; set; }

    /// <summary>
    /// In the DOM TreeWalker, parentNode through nextNode are methods rather than attributes, so
    /// they are declared as methods here while currentNode stays a property.
    /// </summary>
    [DomName("parentNode")]
    ContentItem GetParentNode();

    [DomName("firstChild")]
    ContentItem GetFirstChild();

    [DomName("lastChild")]
    ContentItem GetLastChild();

    [DomName("previousSibling")]
    ContentItem GetPreviousSibling();

    [DomName("nextSibling")]
    ContentItem GetNextSibling();

    [DomName("previousNode")]
    ContentItem GetPreviousNode();

    [DomName("nextNode")]
    ContentItem GetNextNode();
}
