/*
 * Node list that also exposes an IPathSource head and a wja tail.
 */
using System.Collections.Generic;

#nullable disable
internal interface ICollectionNode : INodeList, IDomNode, IEnumerable<IDomNode>, System.Collections.IEnumerable, IPropertyNode
{
  IPathSource GetHead();

  wja GetTail();
}
