/// <summary>
/// Pairs a name with a label and a Hashtable of properties that starts empty.
/// </summary>
internal sealed class NamedProperties
{
    internal NamedProperties(string name) {
        this.name = name;
        properties = new System.Collections.Hashtable();
    }

    internal string name;

    internal string label;

    internal System.Collections.Hashtable properties;
}
