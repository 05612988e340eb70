/*
 * List of record readers with removal from either end, reversal, cloning and insertion; it is also
 * described and acts as a linked-node comparer.
 */
using System.Collections.Generic;

internal interface IItemList4 : IDescribed, ILinkedNodeComparer, IEnumerable<IRecordReader>, System.Collections.IEnumerable {
  IRecordReader First ( ) ; 
  IRecordReader Last ( ) ; 
  /// <summary>
  /// Node handles are LinkedListNode objects, so callers can follow Next and Previous from them.
  /// </summary>
  LinkedListNode<IRecordReader> FirstNode ( ) ; 
  IRecordReader Pop ( ) ; 
  LinkedListNode<IRecordReader> LastNode ( ) ; 
  IRecordReader Dequeue ( ) ; 
  void  Clear ( ) ; 
  IRecordReader RemoveFirst        ( ) ; 
  IItemList4  Clone        ( ) ; 
  void Reverse ( ) ; 
  /// <summary>
  /// AddAfter takes only the item, with no anchor node, and returns its node.
  /// </summary>
  LinkedListNode<IRecordReader> AddAfter         ( IRecordReader item                  ) ; 
}
