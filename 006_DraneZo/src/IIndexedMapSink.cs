/*
 * Loads an int-keyed dictionary of either zth or IIntArrayProvider values.
 */
using System.Collections.Generic;
internal interface IIndexedMapSink
{
    void Load(Dictionary<int, zth> map);
    void Load(Dictionary<int, IIntArrayProvider> map);
}
