/*
 * DOM TreeWalker script binding with a settable current node and seven navigation methods, each
 * returning a ChildNode. TSName attributes map each member to its script name. The interface is
 * disposable.
 */
using System;
using System.Runtime.InteropServices;

[ComVisible(true)]
[TSType]
[TSName("TreeWalker")]
[TSModuleOf(TSModule.Dom)]
internal interface ITreeWalker : ITreeWalker2, IDisposable
{
    [TSName("currentNode")]
    ChildNode CurrentNode { get; set; }

    [TSName("parentNode")]
    ChildNode ParentNode();

    [TSName("firstChild")]
    ChildNode FirstChild();

    [TSName("lastChild")]
    ChildNode LastChild();

    [TSName("previousSibling")]
    ChildNode PreviousSibling();

    [TSName("nextSibling")]
    ChildNode NextSibling();

    [TSName("previousNode")]
    ChildNode PreviousNode();

    [TSName("nextNode")]
    ChildNode NextNode();
}
