/*
 * Node factory that holds a settable node and owner document, plus a list of content tokens.
 */
using System.Collections.Generic;

internal interface INodeBuilder : INodeFactory
{
    FontHost GetOwnerDocument();
    IDocumentNode2 GetNode();
    List<ContentToken> GetTokens();
    void SetNode(IDocumentNode2 node);
    void SetOwnerDocument(FontHost owner);
}
