/*
 * Exposes a title, label, key, item list, metrics, a value array, an enabled flag and seven
 * int-to-int resolvers.
 */
using System.Collections.Generic;
interface IDataSource2
{
    string GetTitle();
    string GetLabel();
    List<string> GetItems();
    string GetKey();
    MetricSet
        GetMetrics();
    int ResolveIndex(int p0);
    int ResolveWidth(int p0);
    int ResolveHeight(int p0);
    int ResolveDepth(int p0);
    int ResolveOffset(int p0);
    int ResolveCount(int p0);
    int ResolveLimit(int p0);
    int CombineValues(int p0, int p1);
    int[] GetValues();
    bool IsEnabled();
    /// <summary>
    /// Two-level lookup where an outer int key selects an inner int-to-int dictionary.
    /// </summary>
    Dictionary<int, Dictionary<int, int>>
        GetMappings();
}
