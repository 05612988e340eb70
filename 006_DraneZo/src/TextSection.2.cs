/*
 * Builds a text body of named entries; each entry is a name, a separator and a block of
 * tab-indented, formatted arguments, and ToText wraps the body in fixed opening and closing
 * strings. GetOrCache hands out generated names keyed by the formatted argument text, so equal
 * argument lists share one name, and nextId counts the names issued. The accessor overrides let
 * fields and four methods be read, written and called by hash code, and unknown hashes fall
 * through to the base class. Initialize creates the body and the cache and writes six starting
 * entries, so it must run before anything else is written.
 */
using System.Text;

internal sealed class TextSection : MemberAccessor
{
    public TextBuilderWrapper body;

    public StringKeyedTable<string> cache;

    public int nextId;

    public int depth;

    public TextSection()
    {
        Initialize(this);
    }

    /// <summary>
    /// Resets the counter and replaces both the body and the cache, so anything written earlier is
    /// discarded; each of the six fixed entries written here carries exactly one argument.
    /// </summary>
    protected static void Initialize(TextSection section)
    {
        section.nextId = 0;
        section.cache = new StringKeyedTable<string>();
        section.body = new TextBuilderWrapper();
        section.WriteEntry(StringTable5.Lookup(-843960107), new ElementList3<string>(new string[] { StringTable5.Lookup(-843960089) }));
        section.WriteEntry(StringTable5.Lookup(-843960185), new ElementList3<string>(new string[] { StringTable5.Lookup(-843960171) }));
        section.WriteEntry(StringTable5.Lookup(-843960143), new ElementList3<string>(new string[] { StringTable5.Lookup(-843959987) }));
        section.WriteEntry(StringTable5.Lookup(-843959945), new ElementList3<string>(new string[] { StringTable5.Lookup(-843960062) }));
        section.WriteEntry(StringTable5.Lookup(-843960021), new ElementList3<string>(new string[] { StringTable5.Lookup(-843960008) }));
        section.WriteEntry(StringTable5.Lookup(-844717856), new ElementList3<string>(new string[] { StringTable5.Lookup(-843959837) }));
    }

    public string FormatArguments(ElementList3<string> arguments)
    {
        StringBuilder stringBuilder = new StringBuilder();
        int num = 0;
        // eviz serves as the element count; each argument adds a tab, the formatted argument and a
        // fixed terminator string, and an empty list yields an empty string.
        while (num < arguments.eviz)
        {
            string text = arguments[num];
            num++;
            stringBuilder.Append('\t');
            stringBuilder.Append(ObjectFormatter.ggpu(text));
            stringBuilder.Append(StringTable5.Lookup(-844737178));
        }
        return stringBuilder.ToString();
    }

    public void WriteEntry(string name, ElementList3<string> arguments)
    {
        body.Builder.Append(ObjectFormatter.ggpu(name));
        body.Builder.Append(StringTable5.Lookup(-844748126));
        TextBuilderWrapper obj = body;
        // The argument block is built once here and then passed through ggpu again as a whole
        // before it is appended.
        string text = FormatArguments(arguments);
        obj.Builder.Append(ObjectFormatter.ggpu(text));
        body.Builder.Append(StringTable5.Lookup(-843959930));
    }

    public string GetOrCache(string prefix, ElementList3<string> arguments)
    {
        // The lookup key is the whole formatted argument text, so lists holding the same strings
        // in the same order map to the same cached name.
        Tolerance<string> entry = ((StringKeyedTable<string>)StringKeyedTable<object>.CreateCopy<string>((IRegistry)(object)cache)).__n16e33fe4304808d5555e967d(FormatArguments(arguments));
        string found = ValueConverter2.cpzx(entry.ctdt());
        if (found == null)
        {
            // A new name is a fixed string, then prefix, then the counter value, and nextId is
            // incremented after use; for example, with nextId 3 the name ends in prefix followed
            // by 3, and nextId becomes 4.
            string name = ValueConverter2.cqab(ValueConverter2.cqab(StringTable5.Lookup(-844757322), prefix), ValueConverter2.cpzx((object)nextId++));
            ((StringKeyedTable<string>)StringKeyedTable<object>.CreateCopy<string>((IRegistry)(object)cache)).Add(FormatArguments(arguments), name);
            return name;
        }
        return found;
    }

    public string ToText()
    {
        return ValueConverter2.cqab(ValueConverter2.cqab(StringTable5.Lookup(-843959924), body.Builder.ToString()), StringTable5.Lookup(-843959909));
    }

    public override double SetNumberField(string field, int hash, double value, bool handleProperties)
    {
        switch (hash)
        {
            case 507308669:
                // The int cast truncates toward zero, so writing 2.9 stores 2, but the original
                // double is still returned.
                nextId = (int)value;
                return value;
            case 1154044724:
                depth = (int)value;
                return value;
        }
        return base.SetNumberField(field, hash, value, handleProperties);
    }

    public override object __nccbf0bf152ed9c36c4ffae95(string field, int hash, object value, bool handleProperties)
    {
        switch (hash)
        {
            case 507308669:
                nextId = ValueConverter2.cpzl(value);
                return value;
            case 1154044724:
                depth = ValueConverter2.cpzl(value);
                return value;
            case 1657374949:
                body = (TextBuilderWrapper)value;
                return value;
            case 1771130534:
                // The cache is set through CreateCopy over the incoming registry rather than by a
                // plain cast.
                cache = (StringKeyedTable<string>)StringKeyedTable<object>.CreateCopy<string>((IRegistry)value);
                return value;
            default:
                return base.__nccbf0bf152ed9c36c4ffae95(field, hash, value, handleProperties);
        }
    }

    public override object GetField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties)
    {
        switch (hash)
        {
            case 507308669:
                return nextId;
            // Hashes that name methods return a PropertyAccessor bound to this instance and the
            // same hash, which matches a case in InvokeMethod.
            case 508113855:
                return new PropertyAccessor(this, StringTable5.Lookup(-843959736), 508113855);
            case 528252003:
                return new PropertyAccessor(this, StringTable5.Lookup(-843725697), 528252003);
            case 674203586:
                return new PropertyAccessor(this, StringTable5.Lookup(-843959893), 674203586);
            case 1154044724:
                return depth;
            case 1395791183:
                return new PropertyAccessor(this, StringTable5.Lookup(-843959876), 1395791183);
            case 1657374949:
                return body;
            case 1771130534:
                return cache;
            default:
                return base.GetField(field, hash, throwErrors, isCheck, handleProperties);
        }
    }

    public override double GetNumberField(string field, int hash, bool throwErrors, bool handleProperties)
    {
        return hash switch
        {
            507308669 => nextId, 
            1154044724 => depth, 
            _ => base.GetNumberField(field, hash, throwErrors, handleProperties), 
        };
    }

    public override object InvokeMethod(string field, int hash, object[] arguments)
    {
        // Arguments are positional; list parameters are unwrapped from an attribute map, and
        // WriteEntry returns null because it has no result.
        switch (hash)
        {
            case 508113855:
                return FormatArguments((ElementList3<string>)ElementList3<object>.Unwrap<string>((IAttributeMap2)arguments[0]));
            case 528252003:
                return ToText();
            case 674203586:
                return GetOrCache(ValueConverter2.cpzx(arguments[0]), (ElementList3<string>)ElementList3<object>.Unwrap<string>((IAttributeMap2)arguments[1]));
            case 1395791183:
                WriteEntry(ValueConverter2.cpzx(arguments[0]), (ElementList3<string>)ElementList3<object>.Unwrap<string>((IAttributeMap2)arguments[1]));
                return null;
            default:
                return base.InvokeMethod(field, hash, arguments);
        }
    }

    public override void ListProperties(ElementList3<string> names)
    {
        // Four names are added ahead of the names the base class adds.
        names.Add(StringTable5.Lookup(-843718921));
        names.Add(StringTable5.Lookup(-843959697));
        names.Add(StringTable5.Lookup(-843959683));
        names.Add(StringTable5.Lookup(-843959793));
        base.ListProperties(names);
    }
}
