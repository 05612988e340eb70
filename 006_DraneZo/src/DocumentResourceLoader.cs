/*
 * Answers operator requests for one font and adds a table-name check for the two font-check kinds.
 * Every other kind goes to the default wrapper from WrapperFactory4. For the check kinds it
 * gathers the names of the font's table entries and named records, trims them, and tests each one
 * against a known list and an ignored list. The first name that neither list accepts yields a
 * single entry carrying the font's author and that name. If every name is accepted, the default
 * wrapper answers as it does for any other kind.
 */
using System.Collections.Generic;

internal sealed class DocumentResourceLoader : IOperatorSource
{
    /// <summary>
    /// Font whose tables are inspected; it is set by the constructor and shared by every check.
    /// </summary>
    private readonly OpenTypeFont font;

    /// <summary>
    /// Names accepted by IsKnownTable. They are compared ignoring case under the current culture,
    /// so a name that differs only in letter case still counts as known.
    /// </summary>
    private static readonly string[] KnownTableNames = new string[]
    {
        StringDecoder2.GetString(1580594602), StringDecoder2.GetString(1580594623), StringDecoder2.GetString(1580594608),
        StringDecoder2.GetString(1580594245), StringDecoder2.GetString(1580594270), StringDecoder2.GetString(1580696750),
        StringDecoder2.GetString(1580594259), StringDecoder2.GetString(1580594276), StringDecoder2.GetString(1580469377),
        StringDecoder2.GetString(1580594290), StringDecoder2.GetString(1580594183), StringDecoder2.GetString(1580594200),
        StringDecoder2.GetString(1580594221), StringDecoder2.GetString(1580469779), StringDecoder2.GetString(1580594235),
        StringDecoder2.GetString(1580594380), StringDecoder2.GetString(1580594369), StringDecoder2.GetString(1580594394),
        StringDecoder2.GetString(1580594415), StringDecoder2.GetString(1580594400), StringDecoder2.GetString(1580594421),
        StringDecoder2.GetString(1580594318), StringDecoder2.GetString(1580594307), StringDecoder2.GetString(1580594324),
        StringDecoder2.GetString(1580594345), StringDecoder2.GetString(1580594338), StringDecoder2.GetString(1580674452),
        StringDecoder2.GetString(1580594359), StringDecoder2.GetString(1580595016), StringDecoder2.GetString(1580595037),
        StringDecoder2.GetString(1580595030), StringDecoder2.GetString(1580595051), StringDecoder2.GetString(1580469797),
        StringDecoder2.GetString(1580469822), StringDecoder2.GetString(1580469811), StringDecoder2.GetString(1580595192),
        StringDecoder2.GetString(1580595175), StringDecoder2.GetString(1580595085), StringDecoder2.GetString(1580595068),
        StringDecoder2.GetString(1580469956), StringDecoder2.GetString(1580469977), StringDecoder2.GetString(1580595057),
        StringDecoder2.GetString(1580469970), StringDecoder2.GetString(1580469991), StringDecoder2.GetString(1580470008),
        StringDecoder2.GetString(1580469901), StringDecoder2.GetString(1580469894), StringDecoder2.GetString(1580469915),
        StringDecoder2.GetString(1580594954), StringDecoder2.GetString(1580469932), StringDecoder2.GetString(1580670483),
        StringDecoder2.GetString(1580469921), StringDecoder2.GetString(1580594975), StringDecoder2.GetString(1580594960),
        StringDecoder2.GetString(1580469946), StringDecoder2.GetString(1580468559), StringDecoder2.GetString(1580468544),
        StringDecoder2.GetString(1580468565)
    };

    /// <summary>
    /// Further names accepted without a report. List.Contains compares exactly and case-sensitively
    /// here, unlike the known list.
    /// </summary>
    private static readonly List<string> IgnoredTableNames = new List<string>
    {
        StringDecoder2.GetString(1580468590),
        StringDecoder2.GetString(1580468579),
        StringDecoder2.GetString(1580468596),
        StringDecoder2.GetString(1580468489),
        StringDecoder2.GetString(1580468482)
    };

    public DocumentResourceLoader(OpenTypeFont font)
    {
        this.font = font;
    }

    public ConfigEntry4[] GetOperators(ResourceKind2 kind)
    {
        if (kind == ResourceKind2.FontCheck || kind == ResourceKind2.EmbeddedFontCheck)
        {
            return CheckFontTables(kind);
        }
        return WrapperFactory4.WrapDefault(font).GetOperators(kind);
    }

    private ConfigEntry4[] CheckFontTables(ResourceKind2 kind)
    {
        List<string> names = new List<string>();
        // Table entry keys and named record labels go into one list, so a name is checked
        // whichever source it comes from; a duplicate name is simply checked twice.
        foreach (string key in font.GetTables().Entries.Keys)
        {
            names.Add(key);
        }
        foreach (NamedSymbolRecord record in font.GetTables().GetNamedRecords())
        {
            names.Add(record.GetLabel());
        }
        // Trimming comes before both comparisons, so a name padded with spaces still matches its
        // entry in either list.
        for (int i = 0; i < names.Count; i++)
        {
            names[i] = names[i].Trim();
        }
        foreach (string name in names)
        {
            // A name passes if either list accepts it. The scan stops at the first name that
            // neither list accepts, so each call reports at most one entry.
            if (!IsKnownTable(name) && !IgnoredTableNames.Contains(name))
            {
                // The third argument is true when the embedding check finds any of its tested flag
                // bits set.
                return new ConfigEntry4[]
                {
                    new ConfigEntry4(
                        string.Format(StringDecoder2.GetString(1580468503), font.Author(), name),
                        StringDecoder2.GetString(1580468714),
                        !IsEmbeddingUnrestricted(font))
                };
            }
        }
        return WrapperFactory4.WrapDefault(font).GetOperators(kind);
    }

    private static bool IsKnownTable(string name)
    {
        foreach (string known in KnownTableNames)
        {
            if (string.Compare(known, name, true) == 0)
            {
                return true;
            }
        }
        return false;
    }

    private static bool IsEmbeddingUnrestricted(OpenTypeFont font)
    {
        // There is no restriction when the encryption context is missing or its flag value is
        // zero.
        EncryptionContext context = font.GetTables().GetEncryptionContext();
        if (context == null)
        {
            return true;
        }
        uint flags = context.GetBlockSize2();
        if (flags == 0u)
        {
            return true;
        }
        // The non-short-circuit | evaluates all four bit tests. Any of bits 1, 2, 8 or 9 set, as
        // ValueHelpers2 numbers them, makes the result false; for example, a value with only bit 2
        // set returns false.
        bool restricted = ValueHelpers2.IsBitSet(flags, 1) | ValueHelpers2.IsBitSet(flags, 2) | ValueHelpers2.IsBitSet(flags, 8) | ValueHelpers2.IsBitSet(flags, 9);
        return !restricted;
    }
}
