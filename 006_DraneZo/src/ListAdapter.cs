/*
 * Converts between a list of elements and a container. The list side gets a fresh item from the
 * parameterless overload, appends each element with cwou in list order, and passes it with
 * emij<TItem>() to the two-argument overload. WriteItems goes the other way, into the held value.
 */
using System.Collections.Generic;

internal abstract class ListAdapter<TContainer, TItem, TElement> : ConverterBase2<TContainer, List<TElement>> where TContainer : ItemContainer<TItem> where TItem : ItemBase<TElement>
{
    protected override TContainer __na1ceddd2d4aaed4f7051c0b2(List<TElement> elements) {
        return __na1ceddd2d4aaed4f7051c0b2(CreateItem(elements), this.emij<TItem>());
    }
    private TItem CreateItem(List<TElement> elements) {
        TItem item = __na1ceddd2d4aaed4f7051c0b2();
        foreach (TElement element in elements)
        {
            item.cwou(element);
        }
        return item;
    }
    protected override void WriteItems(TContainer container) {
        // The guard is disposed when the block ends, even if cwoo or cwou throws; cwoo runs once
        // before any element is appended.
        using (CloseGuard guard = new CloseGuard((DocumentHandle)__n0cdc06e5e874f5df8c47a5b5().BaseVal))
        {
            __n0cdc06e5e874f5df8c47a5b5().BaseVal.cwoo();
            foreach (TElement element in container.BaseVal)
            {
                __n0cdc06e5e874f5df8c47a5b5().BaseVal.cwou(element);
            }
        }
    }
}
