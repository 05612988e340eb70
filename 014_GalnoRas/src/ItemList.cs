/*
 * A named list of ConversionState4 items that adds no behavior of its own.
 */
using System.Collections.Generic;

internal sealed class ItemList : List<ConversionState4>
{
    public ItemList()
    {
    }
}
