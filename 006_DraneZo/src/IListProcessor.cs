/*
 * Normalizes, slices and tests lists of block contexts, with overloads that start at a given
 * index, and reads or assigns an item's key.
 */
using System.Collections.Generic;
internal interface IListProcessor : IDocumentElement, fer {
    List<IBlockContext> Normalize(List<IBlockContext> items);
    List<IBlockContext> Normalize(List<IBlockContext> items, int start);
    string GetKey(qpm item);
    void SetKey(qpm item, tlh key);
    bool Contains(List<IBlockContext> items);
    bool Contains(List<IBlockContext> items, int start);
    List<IBlockContext> Slice(List<IBlockContext> items, int start, int count);
}
