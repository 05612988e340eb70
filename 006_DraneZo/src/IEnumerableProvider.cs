/*
 * Supplies ISettingsHolder items as an IEnumerable for callers to iterate.
 */
using System.Collections.Generic;

internal interface IEnumerableProvider
{
    IEnumerable<ISettingsHolder> GetItems();
}
