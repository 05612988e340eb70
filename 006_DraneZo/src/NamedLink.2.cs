/*
 * Holds a name, a target string and a byte buffer, and exposes them through a hash-keyed field
 * accessor. SetField and GetField compare the precomputed field hash against three constants and
 * pass any other hash to the base accessor. ListProperties adds three looked-up names before the
 * base names.
 */
using System.Linq;

internal sealed class NamedLink : MemberAccessor
{
    public string Target;

    public string Name;

    public ByteBuffer5 Data;

    public NamedLink(string name, string target, ByteBuffer5 data)
    {
        NamedLink.Assign(this, name, target, data);
    }

    protected static void Assign(NamedLink link, string name, string target, ByteBuffer5 data)
    {
        link.Name = name;
        link.Target = target;
        link.Data = data;
    }

    /// <summary>
    /// A non-null dataText wins: the buffer is built from that text and the data argument is
    /// ignored. The data argument is used only when dataText is null.
    /// </summary>
    public static NamedLink Create(string name, string target, string dataText, ByteBuffer5 data)
    {
        if (dataText != null)
        {
            return new NamedLink(name, target, ByteBuffer5.FromString(dataText, null));
        }
        return new NamedLink(name, target, data);
    }

    public override object SetField(string fieldName, int fieldHash, object value, bool ignoreCase)
    {
        // Only fieldHash decides the match, and fieldName and ignoreCase just pass through to the
        // base. The Data branch uses a direct cast, so a value of another type throws
        // InvalidCastException.
        int hash = fieldHash;
        if (hash == 698195697)
        {
            Data = (ByteBuffer5)value;
            return value;
        }
        if (hash == 1005917959)
        {
            Target = ValueConverter2.AsString(value);
            return value;
        }
        if (hash != 1553531864)
        {
            return base.SetField(fieldName, fieldHash, value, ignoreCase);
        }
        Name = ValueConverter2.AsString(value);
        return value;
    }

    public override object GetField(string fieldName, int fieldHash, bool ignoreCase, bool includeBase, bool throwOnMissing)
    {
        int hash = fieldHash;
        if (hash == 698195697)
        {
            return Data;
        }
        if (hash == 1005917959)
        {
            return Target;
        }
        if (hash != 1553531864)
        {
            return base.GetField(fieldName, fieldHash, ignoreCase, includeBase, throwOnMissing);
        }
        return Name;
    }

    public override void ListProperties(ElementList3<string> names)
    {
        names.Add(StringTable5.Lookup(-843722127));
        names.Add(StringTable5.Lookup(-843722225));
        names.Add(StringTable5.Lookup(-844453932));
        base.ListProperties(names);
    }
}
