/*
 * PDF node exposing a name, a mutable child list, a parent, a replaceable style, and start and end
 * integers.
 */
using System.Collections.Generic;

#nullable disable
internal interface INodeContainer : IFontFamily, IListNode, IPdfObject, IKeyedSource
{
  string GetName();

  List<IPdfObject> GetChildren();

  IPdfObject GetParent();

  nnv GetStyle();

  void SetStyle(nnv p0);

  int GetStart();

  int GetEnd();
}
