/*
 * Creates DOM-style node iterators and tree walkers, bound as createNodeIterator and
 * createTreeWalker. Each comes in three forms: a root alone, a root with a whatToShow mask, or a
 * root with a mask and an INodeFilter. Because the three forms share one binding name, script
 * calls with one, two or three arguments all reach the same bound name.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[ExposedAttribute]
[ComponentFlags(SpecLevel.Level3)]
internal interface INodeFactory
{
    [BindingAttribute("createNodeIterator")]
    INodeIterator CreateNodeIterator(IDocumentNode4 root);

    [BindingAttribute("createNodeIterator")]
    INodeIterator CreateNodeIteratorWithMask(IDocumentNode4 root, long whatToShow);

    [BindingAttribute("createNodeIterator")]
    INodeIterator CreateNodeIteratorWithFilter(IDocumentNode4 root, long whatToShow, INodeFilter filter);

    [BindingAttribute("createTreeWalker")]
    INodeWalker CreateTreeWalker(IDocumentNode4 root);

    [BindingAttribute("createTreeWalker")]
    INodeWalker CreateTreeWalkerWithMask(IDocumentNode4 root, long whatToShow);

    [BindingAttribute("createTreeWalker")]
    INodeWalker CreateTreeWalkerWithFilter(IDocumentNode4 root, long whatToShow, INodeFilter filter);
}
