/// <summary>
/// Holds three strings and exposes them as property entries. GetTablesA always returns two entries:
/// the first is built from the primary value when it is non-empty, or from the fallback value
/// otherwise, and the second from the secondary value. GetTablesB always returns an empty array.
/// </summary>
internal sealed class MetadataBlock2 : IGlyphTables
{
    string fallbackValue;
    string primaryValue;
    string secondaryValue;

    internal string GetPrimaryValue ()
    {
        return primaryValue;
    }

    internal void SetPrimaryValue (string b)
    {
        primaryValue = b;
    }

    internal string GetFallbackValue ()
    {
        return fallbackValue;
    }

    internal void SetFallbackValue (string b)
    {
        fallbackValue = b;
    }

    internal string GetSecondaryValue ()
    {
        return secondaryValue;
    }

    internal void SetSecondaryValue (string b)
    {
        secondaryValue = b;
    }

    public PropertyEntry2[] GetTablesA ()
    {
        System.Collections.Generic.List<PropertyEntry2> list = new System.Collections.Generic.List<PropertyEntry2>();

        // The primary entry needs a non-null, non-empty value; otherwise the fallback entry is
        // used, even if fallbackValue is null.
        if (primaryValue != null && primaryValue.Length > 0)
        {
            PropertyEntry2 fc = new PropertyEntry2(StringDecoder2.GetString(1580718051), primaryValue);
            // Only the primary entry gets a locale name, while the fallback entry is given an
            // explicit empty prefix.
            fc.SetLocaleName(StringDecoder2.GetString(1580718074));
            fc.SetPrefix(StringDecoder2.GetString(1580717644));
            list.Add(fc);
        }
        else
        {
            PropertyEntry2 fc = new PropertyEntry2(StringDecoder2.GetString(1580717636), fallbackValue);
            fc.SetPrefix(string.Empty);
            list.Add(fc);
        }

        // The secondary entry is added every time, even when secondaryValue is null, with an empty
        // final argument.
        list.Add(new PropertyEntry2(StringDecoder2.GetString(1580717662), StringDecoder2.GetString(1580717654), secondaryValue, ""));
        return list.ToArray();
    }

    public ConfigNode2[] GetTablesB()
    {
        return new ConfigNode2[0];
    }
}
