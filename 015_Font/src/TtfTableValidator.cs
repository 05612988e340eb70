/*
 * Checks a TrueType or OpenType font's table names against a fixed allowed list and a tolerated
 * list, and sends every other format straight to a generic adapter. Names come from the table
 * dictionary keys and from the text of string tables, and each is trimmed. The first name found in
 * neither list gives a single FaceRun that carries the font name and the offending name. If all
 * names pass, the generic adapter's result is returned. The FaceRun's third argument is true when
 * the OS/2 data restricts embedding.
 */
using System.Collections.Generic;
using Aspose.Font.Ttf;
using Aspose.Font.TtfTables;

internal sealed class TtfTableValidator : FontSourceBase
{
    private readonly TtfFont font;
    /// <summary>
    /// basicTableNames holds the same first eight ids as allowedTableNames, in the same order.
    /// </summary>
    private static readonly string[] allowedTableNames;
    private static readonly string[] basicTableNames;
    /// <summary>
    /// Tolerated names are checked with List.Contains, which is case-sensitive, unlike the allowed
    /// list.
    /// </summary>
    private static readonly List<string> toleratedTableNames;

    public TtfTableValidator(TtfFont ttFont)
    {
        this.font = ttFont;
    }

    /// <summary>
    /// Runs once, before the type is first used, and decodes every id at that time.
    /// </summary>
    static TtfTableValidator()
    {
        allowedTableNames = new string[] { StringDecoder.GetString(1905221458), StringDecoder.GetString(1905221465), StringDecoder.GetString(1905221476), StringDecoder.GetString(1905221491), StringDecoder.GetString(1905221502),
                StringDecoder.GetString(1905221509), StringDecoder.GetString(1905221520), StringDecoder.GetString(1905221535), StringDecoder.GetString(1905195457), StringDecoder.GetString(1905221553), StringDecoder.GetString(1905221564),
                StringDecoder.GetString(1905221579), StringDecoder.GetString(1905221590), StringDecoder.GetString(1905195886), StringDecoder.GetString(1905221608), StringDecoder.GetString(1905221623), StringDecoder.GetString(1905205250),
                StringDecoder.GetString(1905205257), StringDecoder.GetString(1905205268), StringDecoder.GetString(1905205283), StringDecoder.GetString(1905205294), StringDecoder.GetString(1905205301), StringDecoder.GetString(1905205312),
                StringDecoder.GetString(1905205327), StringDecoder.GetString(1905205338), StringDecoder.GetString(1905205345), StringDecoder.GetString(1905205356), StringDecoder.GetString(1905205371), StringDecoder.GetString(1905205382),
                StringDecoder.GetString(1905205389), StringDecoder.GetString(1905205400), StringDecoder.GetString(1905205415), StringDecoder.GetString(1905195892), StringDecoder.GetString(1905195907), StringDecoder.GetString(1905195918),
                StringDecoder.GetString(1905205558), StringDecoder.GetString(1905205547), StringDecoder.GetString(1905205565), StringDecoder.GetString(1905205426), StringDecoder.GetString(1905195925), StringDecoder.GetString(1905195936),
                StringDecoder.GetString(1905205433), StringDecoder.GetString(1905195951), StringDecoder.GetString(1905195962), StringDecoder.GetString(1905195969), StringDecoder.GetString(1905195980), StringDecoder.GetString(1905195995),
                StringDecoder.GetString(1905196006), StringDecoder.GetString(1905205444), StringDecoder.GetString(1905196013), StringDecoder.GetString(1905196024), StringDecoder.GetString(1905196039), StringDecoder.GetString(1905205459),
                StringDecoder.GetString(1905205470), StringDecoder.GetString(1905196050), StringDecoder.GetString(1905196057), StringDecoder.GetString(1905196068), StringDecoder.GetString(1905196083) };
        basicTableNames = new string[] { StringDecoder.GetString(1905221458), StringDecoder.GetString(1905221465), StringDecoder.GetString(1905221476), StringDecoder.GetString(1905221491), StringDecoder.GetString(1905221502),
                StringDecoder.GetString(1905221509), StringDecoder.GetString(1905221520), StringDecoder.GetString(1905221535) };
        toleratedTableNames = new List<string>()
        {
            StringDecoder.GetString(1905196094),
            StringDecoder.GetString(1905196101),
            StringDecoder.GetString(1905196112),
            StringDecoder.GetString(1905196127),
            StringDecoder.GetString(1905196138)
        };
    }

    public FaceRun[] Validate(FontFormat format)
    {
        // Only TrueType and OpenType go through the table-name check.
        return format == FontFormat.TrueType || format == FontFormat.OpenType ? ValidateTableNames(format) : FontAdapterFactory.CreateGenericAdapter(this.font).Validate(format);
    }

    private FaceRun[] ValidateTableNames(FontFormat format)
    {
        List<string> tableNames = new List<string>();
        foreach (string id in this.font.TtfTables.TableDictionary.Keys)
        {
            tableNames.Add(id);
        }
        foreach (StringTtfTable table in this.font.TtfTables.GetStringTables())
        {
            tableNames.Add(table.GetText());
        }

        // Trimming removes surrounding whitespace, so padding does not affect the comparisons
        // below.
        for (int i = 0; i < tableNames.Count; i++)
        {
            tableNames[i] = tableNames[i].Trim();
        }

        foreach (string name in tableNames)
        {
            // The scan stops at the first offending name. Dictionary keys are checked before
            // string-table texts.
            if (!IsAllowedTableName(name) && !toleratedTableNames.Contains(name))
            {
                return new FaceRun[]
                {
                    new FaceRun(string.Format(StringDecoder.GetString(1905196145), this.font.FontName, name), StringDecoder.GetString(1905196226),
                            !IsEmbeddingUnrestricted(this.font))
                };
            }
        }

        // All names passed, so the result is whatever the generic validation reports.
        return FontAdapterFactory.CreateGenericAdapter(this.font).Validate(format);
    }

    /// <summary>
    /// Linear scan that ignores case and uses the current culture.
    /// </summary>
    private static bool IsAllowedTableName(string name)
    {
        foreach (string allowed in allowedTableNames)
        {
            if (string.Compare(allowed, name, true) == 0)
            {
                return true;
            }
        }
        return false;
    }

    private static bool IsEmbeddingUnrestricted(TtfFont ttFont)
    {
        TtfOs2Table os2Table = ttFont.TtfTables.Os2Table;
        // A font without an OS/2 table counts as unrestricted.
        if (os2Table == null)
        {
            return true;
        }
        uint fsType = os2Table.FSType;
        // A zero fsType has no bits set, so embedding counts as unrestricted.
        if (fsType == 0)
        {
            return true;
        }
        // Embedding is unrestricted only when none of the four checks reports set; any single one
        // makes the FaceRun flag true.
        return !ComparisonHelpers.IsBitSet(fsType, (ushort)1)
                && !ComparisonHelpers.IsBitSet(fsType, (ushort)2)
                && !ComparisonHelpers.IsBitSet(fsType, (ushort)8)
                && !ComparisonHelpers.IsBitSet(fsType, (ushort)9);
    }
}
