/*
 * A container node that adds a label, a PdfObject item list, an owner, a settable NodeFilter and
 * min and max depth values.
 */
using System.Collections.Generic;

internal interface IContainerNode3 : IExpressionEvaluator, IContentNode, PdfObject, IDocumentNode3
{
    string GetLabelText();
    List<PdfObject> GetItems();
    
    PdfObject GetOwner3();
    
    NodeFilter GetFilter();
    
    void SetFilter(NodeFilter filter);
    
    int GetMaxDepth();
    int GetMinDepth();
}
