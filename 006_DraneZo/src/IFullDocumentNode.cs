/*
 * Joins enn, IPageElement, IMutableNode, IPdfNode and IDocumentNode and adds a root node list, a
 * mutable dictionary and a style map.
 */
using System.Runtime.CompilerServices;

internal interface IFullDocumentNode : enn, IPageElement, IMutableNode, IPdfNode, IDocumentNode
{
    INodeList GetRoot3();

    IMutableDictionary GetDictionary();

    IStyleMap GetTrailer();
}
