/*
 * Holds four NumberHolder values that start at zero and reports only the non-zero ones as property
 * entries. Entries keep the order primary, secondary, tertiary, quaternary, and each pairs a
 * decoded name with the holder's text and a shared decoded trailing part. An instance left at its
 * defaults yields an empty array.
 */
using System.Collections.Generic;

internal sealed class ScaleValue2 : IGlyphTables
{
    /// <summary>
    /// The holders start as real objects so GetTablesA can call GetNumber without null checks;
    /// passing null to a setter would make that call throw.
    /// </summary>
    private NumberHolder primary = new NumberHolder(0U);
    private NumberHolder secondary = new NumberHolder(0U);
    private NumberHolder tertiary = new NumberHolder(0U);
    private NumberHolder quaternary = new NumberHolder(0U);

    internal NumberHolder GetPrimary() { return primary; }


    internal void SetPrimary(NumberHolder value)
    {
        primary = value;
    }


    internal NumberHolder GetSecondary() { return secondary; }


    internal void SetSecondary(NumberHolder value)
    {
        secondary = value;
    }


    internal NumberHolder GetTertiary() { return tertiary; }


    internal void SetTertiary(NumberHolder value)
    {
        tertiary = value;
    }


    internal NumberHolder GetQuaternary() { return quaternary; }


    internal void SetQuaternary(NumberHolder value)
    {
        quaternary = value;
    }


    public PropertyEntry2[] GetTablesA()
    {
        List<PropertyEntry2> list = new List<PropertyEntry2>();
        // Zero counts as unset: with primary at 5 and the rest at 0, the result is one entry
        // holding primary's text.
        if (this.primary.GetNumber() != 0U) { list.Add(new PropertyEntry2(string.Empty, StringDecoder2.GetString(1580711592), this.primary.GetText(), StringDecoder2.GetString(1580272275)));
        }

        if (this.secondary.GetNumber() != 0U) { list.Add(new PropertyEntry2(string.Empty, StringDecoder2.GetString(1580719090), this.secondary.GetText(), StringDecoder2.GetString(1580272275)));
        }

        if (this.tertiary.GetNumber() != 0U) { list.Add(new PropertyEntry2(string.Empty, StringDecoder2.GetString(1580665441), this.tertiary.GetText(), StringDecoder2.GetString(1580272275)));
        }

        if (this.quaternary.GetNumber() != 0U) { list.Add(new PropertyEntry2(string.Empty, StringDecoder2.GetString(1580717644), this.quaternary.GetText(), StringDecoder2.GetString(1580272275)));
        }

        return list.ToArray();
    }


    public ConfigNode2[] GetTablesB()
    {
        return new ConfigNode2[0];
    }
}
