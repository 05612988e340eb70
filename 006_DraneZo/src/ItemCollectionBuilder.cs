/*
 * Builds items with one GlyphMapper per entry of ItemContainer's list, in list order, and throws
 * InvalidOperationException naming the container at the first entry that is not a GlyphSource.
 */
using System;

internal sealed class ItemCollectionBuilder : ElementsBase
{

    protected override void Build()
    {
        GlyphSource source;
        items = new ItemBase[ItemContainer.GetItems().Count];
        for (int i = 0; i < ItemContainer.GetItems().Count; i++)
        {
            source = (object)ItemContainer.GetItems()[i] as GlyphSource;
            if (source == null)
                throw new System.InvalidOperationException(string.Format(
                            StringTable5.Lookup(-844789689), ItemContainer.GetName()));
            items[i] = new GlyphMapper(source);

        }
    }
}
