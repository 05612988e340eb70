/*
 * Returns an array of FontPair items.
 */
#pragma warning disable 1591

internal interface IItemSource
{
    FontPair[] GetItems();
}
