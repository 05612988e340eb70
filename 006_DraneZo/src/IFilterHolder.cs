/*
 * Holds one KeyValueEntry filter with a getter and a setter.
 */
#pragma warning disable 1591

internal interface IFilterHolder
{
    void SetFilter(KeyValueEntry filter);

    KeyValueEntry GetFilter();
}
