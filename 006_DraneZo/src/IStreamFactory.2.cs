/*
 * Builds an embedded font reference from nodes and an element with embed and subset flags, and
 * returns the font name through an out parameter.
 */
using System;

internal interface IStreamFactory
{
    EmbeddedFontRef CreateFontRef(INodeList2 nodes, IElementNode2 element, bool embed, bool subset, out System.String fontName);
}
