/*
 * Mapping between uint ids and int indices or index lists, also an IHandleTable, with names by id
 * and typed SetValue and AddValue writers.
 */
using System.Collections.Generic;

internal interface IIdMapper : IHandleTable
{
    string GetNameById(uint id);

    List<int> GetIndexList(uint id);

    int GetIndex(uint id);

    uint GetIdFromList(List<int> indices);

    uint GetIdFromIndex(int index);

    List<uint> MapList(List<int> indices);

    List<uint> MapList(int index);

    /// <summary>
    /// Overloads are picked by the static type of the second argument: SetValue(id, 'A') calls the
    /// char form, SetValue(id, 5) the int form, 5u the uint form and 5L the long form.
    /// </summary>
    void SetValue(uint id, int value);

    void SetValue(uint id, uint value);

    void SetValue(uint id, char value);

    void SetValue(uint id, long value);

    void SetValue(uint id, List<int> value);

    void SetValue(uint id, int[] value);

    void AddValue(uint id, int value);

    void AddValue(uint id, List<int> value);
}
