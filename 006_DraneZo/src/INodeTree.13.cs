/*
 * aahm node that lists its child nodes, its element infos (all of them or only those passing a hor
 * filter) and its resource holders.
 */
using System.Collections.Generic;

#nullable disable
internal interface INodeTree : aahm
{
  List<aahm> GetChildNodes();

  List<IElementInfo> GetElements();

  List<IElementInfo> GetElements(hor filter);

  List<IResourceHolder2> GetResourceHolders();
}
