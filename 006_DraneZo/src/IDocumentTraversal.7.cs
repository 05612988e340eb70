/*
 * COM-visible contract with the DOM Traversal factories createNodeIterator and createTreeWalker,
 * each rooted at a DomNodeBase.
 */
using System.Runtime.InteropServices;

[yov]
[ComVisible(true)]
[Provider(ProviderKind.All)]
internal interface IDocumentTraversal
{
    [SerialName("createNodeIterator")]
    INodeIterator CreateNodeIterator(DomNodeBase root);
    /// <summary>
    /// Longer overloads add the optional DOM arguments in order: whatToShow, which the DOM standard
    /// defines as a node-type bitmask, and then an INodeFilter.
    /// </summary>
    [SerialName("createNodeIterator")]
    INodeIterator CreateNodeIterator(DomNodeBase root, long whatToShow);
    [SerialName("createNodeIterator")]
    INodeIterator CreateNodeIterator(DomNodeBase root, long whatToShow, INodeFilter filter);
    [SerialName("createTreeWalker")]
    ITreeWalker CreateTreeWalker(DomNodeBase root);
    [SerialName("createTreeWalker")]
    ITreeWalker CreateTreeWalker(DomNodeBase root, long whatToShow);
    [SerialName("createTreeWalker")]
    ITreeWalker CreateTreeWalker(DomNodeBase root, long whatToShow, INodeFilter filter);
}
