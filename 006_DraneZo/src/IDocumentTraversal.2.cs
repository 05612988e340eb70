using System.Runtime.InteropServices;

using System.Runtime.CompilerServices;

using DraneZo;

/// <summary>
/// Script bindings for createNodeIterator and createTreeWalker. The shorter overloads omit
/// whatToShow and filter. whatToShow is a long, so the full 32-bit mask 0xFFFFFFFF stays positive.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true), Scriptable, ElementType(ElementKind.Dom)]
internal interface IDocumentTraversal {
    [BindingName("createNodeIterator")] NodeIterator CreateNodeIterator(NodeRef n);

    [BindingName("createNodeIterator")] NodeIterator CreateNodeIterator(NodeRef n, long whatToShow);

    [BindingName("createNodeIterator")] NodeIterator CreateNodeIterator(NodeRef n, long whatToShow, INodeFilter filter);

    [BindingName("createTreeWalker")] ITreeWalker CreateTreeWalker(NodeRef root);

    [BindingName("createTreeWalker")] ITreeWalker CreateTreeWalker(NodeRef root, long whatToShow);

    [BindingName("createTreeWalker")] ITreeWalker CreateTreeWalker(NodeRef root, long whatToShow, INodeFilter filter);
}
