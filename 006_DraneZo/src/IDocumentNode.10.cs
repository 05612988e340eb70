/*
 * Combines a PDF dictionary, a document object and a DOM node into one tree node that enumerates
 * as string-keyed child objects. Its navigation getters reach the root, parent, children, siblings
 * and ancestors. Other getters expose attributes, namespaces, style maps and sheets. Normalize is
 * the only mutator declared here.
 */
using System.Collections.Generic;

internal interface IDocumentNode : PdfDictionary, IDocumentObject, IDomNode, IEnumerable<KeyValuePair<string, IDocumentObject>>, System.Collections.IEnumerable
{
    INumeric GetRoot();
    INumeric GetParent();
    INumeric GetFirstChild();
    INumeric GetLastChild();
    IOwnedList GetAttributes2();
    ITextRun GetChildren2();
    IToggleable GetStyleMap();
    INumeric GetNextSibling();
    IOwnedList GetProperties();
    IVectorData GetNamespaces();
    IDocumentObject GetOwnerDocument();
    IVectorData GetPrefixes();
    IDocumentObject GetAncestor();
    IDocumentObject GetLastNode();
    IDocumentObject GetNextNode();
    IDocumentObject GetDescendant();
    INumeric GetSibling();
    INumeric GetClosest();
    IToggleable GetComputed();
    IDocumentObject GetBody();
    IDocumentObject GetHead();
    INumeric GetBase();
    INumeric GetTarget();
    IToggleable GetRules();
    IToggleable GetSheets();
    void Normalize();
}
