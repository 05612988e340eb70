/*
 * Tree item contract combining four interfaces, with name, parent, children, data, depth and order
 * accessors.
 */
#nullable disable
using System.Collections.Generic;

namespace DraneZo;

internal interface IDocumentItem :
  kvb,
  IFillStyle,
  fcb,
  aabl
{
  string GetName();

  List<fcb> GetChildren();

  fcb GetParent();

  rfj GetData();

  void SetData(rfj arg0);

  int GetDepth();

  int GetOrder();
}
