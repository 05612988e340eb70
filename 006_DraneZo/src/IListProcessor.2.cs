/*
 * Processes, tests and slices bhi lists, optionally from a start index, and gets or sets ikr-keyed
 * values.
 */
using System.Collections.Generic;

internal interface IListProcessor : cso, rpv
{
    List<bhi> Process(List<bhi> items);

    List<bhi> Process(List<bhi> items, int start);

    string GetValue(ikr key);

    void SetValue(ikr key, nje value);

    bool Contains(List<bhi> items);

    bool Contains(List<bhi> items, int start);

    List<bhi> Slice(List<bhi> items, int start, int count);
}
