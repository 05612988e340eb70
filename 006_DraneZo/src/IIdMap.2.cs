/*
 * Maps unsigned ids to labels, positions and entry counts, and converts int values to keys.
 */
using System.Collections.Generic;

internal interface IIdMap : IIdCollection
{
    string GetLabel(uint id);
    List<int> GetPositions(uint id);
    int GetEntryCount(uint id);
    /// <summary>
    /// ToKey returns one key, while GetKeys returns a list of keys for the same input.
    /// </summary>
    uint ToKey(List<int> values);
    uint ToKey(int value);
    List<uint> GetKeys(List<int> values);
    List<uint> GetKeys(int value);
    /// <summary>
    /// SetValue overloads accept many value types per id; SetValues only takes an int or a list.
    /// </summary>
    void SetValue(uint id, int value);
    void SetValue(uint id, uint value);
    void SetValue(uint id, char value);
    void SetValue(uint id, long value);
    void SetValue(uint id, List<int> values);
    void SetValue(uint id, int[] values);
    void SetValues(uint id, int value);
    void SetValues(uint id, List<int> values);
}
