/*
 * Mirrors the DOM traversal calls createNodeIterator and createTreeWalker for scripts and COM.
 * Each has three overloads: a root alone, a root plus a whatToShow mask, or a root, a mask and an
 * INodeFilter2. The DomName attributes map all three overloads of a method to the same script
 * name.
 */
using System.Runtime;
using System.Runtime.CompilerServices;
using System.Linq.Expressions;
using System.Xml.Serialization;
using System.Web;
using System.Net.Cache;
using DraneZo.CompatibilityProperties.Ivy;
#pragma warning disable CS1699, CS1998, CS0693

[ComType(ExposureLevel.Full)]
[Scriptable]
[System.Runtime.InteropServices.ComVisible(true)]
internal interface IDocumentTraversal
{
    [DomName("createNodeIterator")]
    INodeIterator CreateNodeIterator(ChildNode root);

    /// <summary>
    /// whatToShow is a C# long, so it can hold every value of the DOM's unsigned 32-bit mask
    /// without turning negative.
    /// </summary>
    [DomName("createNodeIterator")]
    INodeIterator CreateNodeIterator(ChildNode root, long whatToShow);

    [DomName("createNodeIterator")]
    INodeIterator CreateNodeIterator(ChildNode root, long whatToShow, INodeFilter2 filter);

    [DomName("createTreeWalker")]
    ITreeWalker CreateTreeWalker(ChildNode root);

    [DomName("createTreeWalker")]
    ITreeWalker CreateTreeWalker(ChildNode root, long whatToShow);

    [DomName("createTreeWalker")]
    ITreeWalker CreateTreeWalker(ChildNode root, long whatToShow, INodeFilter2 filter);
}
