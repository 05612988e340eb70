/*
 * Accepts an int-keyed table, and the overload is chosen by the dictionary's value type.
 */
using System.Collections.Generic;

internal interface ITableSink
{
    void SetTable(Dictionary<int, IConverterPair> table);
    void SetTable(Dictionary<int, IIntArrayProvider> table);
}
