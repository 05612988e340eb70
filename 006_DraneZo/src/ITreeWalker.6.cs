/*
 * COM-visible, disposable qjy tagged with the script name TreeWalker. Its members carry the DOM
 * TreeWalker names, and each move method returns a ux.
 */
using System.Runtime.InteropServices;

[ComVisible(true), utq, rrz("TreeWalker"), fjm(bhs.All)]
interface ITreeWalker : qjy, System.IDisposable
{
    /// <summary>
    /// Declared new, so it hides any inherited CurrentNode, and it is settable here, letting script
    /// reposition the walker directly.
    /// </summary>
    [rrz("currentNode")]
    new ux CurrentNode { get; set; }

    [rrz("parentNode")]
    ux ParentNode();

    [rrz("firstChild")]
    ux FirstChild();

    [rrz("lastChild")]
    ux LastChild();

    [rrz("previousSibling")]
    ux PreviousSibling();

    [rrz("nextSibling")]
    ux NextSibling();

    [rrz("previousNode")]
    ux PreviousNode();

    [rrz("nextNode")]
    ux NextNode();
}
