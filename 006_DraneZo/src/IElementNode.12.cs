/*
 * Combines page, node and data-source roles with accessors for name, children, parent, style, and
 * integer width and height.
 */
using System.Collections.Generic;

#nullable disable
#pragma warning disable CS1591
internal interface IElementNode : IPdfPage, IElementNode2, IDocumentNode, IDataSource
{
  string GetName2();

  List<IDocumentNode> GetChildren3();

  IDocumentNode GetParent7();

  ElementStyle GetStyle();

  void SetStyle(ElementStyle style);

  int GetWidth2();

  int GetHeight();
}
