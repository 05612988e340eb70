/*
 * Builds a list of graphics states from a ComponentHost3.
 */
using System.Collections.Generic;

internal interface IListProvider
{
  List<IGraphicsState> Build(ComponentHost3 host);
}
