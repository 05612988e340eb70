/// <summary>
/// Holds an integer id, a name and an arbitrary payload; IsValidName reports whether
/// UtilityHelpers.HasLength accepts the name.
/// </summary>
internal sealed class TaggedValue3
{
    public int Id;

    public string Name;

    public object Payload;

    public TaggedValue3(int id, string name, object payload)
    {
        Id = id;
        Name = name;
        Payload = payload;
    }

    public bool IsValidName()
    {
        return 
            UtilityHelpers.HasLength(Name);
    }
}
