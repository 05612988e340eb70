/*
 * Store keyed by uint. It reads back name text, index lists and counts, and converts index lists
 * or single indices to keys. SetValue overloads accept int, uint, char, long, list and array
 * values.
 */
using System.Collections.Generic;

internal interface IIndexMap : IObjectIdTable
{
    string GetNameText(uint key);
    List<int> GetIndices(uint key);
    int GetCount(uint key);
    uint ToKey(List<int> indices);
    uint ToKeyValue(int index);
    List<uint> MapKeys(List<int> indices);
    List<uint> MapKeys(int index);
    void SetValue(uint key, int value);
    void SetValue(uint key, uint value);
    void SetValue(uint key, char value);
    void SetValue(uint key, long value);
    void SetValue(uint key, List<int> value);
    void SetValue(uint key, int[] value);
    void SetItems(uint key, int item);
    void SetItems(uint key, List<int> items);
}
