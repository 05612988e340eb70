/*
 * Node that is also a named-object collection, enumerable as string-keyed document objects, with
 * inner and outer stream containers.
 */
using System.Collections.Generic;

internal interface IBranchNode : INamedObjectCollection, IDocumentObject, INodeBase, IEnumerable<KeyValuePair<string, IDocumentObject>>, System.Collections.IEnumerable {
  IStreamContainer GetInner  ( ) ; 
  IContentStream2 GetValues2 ( ) ; 
  IStreamContainer GetOuter ( ) ; 
  void SetOuter ( IStreamContainer container ) ; 
}
