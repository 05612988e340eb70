/*
 * DOM traversal factory bound to createNodeIterator and createTreeWalker, each with three
 * overloads that add first a whatToShow mask and then a filter.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[DomMethod]
[Exposure(ExposureLevel.All)]
internal interface IDocumentTraversal {
    [DomName("createNodeIterator")]
    INodeIterator2 CreateNodeIterator(OpcodeEntry root);
    /// <summary>
    /// A long holds every value of the DOM's unsigned 32-bit whatToShow mask without going
    /// negative.
    /// </summary>
    [DomName("createNodeIterator")]
    INodeIterator2 CreateNodeIterator(OpcodeEntry root, long whatToShow);
    [DomName("createNodeIterator")]
    INodeIterator2 CreateNodeIterator(OpcodeEntry root, long whatToShow, INodeFilter filter);
    [DomName("createTreeWalker")]
    ITreeWalker CreateTreeWalker(OpcodeEntry root);
    [DomName("createTreeWalker")]
    ITreeWalker CreateTreeWalker(OpcodeEntry root, long whatToShow);
    [DomName("createTreeWalker")]
    ITreeWalker CreateTreeWalker(OpcodeEntry root, long whatToShow, INodeFilter filter);
}
