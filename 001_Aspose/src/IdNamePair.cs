/// <summary>
/// Holds an integer id and a string name as mutable fields.
/// </summary>
internal sealed class IdNamePair {
    internal int Id;

    internal string Name;

    internal IdNamePair(int id, string name) {
        Id = id;
        Name = name;
    }
}
