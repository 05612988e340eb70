/*
 * Exposes a list of IBufferProvider items and a method to add one more item.
 */
using System.Collections.Generic;

internal interface IAnnotationCollection
{
    List<IBufferProvider> GetItems();

    void AddItem(IBufferProvider item);
}
