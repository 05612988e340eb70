/// <summary>
/// Exposes the DOM createNodeIterator and createTreeWalker methods under their script names. Each
/// comes as three overloads: a root alone, then a whatToShow mask, then a node filter as well.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[bdb]
[Config((ElementFlags)3)]
internal interface IDomTraversalFactory
{
    [DomName("createNodeIterator")]
    INodeIterator CreateNodeIterator(SourceItem root);
    /// <summary>
    /// A long can hold every value of the DOM's unsigned 32-bit whatToShow mask.
    /// </summary>
    [DomName("createNodeIterator")]
    INodeIterator CreateNodeIterator(SourceItem root, long whatToShow);
    [DomName("createNodeIterator")]
    INodeIterator CreateNodeIterator(SourceItem root, long whatToShow, INodeFilter filter);
    [DomName("createTreeWalker")]
    ITreeWalker CreateTreeWalker(SourceItem root);
    [DomName("createTreeWalker")]
    ITreeWalker CreateTreeWalker(SourceItem root, long whatToShow);
    [DomName("createTreeWalker")]
    ITreeWalker CreateTreeWalker(SourceItem root, long whatToShow, INodeFilter filter);
}
