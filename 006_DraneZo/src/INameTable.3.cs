internal interface INameTable
{
    /// <summary>
    /// Index overloads pick one of the GetCount(id) names stored for an id.
    /// </summary>
    int GetCount(uint id);
    string GetName(uint id, int index);
    string GetName(uint id);
    uint GetId(string name, int index);
    int IndexOf(string name);
    uint GetId(string name);
}
