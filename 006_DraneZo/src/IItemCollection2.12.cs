/*
 * Enumerable document context with lookup by field name, a CollectionItem list and saving to a
 * named file.
 */
using System.Collections.Generic;
internal interface IItemCollection2 : IPdfDocumentContext, INodeWrapper, IChildCollection, System.Collections.Generic.IEnumerable<IPdfDocumentContext>, System.Collections.IEnumerable
{
  [System.Runtime.CompilerServices.IndexerName("Field")]
  IPdfDocumentContext this[string fieldName] { get; }

  CollectionItem[] GetItems();

  void Save(string fileName);
}
