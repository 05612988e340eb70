/*
 * Counter contract for reference types that also exposes a replaceable ItemBuffer collection.
 */
#pragma warning disable 419, 1591

namespace DraneZo;

internal interface ICollectionHolder2<T> : ICounter4<T> where T : class
{
    ItemBuffer<T> GetCollection();

    void SetCollection(ItemBuffer<T> collection);
}
