/*
 * Accepts an int-keyed point map whose values are either IPointSource or IIndexed.
 */
using System.Collections.Generic;

internal interface IStyleMapHost
{
  void SetPointMap(Dictionary<int, IPointSource> map);

  void SetPointMap(Dictionary<int, IIndexed> map);
}
