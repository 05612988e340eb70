/*
 * Maps uint ids to names, integer index lists and counts, and turns integer values or lists into
 * ids. It stores or appends values per id. SetValue has overloads for int, uint, char, long, a
 * list and an array; AddValue takes an int or a list.
 */
using System.Collections.Generic;

internal interface IIdMapper : IHandleTable
{
    string GetName(uint id);
    List<int> GetIndices(uint id);
    int GetCount(uint id);
    uint ToId(List<int> values);
    uint ToIdFromInt(int value);
    List<uint> ToIds(List<int> values);
    List<uint> ToIds(int value);
    void SetValue(uint id, int value);
    void SetValue(uint id, uint value);
    void SetValue(uint id, char value);
    void SetValue(uint id, long value);
    void SetValue(uint id, List<int> values);
    void SetValue(uint id, int[] values);
    void AddValue(uint id, int value);
    void AddValue(uint id, List<int> values);
}
