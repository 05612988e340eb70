/*
 * Holds cell text with per-character font runs in one of two forms. One is a packed byte array of
 * 4-byte records, each a ushort start position and then a ushort font index read with
 * BitConverter. The other is a list of FontSetting objects. BuildRuns and LoadFormatData turn the
 * packed form into FontSetting lists against the workbook's fonts. Replace and InsertAt edit that
 * list and clear FormatData once the runs are expanded. Copying keeps the same run objects
 * (CopyFrom) or rebuilds each FontSetting for a target WorksheetCollection, and edits change this
 * instance or a copy depending on Position.
 */
using System;
using System.Collections;
using System.Text.RegularExpressions;
using Aspose.Cells;

internal class CellData2 : CellText
{

    /// <summary>
    /// Packed runs, read 4 bytes at a time. The readers take the next record's start as the current
    /// run's end, so records are expected in ascending start order, and a record at or past
    /// Text.Length ends every reader.
    /// </summary>
    internal byte[] FormatData;
    /// <summary>
    /// Expanded runs as FontSetting objects. When non-empty, BuildRuns prefers this list over
    /// FormatData, and SetFormatData clears it so a stale list is not read in place of new bytes.
    /// </summary>
    internal ArrayList FontSettings;

    internal CellData2()
    {
    }
    internal CellData2(string text, byte[] formatData)
    {
        this.Text = text;
        this.FormatData = formatData;
    }
    /// <summary>
    /// Position is the base-class value that Replace and InsertAt check: above zero makes them edit
    /// a copy instead of this instance.
    /// </summary>
    internal CellData2(string text, byte[] formatData, int position)
    {
        this.Text = text;
        this.FormatData = formatData;
        this.Position = position;
    }

    /// <summary>
    /// Builds the copy through CopyFrom, so the byte array is duplicated but the FontSettings list
    /// holds the same FontSetting objects as this one.
    /// </summary>
    internal override CellText Clone()
    { 
        CellData2 copy = new CellData2();
        copy.CopyFrom(this);
        return copy;
    }
    /// <summary>
    /// Fields are overwritten only when the source has them, so a null FormatData or FontSettings
    /// on the source leaves this instance's value in place. FontSettings gets a new list over the
    /// same elements, so changing a run through either object affects both.
    /// </summary>
    internal override void CopyFrom(CellText source)
    {
        base.CopyFrom(source);
        if (source is CellData2)
        {
            CellData2 other = (CellData2)source;
            if (other.FormatData != null)
            {
                this.FormatData = new byte[other.FormatData.Length];
                Array.Copy(other.FormatData, 0, this.FormatData, 0, this.FormatData.Length);
            }
            if (other.FontSettings != null)
            {
                this.FontSettings = new ArrayList(other.FontSettings);
            }
        }
    }
    /// <summary>
    /// Unlike CopyFrom, each run becomes a new FontSetting bound to sheets with the same StartIndex
    /// and Length, with the rest copied in by cdms. Later run edits on the copy therefore do not
    /// reach the source, which is why Replace and InsertAt use it when editing a copy.
    /// </summary>
    internal void CopyFromWithStyles(CellText source, WorksheetCollection sheets)
    {
        base.CopyFrom(source);
        if (source is CellData2)
        {
            CellData2 other = (CellData2)source;
            if (other.FormatData != null)
            {
                this.FormatData = new byte[other.FormatData.Length];
                Array.Copy(other.FormatData, 0, this.FormatData, 0, this.FormatData.Length);
            }
            if (other.FontSettings != null)
            {
                this.FontSettings = new ArrayList(other.FontSettings.Count);
                foreach (FontSetting setting in other.FontSettings)
                {
                    FontSetting copy = new FontSetting(setting.StartIndex, setting.Length, sheets);
                    copy.cdms(setting, null);
                    this.FontSettings.Add(copy);
                }
            }
        }
    }
    /// <summary>
    /// Replaces the run list with new FontSetting objects bound to sheets and copied from settings
    /// through cdms; a null array leaves the current runs unchanged.
    /// </summary>
    internal void SetFontSettings(FontSetting[] settings, WorksheetCollection sheets)
    {
        if (settings != null)
        {
            this.FontSettings = new ArrayList(settings.Length);
            foreach (FontSetting setting in settings)
            {
                FontSetting copy = new FontSetting(setting.StartIndex, setting.Length, sheets);
                copy.cdms(setting, null);
                this.FontSettings.Add(copy);
            }
        }
    }

    internal override bool IsPlain()
    {
        return false;
    }
    internal override bool IsFormula()
    {
        return true;
    }
    internal override bool IsError()
    {
        return false;
    }

    internal byte[] GetFormatData()
    {
        return this.FormatData;
    }
    /// <summary>
    /// Setting packed data discards the expanded list, so BuildRuns reads the new bytes rather than
    /// the old runs.
    /// </summary>
    internal void SetFormatData(byte[] formatData)
    {
        this.FormatData = formatData;
        this.FontSettings = null;
    }
    internal ArrayList GetFontSettings()
    {
        return this.FontSettings;
    }
    /// <summary>
    /// Stores the given list itself, not a copy, and leaves FormatData as it is.
    /// </summary>
    internal void SetFontSettings(ArrayList settings)
    {
        this.FontSettings = settings;
    }
    internal bool HasFormatData()
    {
        return this.FormatData != null;
    }

    /// <summary>
    /// The base versions of ApplyToFont and BuildFormatData have no effect, and BuildFormatData
    /// returns null.
    /// </summary>
    internal virtual void ApplyToFont(Font font, IItemCollection items)
    { 
    }
    internal virtual byte[] BuildFormatData(WorksheetCollection sheets)
    { 
        return null;
    }
    /// <summary>
    /// Normalises the run list with SplitFontSettings against the text length and the given default
    /// font. It then copies the runs into an array and has BuildFontRuns pack them, using
    /// font.cfev(). FontSettings must be non-null here because its Count is read directly.
    /// </summary>
    internal byte[] ExportFormatData(Aspose.Cells.Font font, WorksheetCollection sheets)
    {
        FontRunBuilder.SplitFontSettings(this.FontSettings, this.Text.Length, font, false);
        FontSetting[] settings = new Aspose.Cells.FontSetting[this.FontSettings.Count];
        for (int i = 0; i < settings.Length; i++)
        {
            settings[i] = (Aspose.Cells.FontSetting)this.FontSettings[i];
        }
        return FontRunBuilder.BuildFontRuns(font.cfev(), this.Text, settings, sheets);
    }
    /// <summary>
    /// Returns null unless there is at least one full 4-byte record; otherwise the enumerator walks
    /// the records bounded by the text length.
    /// </summary>
    internal WordEnumerator ParseRuns()
    {
        if (this.FormatData == null || this.FormatData.Length < 4)
        {
            return null;
        }
        return new WordEnumerator(this.FormatData, this.Text.Length);
    }
    /// <summary>
    /// Applies the flagged parts of style to each expanded run's font. For packed records, each
    /// referenced font is fetched by index, changed, and passed to ajdv, and the index ajdv returns
    /// is written back into that record. The loop stops at the first record starting at or past
    /// Text.Length.
    /// </summary>
    internal void ApplyStyleToRuns(Cells cells, Style style, StyleFlag flag)
    {
        if (this.FontSettings != null && this.FontSettings.Count > 0)
        {
            for (int index = 0; index < this.FontSettings.Count; index++)
            {
                FontSetting setting = (FontSetting)this.FontSettings[index];
                StyleTransfer.CopyStyleFontByFlag(style, setting.Font, flag);
            }
        }
        if (this.FormatData != null && this.FormatData.Length != 0)
        {
            for (int i = 0; i < this.FormatData.Length; i += 4)
            {
                if ((int)BitConverter.ToUInt16(this.FormatData, i) >= this.Text.Length)
                {
                    return;
                }
                int fontIndex = (int)BitConverter.ToUInt16(this.FormatData, i + 2);
                Aspose.Cells.Font font = cells.cbnq().cjfg().ajdw(fontIndex);
                StyleTransfer.CopyStyleFontByFlag(style, font, flag);
                fontIndex = cells.cbnq().cjfg().ajdv(font, null);
                // Overwrites bytes i+2 and i+3 with the new index, leaving the record's start
                // position untouched.
                Array.Copy(BitConverter.GetBytes((ushort)fontIndex), 0, this.FormatData, i + 2, 2);
            }
        }
    }
    /// <summary>
    /// Only source's packed bytes are used; its FontSettings list is ignored.
    /// </summary>
    internal void LoadFrom(CellData2 source, Cell cell)
    { 
        this.LoadFormatData(source.FormatData, cell);
    }
    /// <summary>
    /// Expands packed bytes into FontSetting runs bound to the cell's workbook. Each run ends where
    /// the next record starts and the last ends at Text.Length, and a gap before the first record
    /// is filled with a run in the cell's style font. Example: text of length 11 with records (3,
    /// a) and (6, b) gives run 0 length 3 in the style font, run 3 length 3 in font a, and run 6
    /// length 5 in font b. A null array yields an empty list.
    /// </summary>
    internal void LoadFormatData(byte[] formatData, Cell cell)
    {
        if (formatData != null)
        {
            ArrayList arraylist = new ArrayList();
            for (int offset = 0; offset < formatData.Length; offset += 4)
            {
                int start = (int)BitConverter.ToUInt16(formatData, offset);
                // On reaching a record that starts at or past the text end, the runs built so far
                // are stored and the method returns at once.
                if (start >= this.Text.Length)
                {
                    this.SetFontSettings(arraylist);
                    return;
                }
                if (offset == 0 && start != 0)
                {
                    FontSetting leading = new Aspose.Cells.FontSetting(0, start, cell.cbjv.cbnq());
                    leading.Font.cetl(cell.cbkn().Font, null);
                    arraylist.Add(leading);
                }
                int fontIndex = (int)BitConverter.ToUInt16(formatData, offset + 2);
                int length = 0;
                if (offset + 4 >= formatData.Length)
                {
                    length = this.Text.Length - start;
                }
                else
                {
                    length = (int)BitConverter.ToUInt16(formatData, offset + 4) - start;
                }
                FontSetting setting = new Aspose.Cells.FontSetting(start, length, cell.cbjv.cbnq());
                setting.Font.cetl(cell.cbjv.cbnq().cjfg().ajdw(fontIndex), null);
                arraylist.Add(setting);
            }
            this.FontSettings = arraylist;
        }
        else
        {
            this.FontSettings = new ArrayList();
        }
        this.FormatData = null;
    }
    /// <summary>
    /// Expands the bytes currently held and then drops them, leaving only the FontSettings form.
    /// </summary>
    internal void ApplyFormatData(Cell cell)
    {
        this.LoadFormatData(this.FormatData, cell);
        this.FormatData = null;
    }
    /// <summary>
    /// Collects the second ushort of each record, which is the font index, stopping at the first
    /// record that starts at or past Text.Length. A null FormatData gives an empty list.
    /// </summary>
    internal ArrayList GetRunStartIndexes()
    {
        ArrayList arraylist = new ArrayList();
        byte[] array = this.FormatData;
        if (array != null)
        {
            for (int i = 0; i < array.Length; i += 4)
            {
                if ((int)BitConverter.ToUInt16(array, i) >= this.Text.Length)
                {
                    break;
                }
                int fontIndex = (int)BitConverter.ToUInt16(array, i + 2);
                arraylist.Add(fontIndex);
            }
        }
        return arraylist;
    }

    /// <summary>
    /// Takes over source's text and clears both run forms here. Source's runs are built against the
    /// source workbook, with the font of style styleIndex as default, and each is recreated for
    /// destCells' workbook with the font from cfgf(). BuildRuns works on source's own list, so
    /// source.FontSettings may be changed as well. A null result leaves FontSettings null.
    /// </summary>
    internal virtual void CopyRunsFrom(Cells sourceCells, CellData2 source, int styleIndex, Cells destCells, CopyOptions options)
    {
        this.Text = source.Text;
        this.FontSettings = null;
        this.FormatData = null;

        ArrayList arraylist = source.BuildRuns(sourceCells.cbnq(), source.Text.Length, sourceCells.cbnq().cjfi().yan(styleIndex).Font);
        if (arraylist != null)
        {
            this.FontSettings = new ArrayList();
            for (int j = 0; j < arraylist.Count; j++)
            {
                FontSetting setting = (FontSetting)arraylist[j];
                FontSetting copy = new Aspose.Cells.FontSetting(setting.StartIndex, setting.Length, destCells.cbnq());
                copy.Font.cetl(setting.cfgf(), null);
                this.FontSettings.Add(copy);
            }
        }
    }
    /// <summary>
    /// Returns runs covering the text from whichever form is present. A non-empty FontSettings list
    /// is itself normalised by SplitFontSettings and, if it does not start at 0, gets a leading run
    /// in defaultFont inserted, so callers receive this object's own list. Otherwise the packed
    /// bytes are decoded into a new list, and with neither form present, null is returned.
    /// </summary>
    internal ArrayList BuildRuns(WorksheetCollection sheets, int length, Aspose.Cells.Font defaultFont)
    {
        if (this.FontSettings != null && this.FontSettings.Count != 0)
        {
            FontRunBuilder.SplitFontSettings(this.FontSettings, length, defaultFont, false);
            if (this.FontSettings.Count == 0)
            {
                return this.FontSettings;
            }
            FontSetting first = (FontSetting)this.FontSettings[0];
            if (first.StartIndex != 0)
            {
                FontSetting leading = new Aspose.Cells.FontSetting(0, first.StartIndex, sheets);
                leading.Font.cetl(defaultFont, null);
                this.FontSettings.Insert(0, leading);
            }
            return this.FontSettings;
        }
        else
        {
            if (this.FormatData != null)
            {
                byte[] array = this.FormatData;
                ArrayList arrayList = new ArrayList();
                for (int i = 0; i < array.Length; i += 4)
                {
                    int start = (int)BitConverter.ToUInt16(array, i);
                    // A first record already at or past the text end yields one run over the whole
                    // text in defaultFont; a later one just ends decoding.
                    if (start >= this.Text.Length)
                    {
                        if (i == 0)
                        {
                            FontSetting whole = new Aspose.Cells.FontSetting(0, this.Text.Length, sheets);
                            whole.Font.cetl(defaultFont, null);
                            arrayList.Add(whole);
                        }
                        return arrayList;
                    }
                    if (i == 0 && start != 0)
                    {
                        FontSetting leading = new Aspose.Cells.FontSetting(0, start, sheets);
                        leading.Font.cetl(defaultFont, null);
                        arrayList.Add(leading);
                    }
                    int fontIndex = (int)BitConverter.ToUInt16(array, i + 2);
                    int runLength = 0;
                    // Run length is the gap to the next record's start, or to the text end for the
                    // last record. It is then clipped to the text end, and zero or negative
                    // lengths add no run. Example: text length 5 with records (0, x) and (8, y)
                    // gives run 0 with length 8 clipped to 5, and the second record stops the
                    // loop.
                    if (i + 4 >= array.Length)
                    {
                        runLength = this.Text.Length - start;
                    }
                    else
                    {
                        runLength = (int)BitConverter.ToUInt16(array, i + 4) - start;
                    }
                    if (start + runLength > this.Text.Length)
                    {
                        runLength = this.Text.Length - start;
                    }
                    if (runLength > 0)
                    {
                        Aspose.Cells.Font font = null;
                        if (fontIndex < 0)
                        {
                            font = null;
                        }
                        else
                        {
                            // Indexes above 4 are shifted down by one before lookup, and an index
                            // past the end of the font collection falls back to entry 0. Example:
                            // index 6 reads entry 5, while index 4 reads entry 4.
                            if (fontIndex > 4)
                            {
                                fontIndex--;
                            }
                            if (fontIndex >= sheets.cjfg().Count)
                            {
                                font = sheets.cjfg()[0];
                            }
                            else
                            {
                                font = sheets.cjfg()[fontIndex];
                            }
                        }
                        FontSetting setting = new Aspose.Cells.FontSetting(start, runLength, sheets);
                        if (font != null)
                        {
                            setting.Font.cetl(font, null);
                        }
                        arrayList.Add(setting);
                    }
                }
                return arrayList;
            }
            else
            {
                return null;
            }
        }
    }

    /// <summary>
    /// Texts must be equal, and both objects must hold runs in the same form. With both lists null,
    /// both byte arrays must be present and identical. With both lists present, the counts must
    /// match and each pair must agree on StartIndex and Font.Equals; run lengths are not compared.
    /// Mixed forms compare unequal. The first check rejects only when other is an error and this is
    /// not.
    /// </summary>
    internal virtual bool IsEquivalentTo(CellData2 other)
    {
        if (other.IsError() && !this.IsError())
        {
            return false;
        }
        if (this.Text != other.Text)
        {
            return false;
        }
        if (this.FontSettings == null && other.FontSettings == null)
        {
            if (this.FormatData != null && other.FormatData != null && this.FormatData.Length == other.FormatData.Length)
            {
                int i = 0;
                while (i < this.FormatData.Length)
                {
                    if (this.FormatData[i] == other.FormatData[i])
                    {
                        i++;
                        continue;
                    }
                    return false;
                }
            }
            else
            {
                return false;
            }
        }
        else if (this.FontSettings != null && other.FontSettings != null && this.FontSettings.Count == other.FontSettings.Count)
        {
            for (int i = 0; i < this.FontSettings.Count; i++)
            {
                FontSetting mine = (FontSetting)this.FontSettings[i];
                FontSetting theirs = (FontSetting)other.FontSettings[i];
                if (mine.StartIndex != theirs.StartIndex || !mine.Font.Equals(theirs.Font))
                {
                    return false;
                }
            }
        }
        else
        {
            return false;
        }
        return true;
    }
    /// <summary>
    /// Byte-by-byte comparison against the stored packed runs, giving false when none are stored;
    /// formatData must be non-null because its Length is read.
    /// </summary>
    internal bool MatchesFormatData(byte[] formatData)
    {
        if (this.FormatData != null)
        {
            byte[] array = this.FormatData;
            if (array.Length == formatData.Length)
            {
                bool flag = true;
                for (int i = 0; i < formatData.Length; i++)
                {
                    if (array[i] != formatData[i])
                    {
                        flag = false;
                        break;
                    }
                }
                if (flag)
                {
                    return true;
                }
            }
        }
        return false;
    }
    /// <summary>
    /// Same comparison as MatchesFormatData, and it also requires the text to be equal.
    /// </summary>
    internal bool MatchesTextAndFormat(string text, byte[] formatData)
    {
        if (this.Text == text && this.FormatData != null)
        {
            byte[] array = this.FormatData;
            if (array.Length == formatData.Length)
            {
                bool flag = true;
                for (int i = 0; i < formatData.Length; i++)
                {
                    if (array[i] != formatData[i])
                    {
                        flag = false;
                        break;
                    }
                }
                if (flag)
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Returns the edited text object, or null when nothing matched. There are three modes: a regex
    /// over the whole text, a whole-cell match, or plain replacement of every occurrence. A match
    /// edits this instance when Position is 0 or less; otherwise it edits a copy made with
    /// CopyFromWithStyles whose Position is reset to 0.
    /// </summary>
    internal override CellText Replace(string oldText, string newText, ReplaceOptions options, Regex regexKey, Cell cell)
    {
        CellData2 result = null;
        WorksheetCollection sheets = cell.cbjv.cbnq();
        result = null;
        if (options.RegexKey)
        {
            // A prebuilt regexKey is used as given; only when it is null is oldText compiled, with
            // IgnoreCase added unless CaseSensitive is set.
            Regex regex = regexKey;
            if (regex == null)
            {
                RegexOptions none = RegexOptions.None;
                if (!options.CaseSensitive)
                {
                    none |= RegexOptions.IgnoreCase;
                }
                regex = new Regex(oldText, none);
            }
            string text = regex.Replace(this.Text, newText);
            // An unchanged result counts as no match, so result stays null.
            if (text == this.Text)
            {
                text = null;
            }
            else
            {
                int oldLength = this.Text.Length;
                if (this.Position <= 0)
                {
                    result = this;
                    result.Text = text;
                }
                else
                {
                    result = new CellData2();
                    result.CopyFromWithStyles(this, sheets);
                    result.Text = text;
                    result.Position = 0;
                }
                // When the length changed, the runs are rebuilt against the old length and then
                // trimmed from the end. Runs whose cffr is at or past the new length are removed,
                // and the last remaining run gets cffs set so it ends at the new length. Example:
                // runs with cffr 0 and 8 and a new length of 6 drop the second run and give the
                // first cffs 6.
                if (text.Length != oldLength)
                {
                    ArrayList arrayList = this.BuildRuns(sheets, oldLength, cell.cbkn().Font);
                    result.FontSettings = arrayList;
                    result.FormatData = null;
                    for (int i = result.FontSettings.Count - 1; i >= 0; i--)
                    {
                        FontSetting setting = (FontSetting)result.FontSettings[i];
                        if (setting.cffr < text.Length)
                        {
                            setting.cffs = text.Length - setting.cffr;
                            break;
                        }
                        result.FontSettings.RemoveAt(i);
                    }
                }
            }
        }
        else if (options.MatchEntireCellContents)
        {
            // Compares the whole text with oldText, ignoring case unless CaseSensitive is set.
            if (StringHelper.EqualsCase(this.Text, oldText, !options.CaseSensitive))
            {
                string text = newText;
                int oldLength = this.Text.Length;
                if (this.Position <= 0)
                {
                    result = this;
                    result.Text = text;
                }
                else
                {
                    result = new CellData2();
                    result.CopyFromWithStyles(this, sheets);
                    result.Text = text;
                    result.Position = 0;
                }
                // Runs supplied in options.chha replace the runs outright. Otherwise runs are
                // rebuilt and trimmed as in the regex case, and only when the length changed.
                if (options.chha != null)
                {
                    result.SetFontSettings(options.chha, sheets);
                }
                else if (text.Length != oldLength)
                {
                    ArrayList arrayList = this.BuildRuns(sheets, oldLength, cell.cbkn().Font);
                    result.FontSettings = arrayList;
                    result.FormatData = null;
                    for (int i = result.FontSettings.Count - 1; i >= 0; i--)
                    {
                        FontSetting setting = (FontSetting)result.FontSettings[i];
                        if (setting.cffr < text.Length)
                        {
                            setting.cffs = text.Length - setting.cffr;
                            break;
                        }
                        result.FontSettings.RemoveAt(i);
                    }
                }
            }
        }
        else
        {
            string str = this.Text;
            // Case-insensitive search uppercases both strings, while output text is copied from
            // the original str at the indexes found in str2.
            string str2 = options.CaseSensitive ? str : str.ToUpper();
            string str3 = options.CaseSensitive ? oldText : oldText.ToUpper();
            int j = str2.IndexOf(str3);
            int settingIndex = 0;
            // The runs need adjusting only when the replacement changes the length or the options
            // carry font settings; only then are runs expanded into a list and FormatData dropped.
            bool flag = oldText.Length != newText.Length || options.FontSettings != null;
            if (j > -1)
            {
                // When newText is not longer than the whole text, the initial capacity is
                // str.Length plus (newText.Length - str.Length), which equals newText.Length.
                // Otherwise it is str.Length plus four times the excess. Example: text 10 with
                // newText 3 gives 3, and newText 12 gives 18.
                System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder(str.Length + ((newText.Length <= str.Length) ? (newText.Length - str.Length) : ((newText.Length - str.Length) << 2)));
                int i = 0;
                if (this.Position <= 0)
                {
                    result = this;
                }
                else
                {
                    result = new CellData2();
                    result.CopyFromWithStyles(this, sheets);
                    result.Position = 0;
                }
                if (flag)
                {
                    ArrayList arrayList = this.BuildRuns(sheets, this.Text.Length, cell.cbkn().Font);
                    result.FontSettings = arrayList;
                    result.FormatData = null;
                }
                // Each pass copies the text from the previous match end i up to the match start j,
                // then newText, and resumes after the matched oldText. The loop ends when the rest
                // of the text holds no further match.
                do
                {
                    if (j > i)
                    {
                        stringBuilder.Append(str, i, j - i);
                    }
                    stringBuilder.Append(newText);
                    if (flag)
                    {
                        while (settingIndex < result.GetFontSettings().Count)
                        {
                            FontSetting current = (FontSetting)result.GetFontSettings()[settingIndex];
                            // Finds the run whose span from cffr for Length characters contains
                            // the match start; position adjustments for this match start from it.
                            if (j >= current.cffr && j < current.cffr + current.Length)
                            {
                                int num2 = settingIndex;
                                FontSetting next = current;
                                // Walks forward over runs that end within the matched span, with
                                // the end measured as StartIndex + cffs. Every run other than the
                                // containing one is removed, so a match crossing run boundaries
                                // collapses toward the run where it starts.
                                while (j + oldText.Length >= next.StartIndex + next.cffs)
                                {
                                    if (next != current)
                                    {
                                        result.GetFontSettings().RemoveAt(num2);
                                    }
                                    else
                                    {
                                        num2++;
                                    }
                                    if (num2 >= result.GetFontSettings().Count)
                                    {
                                        break;
                                    }
                                    next = (FontSetting)result.GetFontSettings()[num2];
                                }
                                // If the match stays within the containing run, or the walk
                                // reached the last run, that run just grows or shrinks by the
                                // length difference. Otherwise the run is cut to end after
                                // newText. When the run reaching past the match still has
                                // characters beyond it (num3 > 0), it is moved to start right
                                // after and shortened to those characters. Example: a match at 2
                                // replacing 5 characters with 3, where the next run has cffr 4 and
                                // cffs 6, leaves num3 = 4 + 6 - 7 = 3.
                                if (next == current || num2 >= result.GetFontSettings().Count)
                                {
                                    current.cffs += (newText.Length - oldText.Length);
                                }
                                else
                                {
                                    current.cffs = j - current.cffr + newText.Length;
                                    int num3 = next.cffr + next.cffs - (j + oldText.Length);
                                    if (num3 > 0)
                                    {
                                        next.cffr = current.StartIndex + current.cffs;
                                        next.cffs = num3;
                                    }
                                    else
                                    {
                                        result.FontSettings.Remove(num2);
                                    }
                                }
                                // With options.chha, the replacement text gets its own runs. The
                                // containing run is cut to end at the match, or dropped when the
                                // match begins at its cffr. Each chha run is inserted offset by
                                // the match start, copied fully via cdms, or with only the flagged
                                // parts via cfga when a StyleFlag limits it.
                                if (options.chha != null)
                                {
                                    int num4 = 0;
                                    if (current.cffr != j)
                                    {
                                        current.cffs = j - current.cffr;
                                        num4 = j;
                                        num2 = settingIndex + 1;
                                    }
                                    else
                                    {
                                        num4 = current.cffr;
                                        result.GetFontSettings().RemoveAt(settingIndex);
                                        num2 = settingIndex;
                                    }
                                    FontSetting inserted = null;
                                    for (int k = 0; k < options.chha.Length; k++)
                                    {
                                        FontSetting source = options.chha[k];
                                        StyleFlag styleFlag = (options.chhb == null) ? null : options.chhb[k];
                                        inserted = new FontSetting(source.StartIndex + num4, source.Length, sheets);
                                        if (styleFlag == null || styleFlag.All)
                                        {
                                            inserted.cdms(source, null);
                                        }
                                        else
                                        {
                                            // A flag-limited copy starts from the cell's style
                                            // font when this text has at most one run.
                                            if (this.FontSettings != null && this.FontSettings.Count <= 1)
                                            {
                                                inserted.Font.cetl(cell.cbkn().Font, null);
                                            }
                                            inserted.cfga(source, styleFlag, null);
                                        }
                                        result.GetFontSettings().Insert(num2, inserted);
                                        num2++;
                                    }
                                    // If the chha runs do not reach the end of newText, a
                                    // FontSetting with no font copied in fills the rest. Example:
                                    // match start 5, newText length 6, and a last inserted run at
                                    // 5 of length 4 leave 2 characters, so a run at 9 of length 2
                                    // is added.
                                    if (inserted != null && inserted.StartIndex + inserted.Length - num4 < newText.Length)
                                    {
                                        inserted = new FontSetting(inserted.StartIndex + inserted.Length, newText.Length - (inserted.StartIndex + inserted.Length - num4), sheets);
                                        result.GetFontSettings().Insert(num2, inserted);
                                        num2++;
                                    }
                                }
                                // Every run after the edited ones is shifted by the length
                                // difference.
                                for (num2++; num2 < result.FontSettings.Count; num2++)
                                {
                                    FontSetting following = (FontSetting)result.GetFontSettings()[num2];
                                    following.cffr += (newText.Length - oldText.Length);
                                }
                                settingIndex = num2;
                            }
                            settingIndex++;
                        }
                    }
                    i = (j + oldText.Length);
                }
                while (i < str.Length && (j = str2.IndexOf(str3, i)) >= 0);
                // Appends the text after the last match and stores the rebuilt string on result.
                stringBuilder.Append(str, i, str.Length - i);
                result.Text = stringBuilder.ToString();
            }
        }
        return result;
    }
    /// <summary>
    /// Inserts value at index and moves the runs to match, editing this instance or a copy
    /// according to Position. Runs are expanded into a list, the run containing index grows by
    /// value's length, and every later run shifts right. Example: runs with cffr 0 and 3 and Length
    /// 3 and 5; inserting 2 characters at 5 adds 2 to the second run's cffs.
    /// </summary>
    internal override CellText InsertAt(int index, string value, Cell cell)
    {
        CellData2 result = null;
        WorksheetCollection sheets = cell.cbjv.cbnq();
        result = null;
        if (this.Position <= 0)
        {
            result = this;
        }
        else
        {
            result = new CellData2();
            result.CopyFromWithStyles(this, sheets);
            result.Position = 0;
        }
        ArrayList arrayList = this.BuildRuns(sheets, this.Text.Length, cell.cbkn().Font);
        result.FontSettings = arrayList;
        result.FormatData = null;

        string text = this.Text.Insert(index, value);
        bool flag = false;
        for (int i = 0; i < result.GetFontSettings().Count; i++)
        {
            FontSetting setting = (FontSetting)result.GetFontSettings()[i];
            if (index >= setting.cffr && index < setting.cffr + setting.Length)
            {
                flag = true;
                setting.cffs += value.Length;
                // After the containing run, each later run's cffr moves right by value's length.
                i++;
                for (; i < result.GetFontSettings().Count; i++)
                {
                    setting = (FontSetting)result.GetFontSettings()[i];
                    setting.cffr += value.Length;
                }
                break;
            }
        }
        // When no run contains index but the last run ends exactly there, that run is extended, so
        // appended text takes the last run's font.
        if (!flag)
        {
            FontSetting last = (FontSetting)result.GetFontSettings()[result.GetFontSettings().Count - 1];
            if (last.cffr + last.Length == index)
            {
                last.cffs += value.Length;
            }
        }
        result.Text = text;
        return result;
    }
}
