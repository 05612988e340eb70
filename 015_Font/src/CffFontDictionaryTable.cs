/*
 * Reads a table of font dictionaries. ReadFrom compares a 16-bit count stored at the table start
 * with the count given to the constructor, then reads that many rows of entryCount 16-bit values
 * and builds one CffFontDict per row. A count mismatch sets hasMismatch; in tolerant strictness
 * parsing stops with no dictionaries, and otherwise a FontParseException is thrown. GetDictionary
 * has nothing to return until ReadFrom has succeeded.
 */
using System.Collections.Generic;
using Aspose.Font;

internal sealed class CffFontDictionaryTable : GlyphTableBase
{
    private int count;
    private int entryCount;
    private bool hasMismatch;
    private List<CffFontDict> dictionaries = new List<CffFontDict>();

    internal CffFontDictionaryTable(long offset, int count, int entryCount) : base(offset)
    {
        this.count = count;
        this.entryCount = entryCount;
    }

    /// <summary>
    /// Returns the constructor's count, not the number of dictionaries read, which is zero after a
    /// tolerated mismatch.
    /// </summary>
    public int GetCount()
    {
        return this.count;
    }

    public CffFontDict GetDictionary(int index)
    {
        return this.dictionaries[index];
    }

    public bool HasMismatch()
    {
        return this.hasMismatch;
    }

    internal override void ReadFrom(BinaryFontReader reader)
    {
        reader.SeekTo(this.version);
        int num = reader.ReadUInt16();
        if (num != this.count)
        {
            this.hasMismatch = true;
            if (FontEnvironment.Current.Strictness == FontEnvironment.ParsingStrictness.Tolerant)
            {
                return;
            }
            throw ExceptionFactory.CreateException(typeof(FontParseException), MessageFormatter.erw(ErrorCatalog.ium, num, this.count));
        }
        else
        {
            List<List<ushort>> list = new List<List<ushort>>();
            for (int i = 0; i < num; i++)
            {
                List<ushort> list2 = new List<ushort>();
                for (int j = 0; j < this.entryCount; j++)
                {
                    ushort num2 = reader.ReadUInt16();
                    list2.Add(num2);
                }
                list.Add(list2);
            }
            // Every row is read before any dictionary is built, so each CffFontDict receives the
            // reader already positioned past the whole table.
            for (int k = 0; k < num; k++)
            {
                this.dictionaries.Add(new CffFontDict(this.version, this.entryCount, list[k], reader));
            }
        }
    }
}
