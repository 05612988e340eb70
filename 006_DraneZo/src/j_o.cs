/*
 * Reads a word-based table of strings keyed by platform and name id, decodes each into one slot of
 * a 4 by 19 grid, and prints the filled slots. MinimumCountFilter is a font cache whose limit test
 * fires once the dictionary holds a set number of entries.
 */
using System;
using System.Collections.Generic;
using System.Text;

internal sealed class NameTable2 : OperationBase2
{
    private int maj_ver;
    private int num_strings;
    private int str_off;
    /// <summary>
    /// Rows are platform ids 0 to 3 and columns name ids 0 to 18; records outside the grid are read
    /// but not kept.
    /// </summary>
    private string[,] strs = new string[4, 19];
    public NameTable2()
    {
    }
    public override string Describe()
    {
        return StringTable5.Lookup(-844749392);
    }
    public override void Perform()
    {
        // The header holds the version, the record count, and the string storage offset that each
        // record's own offset is added to.
        maj_ver = writer.ReadWord();
        num_strings = writer.ReadWord();
        str_off = writer.ReadWord();
        for (int ind = 0; ind < num_strings; ind++)
        {
            int platID = writer.ReadWord();
            int encodingID = writer.ReadWord();
            int languageID = writer.ReadWord();
            int nameID = writer.ReadWord();
            int string_len = writer.ReadWord();
            int string_off = writer.ReadWord();
            // The saved pointer is restored at the end of the loop, so the next record is read
            // right after this one.
            writer.BackupPointer();
            writer.SetCurrPointer(str_off + string_off);
            byte[] pubStringbuf = new byte[string_len];
            writer.Read(pubStringbuf);
            // Platform 0 is always stored. Platform 1 is stored only with encoding 0 and language
            // 0, and platform 3 only with encoding 1 and language 1033. Other combinations, such
            // as platform 1 with encoding 2, use Encoding.Default. A later record for the same
            // slot overwrites an earlier one.
            if (platID < strs.GetLength(0) && nameID < strs.GetLength(1))
            {
                if (platID == 0)
                {
                    strs[platID, nameID] = System.Text.Encoding.GetEncoding(StringTable5.Lookup(-845037842)).GetString(pubStringbuf);
                }
                else if (platID == 1 && encodingID == 0)
                {
                    if (languageID == 0)
                    {
                        strs[platID, nameID] = System.Text.Encoding.GetEncoding(StringTable5.Lookup(-845037827)).GetString(pubStringbuf);
                    }
                }
                else if (platID == 3 && encodingID == 1)
                {
                    if (languageID == 1033)
                    {
                        strs[platID, nameID] = System.Text.Encoding.GetEncoding(StringTable5.Lookup(-845037842)).GetString(pubStringbuf);
                    }
                }
                else
                {
                    strs[platID, nameID] = System.Text.Encoding.Default.GetString(pubStringbuf);
                }
            }
            writer.RestorePointer();
        }
    }
    public override String ToString()
    {
        StringBuilder res = new StringBuilder();
        res.Append(base.ToString() + StringTable5.Lookup(-844753847));
        res.Append(StringTable5.Lookup(-845037939) + maj_ver.ToString());
        // Output runs row by row, ordered by platform and then name id, and empty slots are
        // skipped.
        for (int i = 0; i < strs.GetLength(0); i++)
        {
            for (int j = 0; j < strs.GetLength(1); j++)
            {
                if (strs[i, j] != null)
                {
                    res.Append(StringTable5.Lookup(-845037924) + i.ToString() + StringTable5.Lookup(-845037907) + j.ToString() + StringTable5.Lookup(-845037900) + strs[i, j]);
                }
            }
        }
        return res.ToString();
    }
}

internal sealed class MinimumCountFilter : Dictionaries.FontCache<ITextRenderingState, List<char>>
{
    private int minimumCount = 5;

    public MinimumCountFilter()
    {
    }
    public void SetMinimumCount(int count)
    {
        minimumCount = count;
    }
    /// <summary>
    /// The limit is reached at minimumCount entries, 5 by default; a count of 0 or less makes it
    /// true even for an empty dictionary.
    /// </summary>
    protected override bool IsLimitReached(SynchronizedDictionary<ITextRenderingState, List<char>> current)
    {
        return (current.Count >= minimumCount);
    }
}
