/*
 * String-keyed dictionary node in an element tree. It returns its name, children, owning document
 * and attributes. Its parent and first child are returned as IElementContainer, so navigation can
 * go on up or down with the same type.
 */
using System.Collections;
using System.Collections.Generic;

internal interface IElementContainer : PdfDictionary, IDocumentObject, IDomNode, IEnumerable<KeyValuePair<string, IDocumentObject>>, IEnumerable
{
  ITextRun GetNodeName();

  IDocumentNode3 GetChildren();

  IElementContainer GetParent();

  IElementContainer GetFirstChild();

  IDocumentObject2 GetOwnerDocument();

  IBorderWidths GetAttributes5();
}
