/// <summary>
/// Stores label, description and location strings plus an OptionSet3 (created with false) behind
/// get/set pairs; strings that are never set stay null. GetTables returns four QualifiedName2
/// entries, each with an empty first argument and "Id" last: "id" takes options.euxv(), "type" the
/// location, "direction" the label and "starting_points" the description. GetGlyphs returns a new
/// empty array on every call.
/// </summary>
internal sealed class SettingsPage : IBlockProvider
{
    string label;
    string description;
    string location;
    OptionSet3 options = new OptionSet3(false);

    internal OptionSet3 GetOptions()
    {
        return options;
    }

    internal void SetOptions(OptionSet3 value)
    {
        options = value;
    }

    internal string GetLabel()
    {
        return label;
    }

    internal void SetLabel(string value)
    {
        label = value;
    }

    internal string GetDescription()
    {
        return description;
    }

    internal void SetDescription(string value)
    {
        description = value;
    }

    internal string GetLocation()
    {
        return location;
    }

    internal void SetLocation(string value)
    {
        location = value;
    }

    public QualifiedName2[] GetTables()
    {
        return new QualifiedName2[] {
            new QualifiedName2(string.Empty, "id", options.euxv(), "Id"),
            new QualifiedName2(string.Empty, "type", this.location, "Id"),
            new QualifiedName2(string.Empty, "direction", this.label, "Id"),
            new QualifiedName2(string.Empty, "starting_points", description, "Id") };
    }

    public ChildNode[] GetGlyphs()
    {
        return new ChildNode[0];
    }
}
