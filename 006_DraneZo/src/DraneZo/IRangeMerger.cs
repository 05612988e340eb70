/*
 * Merges two edv values, or two linked-list nodes holding them, into an eyx.
 */
#nullable disable
using System.Collections.Generic;

namespace DraneZo;

internal interface IRangeMerger
{
  eyx Merge(edv arg0, edv arg1);

  eyx MergeNodes(LinkedListNode<edv> arg0, LinkedListNode<edv> arg1);
}
