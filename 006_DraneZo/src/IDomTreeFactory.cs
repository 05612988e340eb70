/*
 * Script-visible factory for DOM node iterators and tree walkers over a root Node4. Each kind has
 * overloads that add a whatToShow mask and then a node filter.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[BrowserApi]
[Scope(ElementKind.Dom)]
internal interface IDomTreeFactory
{
    /// <summary>
    /// All three overloads carry the same Tag, createNodeIterator, just as the tree walker
    /// overloads share createTreeWalker.
    /// </summary>
    [Tag("createNodeIterator")]
    INodeIterator2 CreateNodeIterator(Node4 root);

    [Tag("createNodeIterator")]
    INodeIterator2 CreateNodeIterator(Node4 root, long whatToShow);

    [Tag("createNodeIterator")]
    INodeIterator2 CreateNodeIterator(Node4 root, long whatToShow, INodeFilter filter);

    [Tag("createTreeWalker")]
    ITreeWalker CreateTreeWalker(Node4 root);

    [Tag("createTreeWalker")]
    ITreeWalker CreateTreeWalker(Node4 root, long whatToShow);

    [Tag("createTreeWalker")]
    ITreeWalker CreateTreeWalker(Node4 root, long whatToShow, INodeFilter filter);
}
