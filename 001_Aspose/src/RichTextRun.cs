/*
 * Splits a cell's text into font-tagged runs using a table of 4-byte entries, each holding a
 * 16-bit start position and a 16-bit font index. ParseRuns walks the entries and closes the
 * previous run whenever a new position appears. The two helpers build runs either with a given
 * Font or with one looked up in the workbook's font list.
 */
using System;
using System.Collections;
using Aspose.Cells;

internal sealed class RichTextRun
{
    public RichTextRun()
    {
        this.flags = RunKind.Normal;
    }

    internal static ArrayList ParseRuns(CellData2 cellData, Font defaultFont, Workbook workbook)
    {
        string text = cellData.bbhh;
        byte[] runData = cellData.ahxc();
        ArrayList arrayList = new ArrayList();
        // A value of -1 marks that no run has started yet.
        int lastPosition = -1;
        int lastFontIndex = -1;
        for (int i = 0; i < runData.Length; i += 4)
        {
            int position = (int)BitConverter.ToUInt16(runData, i);
            int fontIndex = (int)BitConverter.ToUInt16(runData, i + 2);
            // An entry that repeats the previous position is skipped, so the first font given for
            // a position wins.
            if (position != lastPosition)
            {
                // Text before the first entry's position gets defaultFont. If that position lies
                // past the end of the text, the whole text becomes a single run with the entry's
                // font instead.
                if (i == 0 && position != 0)
                {
                    if (position > text.Length)
                    {
                        RichTextRun.AddIndexedRun(arrayList, text, 0, text.Length, fontIndex, workbook);
                        return arrayList;
                    }
                    RichTextRun.AddRun(arrayList, text, 0, position, defaultFont, workbook);
                }
                if (lastPosition != -1)
                {
                    RichTextRun.AddIndexedRun(arrayList, text, lastPosition, position, lastFontIndex, workbook);
                }
                lastPosition = position;
                lastFontIndex = fontIndex;
            }
        }
        // Closes the last run at the end of the text. For "Hello World" with entries (0, 5) and
        // (5, 7), the runs are 0–5 with index 5 and 5–11 with index 7, which are looked up as
        // fonts 4 and 6.
        if (lastPosition != -1 && lastPosition < text.Length)
        {
            RichTextRun.AddIndexedRun(arrayList, text, lastPosition, text.Length, lastFontIndex, workbook);
        }
        return arrayList;
    }

    private static void AddRun(ArrayList runs, string text, int start, int end, Font runFont, Workbook workbook)
    {
        // When start equals end, an empty run is still added.
        if (end < start)
        {
            return;
        }
        RichTextRun run = new RichTextRun();
        run.text = text.Substring(start, end - start);
        run.font = runFont;
        runs.Add(run);
    }

    private static void AddIndexedRun(ArrayList runs, string text, int start, int end, int fontIndex, Workbook workbook)
    {
        if (start > end)
        {
            return;
        }
        // A start past the text is dropped, and an end past the text is clamped to the text
        // length.
        if (start >= text.Length)
        {
            return;
        }
        if (end > text.Length)
        {
            end = text.Length;
        }
        RichTextRun run = new RichTextRun();
        run.text = text.Substring(start, end - start);
        if (fontIndex < 0)
        {
            run.font = null;
        }
        else
        {
            // Indexes above 4 are shifted down by one before the lookup. An index beyond the list
            // falls back to the first font, and a negative index leaves font null.
            if (fontIndex > 4)
            {
                fontIndex--;
            }
            if (fontIndex >= workbook.Worksheets.cjfg().Count)
            {
                run.font = workbook.Worksheets.cjfg()[0];
            }
            else
            {
                run.font = workbook.Worksheets.cjfg()[fontIndex];
            }
        }
        runs.Add(run);
    }

    internal RichTextRun Clone()
    {
        return new RichTextRun
        {
            text = this.text,
            font = this.font,
            flags = this.flags,
            index = this.index
        };
    }

    internal string text;

    internal Font font;

    internal int index;

    internal RunKind flags;
}
