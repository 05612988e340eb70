/*
 * Holds a name, a display name and a description, nothing else.
 */
#nullable disable

internal sealed class StyleNames
{
    internal string name;
    internal string displayName;
    internal string description;

    public StyleNames()
    {
    }
}
