/// <summary>
/// Handle table that maps uint ids to names, single int indices and lists of indices, and maps
/// indices back to ids. The Assign overloads store an int, uint, char, long, list or array under an
/// id. Link ties an id to one index or to several.
/// </summary>
internal interface IIdMapper : IHandleTable
{
    string GetName(uint id);
    System.Collections.Generic.List<int> GetIndices(uint id);
    int GetIndex(uint id);
    uint GetId(System.Collections.Generic.List<int> indices);
    uint ToId(int index);
    System.Collections.Generic.List<uint> GetIds(System.Collections.Generic.List<int> indices);
    System.Collections.Generic.List<uint> GetIds(int index);
    void Assign(uint id, int value);
    void Assign(uint id, uint value);
    void Assign(uint id, char value);
    void Assign(uint id, long value);
    void Assign(uint id, System.Collections.Generic.List<int> values);
    void Assign(uint id, int[] values);
    void Link(uint id, int index);
    void Link(uint id, System.Collections.Generic.List<int> indices);
}
