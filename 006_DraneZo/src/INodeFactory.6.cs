/// <summary>
/// Creates node iterators and tree walkers rooted at a ChildNode, each in three overloads: root
/// only, root plus a whatToShow value, and root, whatToShow and a bkn filter. The names
/// createNodeIterator and createTreeWalker match the DOM Traversal methods, whose trailing
/// arguments are optional.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[obp]
[jcd((oad)3)]
internal interface INodeFactory
{
    [fxe("createNodeIterator")]
    INodeIterator CreateNodeIterator(ChildNode root);

    [fxe("createNodeIterator")]
    INodeIterator CreateNodeIterator(ChildNode root, long whatToShow);

    [fxe("createNodeIterator")]
    INodeIterator CreateNodeIterator(ChildNode root, long whatToShow, bkn filter);

    [fxe("createTreeWalker")]
    ITreeWalker CreateTreeWalker(ChildNode root);

    [fxe("createTreeWalker")]
    ITreeWalker CreateTreeWalker(ChildNode root, long whatToShow);

    [fxe("createTreeWalker")]
    ITreeWalker CreateTreeWalker(ChildNode root, long whatToShow, bkn filter);
}
