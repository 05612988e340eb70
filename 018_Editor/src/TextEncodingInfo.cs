/*
 * Describes a text encoding by name, display name, web name and Encoding instance. Equality covers
 * those four fields and the properties apart from four looked-up keys.
 */
using System.Text;

internal sealed class TextEncodingInfo : ElementBase2, IEquatableItem, IItemMarker
{
    internal string name;
    internal string displayName;
    internal string webName;
    internal Encoding encoding;

    public TextEncodingInfo()
    {
    }

    public TextEncodingInfo(Encoding encoding)
    {
        this.encoding = encoding;
    }

    public bool Equals(TextEncodingInfo other)
    {
        if (other == null)
        {
            return false;
        }
        if ((object)other == this)
        {
            return true;
        }
        // The string fields compare by value with nulls equal to each other. The encodings match
        // only when both fields hold the same instance, since != on Encoding compares references.
        if (!string.Equals(name, other.name) || !string.Equals(displayName, other.displayName) || !string.Equals(webName, other.webName) || encoding != other.encoding)
        {
            return false;
        }
        // Properties under the four excluded keys are ignored, so entries differing only there
        // still compare equal.
        return NamedItemCollection2.EqualsExcept(Properties, other.Properties, new string[] { StringTable.Lookup(2080118329), StringTable.Lookup(2080321546), StringTable.Lookup(2080135069), StringTable.Lookup(2080167912) });
    }
}
