/*
 * Maps uint ids to names, single ints and int lists, and maps ints or lists back to ids. The
 * SetValue overloads accept int, uint, char, long, list and array forms, and AppendValue takes one
 * int or a list.
 */
using System.Collections.Generic;

internal interface IIdTable : IIdMap
{
    string GetName(uint id);

    List<int> GetIndexList(uint id);

    int GetIndex2(uint id);

    uint GetId(List<int> values);

    uint GetIdOf(int value);

    /// <summary>
    /// GetIds has two overloads, one taking a list of ints and one taking a single int, and both
    /// return lists of ids.
    /// </summary>
    List<uint> GetIds(List<int> values);

    List<uint> GetIds(int value);

    void SetValue(uint id, int value);

    void SetValue(uint id, uint value);

    void SetValue(uint id, char value);

    void SetValue(uint id, long value);

    void SetValue(uint id, List<int> values);

    void SetValue(uint id, int[] values);

    void AppendValue(uint id, int value);

    void AppendValue(uint id, List<int> values);
}
