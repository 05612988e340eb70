/// <summary>
/// Mutable pair of a name and an optional integer, exposed as read-write properties; the number
/// stays null until it is set.
/// </summary>
internal sealed class ValuePair2
{
    string name;
    int? value;

    public string NameValue
    {
        get { return name; }
        set { name = value; }
    }

    public int? NumberValue
    {
        get { return value; }
        set { this.value = value; }
    }
}
