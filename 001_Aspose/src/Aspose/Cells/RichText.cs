/*
 * Stores a cell string together with its character formatting, kept either as packed format runs
 * (4-byte records of start offset and font index) or as a list of FontSetting ranges. RichText
 * moves between the two forms: InitCharsList and GetCharacters expand runs into FontSetting
 * ranges, while BuildRuns normalizes the list with RichTextHelper.ReConstructChararacters and
 * packs it with RichTextHelper.CreateFormatRuns. Setting FormatRuns drops the list and
 * InitCharsList clears the runs, so which field is non-null shows the current form, and IsGathered
 * reports it. Replace and InsertText edit the text and shift or resize ranges; when Count is
 * positive they first copy with CopyAll and reset the copy's Count to 0. RichTextRunsEnumerator
 * walks the raw run records.
 */
using System;
using System.Collections;
using Aspose.Cells.CellsSs;

namespace Aspose.Cells
{
    /// <summary>
    /// Keeps the text in the inherited Value and its formatting in formatRuns or m_CharsList;
    /// GetCharacters and Equals look at the list first and use the runs only when the list is null
    /// or empty.
    /// </summary>
    class RichText : RefString
    {
        #region constructor

        internal RichText() : base()
        {
        }
        /// <summary>
        /// The run array is stored by reference; m_CharsList stays null until InitCharsList or
        /// another caller fills it.
        /// </summary>
        internal RichText(string text, byte[] formatRuns)
        {
            Value = text;
            this.formatRuns = formatRuns;
        }

        /// <summary>
        /// Like the two-argument constructor, but also sets the inherited Count, which Replace and
        /// InsertText check before editing in place.
        /// </summary>
        internal RichText(string text, byte[] formatRuns, int count)
        {
            Value = text;
            this.formatRuns = formatRuns;
            Count = count;
        }

        /// <summary>
        /// The new instance is filled through Copy, so it gets its own run array and list
        /// container.
        /// </summary>
        internal override RefString GetCopy()
        {
            RichText refString = new RichText();
            refString.Copy(this);
            return refString;
        }

        /// <summary>
        /// Run bytes are cloned into a new array, but the new ArrayList holds the same FontSetting
        /// objects, so changing a range's font through the copy also changes the source. When
        /// source is not a RichText, or its runs or list are null, the matching fields here keep
        /// their previous values.
        /// </summary>
        internal override void Copy(RefString source)
        {
            base.Copy(source);
            if (source is RichText)
            {
                RichText richText = (RichText)source;
                if (richText.formatRuns != null)
                {
                    this.formatRuns = new byte[richText.formatRuns.Length];
                    Array.Copy(richText.formatRuns, 0, formatRuns, 0, formatRuns.Length);
                }

                if (richText.m_CharsList != null)
                {
                    m_CharsList  = new ArrayList(richText.m_CharsList);
                }
            }
        }

        /// <summary>
        /// Unlike Copy, each FontSetting is rebuilt against sheets and its settings copied, so the
        /// two lists share no FontSetting objects; Replace and InsertText rely on this before they
        /// resize ranges.
        /// </summary>
        internal void CopyAll(RefString source, WorksheetCollection sheets)
        {
            base.Copy(source);
            if (source is RichText)
            {
                RichText richText = (RichText)source;
                if (richText.formatRuns != null)
                {
                    this.formatRuns = new byte[richText.formatRuns.Length];
                    Array.Copy(richText.formatRuns, 0, formatRuns, 0, formatRuns.Length);
                }

                if (richText.m_CharsList != null)
                {
                    m_CharsList = new ArrayList(richText.m_CharsList.Count );
                    foreach (FontSetting fs in richText.m_CharsList)
                    {
                        FontSetting newfs = new FontSetting(fs.StartIndex, fs.Length, sheets);
                        newfs.Copy(fs, null);
                        m_CharsList.Add(newfs);
                    }
                }
            }
        }

        /// <summary>
        /// Replaces the list with deep copies of the given ranges; a null array leaves the current
        /// list, and formatRuns is not cleared here in either case.
        /// </summary>
        internal void CopyChars(FontSetting[] sourceCharsList, WorksheetCollection sheets)
        {
            if (sourceCharsList != null)
            {
                m_CharsList = new ArrayList(sourceCharsList.Length);
                foreach (FontSetting fs in sourceCharsList)
                {
                    FontSetting newfs = new FontSetting(fs.StartIndex, fs.Length, sheets);
                    newfs.Copy(fs, null);
                    m_CharsList.Add(newfs);
                }
            }
        }

        #endregion constructor

        #region properties

        /// <summary>
        /// These flags let callers branch on the string kind; Equals uses IsPhoneticText to reject
        /// comparing a phonetic string against a plain rich text.
        /// </summary>
        internal override bool IsString { get { return false; } }
        internal override bool IsRichText { get { return true; } }
        internal override bool IsPhoneticText { get { return false; } }

        /// <summary>
        /// Each 4-byte record holds a ushort start offset followed by a ushort font index, both
        /// read with BitConverter; readers stop at the first record whose offset reaches
        /// Value.Length.
        /// </summary>
        internal byte[] formatRuns;

        /// <summary>
        /// Assigning new runs discards the range list so the runs become the only formatting
        /// source.
        /// </summary>
        internal byte[] FormatRuns
        {
            get { return formatRuns; }

            set
            {
                formatRuns = value;
                // Without this, GetCharacters would keep returning the old ranges, because it
                // prefers the list over the runs.
                m_CharsList = null;
            }
        }

        /// <summary>
        /// FontSetting ranges described by StartIndex and Length; after
        /// RichTextHelper.ReConstructChararacters they are sorted, adjacent and cover the text.
        /// </summary>
        internal System.Collections.ArrayList m_CharsList;

        internal System.Collections.ArrayList CharsList
        {
            get { return m_CharsList; }

            set { m_CharsList = value; }
        }

        /// <summary>
        /// True whenever packed runs exist, even if a range list is also present.
        /// </summary>
        internal bool IsGathered
        {
            get
            {
                return formatRuns != null;
            }
        }

        #endregion properties

        #region method

        /// <summary>
        /// Hook for subclasses; the base implementation does nothing.
        /// </summary>
        internal virtual void OnCellSave(Font font, IStringPool pool)
        {
        }

        /// <summary>
        /// Hook for subclasses; the base implementation returns null.
        /// </summary>
        internal virtual byte[] BuildRuns(WorksheetCollection sheets)
        {
            return null;
        }

        /// <summary>
        /// Normalizes m_CharsList against the text length, filling uncovered gaps with font, then
        /// packs the ranges using font.FontIndex as the index that text after a range falls back
        /// to. m_CharsList must be non-null, since ReConstructChararacters reads its Count.
        /// </summary>
        internal byte[] BuildRuns(Font font, WorksheetCollection sheets)
        {
            RichTextHelper.ReConstructChararacters(m_CharsList, Value.Length,font,false);
            // The helper takes an array, so the normalized ArrayList is copied into one.
            FontSetting[] chars = new FontSetting[m_CharsList.Count];
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (FontSetting)m_CharsList[i];
            }
            return RichTextHelper.CreateFormatRuns(font.FontIndex ,Value, chars, sheets);
        }

        /// <summary>
        /// Returns null when there are no runs or not even one complete 4-byte record.
        /// </summary>
        internal RichTextRunsEnumerator GetRunsEnumerator()
        {
            if (formatRuns == null || formatRuns.Length < 4)
                return null;
            return new RichTextRunsEnumerator(formatRuns, Value.Length);
        }

        /// <summary>
        /// Merges style into every font that formats this text: list fonts are changed in place,
        /// and for runs each referenced font is fetched, restyled, looked up again, and its new
        /// index written back into the record.
        /// </summary>
        internal void ApplyStyle(Cells cells, Style style, StyleFlag flag)
        {
            if (m_CharsList != null && m_CharsList.Count > 0)
            {
                for (int i = 0; i < m_CharsList.Count; i++)
                {
                    FontSetting fs = (FontSetting)m_CharsList[i];
                    StyleUtil.ApplyStyle(style, fs.Font, flag);
                }

            }

            if (formatRuns != null && formatRuns.Length != 0)
            {
                // Runs are edited in place record by record; the loop stops at the first record
                // whose offset reaches the end of the text.
                for (int index = 0; index < formatRuns.Length; index += 4)
                {
                    int offset = BitConverter.ToUInt16(formatRuns, index);

                    if (offset >= Value.Length)
                        break;
                    int fontIndex = BitConverter.ToUInt16(formatRuns, index + 2);

                    Font font = cells.Sheets.Fonts.GetByFontIndex(fontIndex);
                    StyleUtil.ApplyStyle(style, font, flag);

                    // Restyling can turn the font into one that lives at another index, so the
                    // index is resolved again after ApplyStyle.
                    fontIndex = cells.Sheets.Fonts.FindFontIndex(font, null);
                    // BitConverter.GetBytes(int) yields four bytes; only the first two are copied,
                    // into the record's font-index slot.
                    Array.Copy(BitConverter.GetBytes(fontIndex), 0, formatRuns, index + 2, 2);
                }
            }
        }

        /// <summary>
        /// Reads the source's runs, but range lengths are computed from this instance's Value.
        /// </summary>
        internal void InitCharsList(RichText source, Cell cell)
        {
            InitCharsList(source.formatRuns, cell);
        }

        /// <summary>
        /// Expands runs into FontSetting ranges bound to the cell's sheets and then clears
        /// formatRuns. Example: Value "HelloWorld" (10) with runs (2,f1),(5,f2) yields (0,2) with
        /// the cell style font, (2,3) with font f1 and (5,5) with font f2. Null runs give an empty
        /// list.
        /// </summary>
        internal void InitCharsList(byte[] fmtRuns,Cell cell)
        {
            if (fmtRuns != null)
            {
                ArrayList chList = new ArrayList();
                for (int i = 0; i < fmtRuns.Length; i += 4)
                {
                    int startIndex = BitConverter.ToUInt16(fmtRuns, i);
                    // A record at or past the text end ends the list; records after it are
                    // ignored.
                    if (startIndex >= Value.Length)
                    {
                        CharsList = chList;
                        break;
                    }


                    // Runs may start after offset 0; that leading text gets the cell's own style
                    // font so the ranges begin at 0.
                    if (i == 0 && startIndex != 0)
                    {
                        FontSetting fs1 = new FontSetting(0, startIndex, cell.InCells.Sheets);
                        fs1.Font.Copy(cell.GetRefStyle().Font,null);
                        chList.Add(fs1);
                    }

                    int fontIndex = BitConverter.ToUInt16(fmtRuns, i + 2);

                    int len = 0;

                    // The last record runs to the end of the text; any other record ends where the
                    // next record begins.
                    if (i + 4 >= fmtRuns.Length)
                    {
                        len = Value.Length - startIndex;
                    }
                    else
                    {
                        len = BitConverter.ToUInt16(fmtRuns, i + 4) - startIndex;
                    }

                    FontSetting fs = new FontSetting(startIndex, len, cell.InCells.Sheets);

                    fs.Font.Copy(cell.InCells.Sheets.Fonts.GetByFontIndex(fontIndex),null);

                    chList.Add(fs);

                }

                m_CharsList = chList;
            }
            else
            {
                m_CharsList = new ArrayList();
            }
            formatRuns = null;
        }

        /// <summary>
        /// Expands this instance's own runs; InitCharsList already nulls formatRuns, so the second
        /// clearing changes nothing.
        /// </summary>
        internal void InitCharsList(Cell cell)
        {
            InitCharsList(formatRuns, cell);
            formatRuns = null;
        }

        /// <summary>
        /// Collects the font index of each run record in order, keeping duplicates, until an offset
        /// reaches the text end; returns an empty list when there are no runs.
        /// </summary>
        internal ArrayList GetNonDefaultFontIdxs()
        {
            ArrayList fontIndexes = new ArrayList();
            byte[] array = formatRuns;
            if (array != null)
            {
                int index = 0;
                while (index < array.Length)
                {
                    int offset = BitConverter.ToUInt16(array, index);
                    if (offset >= Value.Length)
                        break;
                    int num1 = (int)BitConverter.ToUInt16(array, index + 2);
                    fontIndexes.Add(num1);
                    index += 4;
                }
            }
            return fontIndexes;
        }

        /// <summary>
        /// Rebuilds this text from a rich text in another cell collection: ranges come from
        /// GetCharacters with the source XF's style font as the default, and each range is
        /// recreated against destCells.Sheets with a copied font. The runs are cleared, and the
        /// list stays null when the source has neither form.
        /// </summary>
        internal virtual void Copy(Cells sourceCells, RichText sourceRt, int sourceXF, Cells destCells, CopyOptions options)
        {
            Value = sourceRt.Value;
            m_CharsList = null;
            
            formatRuns = null;
            System.Collections.ArrayList list = sourceRt.GetCharacters(sourceCells.Sheets, sourceRt.Value.Length, sourceCells.Sheets.StylePool.GetRefStyle(sourceXF).Font);
            if (list != null)
            {
                m_CharsList = new System.Collections.ArrayList();
                for (int i = 0; i < list.Count; i++)
                {
                    FontSetting fs = (FontSetting)list[i];
                    FontSetting fs1 = new FontSetting(fs.StartIndex, fs.Length, destCells.Sheets);
                    fs1.Font.Copy(fs.GetInternalFont(),null);
                    m_CharsList.Add(fs1);
                }
            }
        }

        /// <summary>
        /// Merges font into every range's font through StyleUtil.ApplyFont; it does nothing without
        /// ranges and leaves formatRuns unchanged.
        /// </summary>
        internal void ApplyFont(Font font)
        {
            if (m_CharsList == null || m_CharsList.Count == 0) return;

            foreach (FontSetting fs in m_CharsList)
            {
                StyleUtil.ApplyFont(font,fs.Font);
            }
        }

        /// <summary>
        /// Returns FontSetting ranges covering the text. With a non-empty list it normalizes the
        /// list in place and returns that same object, so callers editing the result edit this
        /// instance. Otherwise it builds a new, unstored list from the runs, and returns null when
        /// neither form exists.
        /// </summary>
        internal ArrayList GetCharacters(WorksheetCollection sheets, int valueLength, Font defaultFont)
        {
            if (m_CharsList != null && m_CharsList.Count != 0)
            {
                RichTextHelper.ReConstructChararacters(m_CharsList, valueLength, defaultFont,false);

                if (m_CharsList.Count == 0)
                    return m_CharsList;

                FontSetting fs = (FontSetting)m_CharsList[0];

                // A list that does not begin at 0 gets a leading range in defaultFont covering the
                // gap.
                if (fs.StartIndex != 0)
                {
                    FontSetting newFS = new FontSetting(0, fs.StartIndex,sheets);
                    newFS.Font.Copy(defaultFont,null);

                    m_CharsList.Insert(0, newFS);
                }

                return m_CharsList;
            }
            else if (formatRuns != null)
            {
                byte[] runs = formatRuns;

                ArrayList al = new ArrayList();
                for (int i = 0; i < runs.Length; i += 4)
                {
                    int startIndex = BitConverter.ToUInt16(runs, i);

                    // The first record at or past the text end stops decoding; if it is the first
                    // record, the whole text gets defaultFont.
                    if (startIndex >= Value.Length)
                    {
                        if (i == 0)
                        {
                            FontSetting newFS = new FontSetting(0, Value.Length,sheets);
                            newFS.Font.Copy(defaultFont,null);
                            al.Add(newFS);
                        }
                        return al;
                    }

                    if (i == 0 && startIndex != 0)
                    {
                        FontSetting newFS = new FontSetting(0, startIndex,sheets);
                        newFS.Font.Copy(defaultFont,null);
                        al.Add(newFS);
                    }

                    int fontIndex = BitConverter.ToUInt16(runs, i + 2);

                    int len = 0;

                    // Same length rule as InitCharsList: up to the next record's offset, or to the
                    // end of the text for the last record.
                    if (i + 4 >= runs.Length)
                    {
                        len = Value.Length - startIndex;
                    }
                    else
                    {
                        len = BitConverter.ToUInt16(runs, i + 4) - startIndex;
                    }

                    // Lengths are clamped to the text end, and ranges that come out empty or
                    // negative are dropped.
                    if (startIndex + len > Value.Length)
                        len = Value.Length - startIndex;
                    if (len > 0)
                    {
                        Font font = null;
                        if (fontIndex < 0)
                            font = null;
                        else
                        {
                            // Indices above 4 are shifted down by one before lookup, and any index
                            // still out of range falls back to sheets.Fonts[0]. Example: index 7
                            // becomes 6, and with only 5 fonts Fonts[0] is used.
                            if (fontIndex > 4)
                                fontIndex--;
                            if (fontIndex >= sheets.Fonts.Count)
                            {
                                font = sheets.Fonts[0];
                            }
                            else
                            {
                                font = sheets.Fonts[fontIndex];
                            }
                        }
                        FontSetting fs = new FontSetting(startIndex, len, sheets);
                        if (font != null)
                            fs.Font.Copy(font, null);
                        al.Add(fs);
                    }
                }
                return al;
            }

            return null;
        }

       
        /// <summary>
        /// Texts are equal only if Value matches and both keep formatting in the same form: both
        /// without lists and with byte-identical runs, or both with lists of equal count whose
        /// ranges match pairwise by StartIndex and Font (Length is not compared). Mixed forms, or
        /// both without lists or runs, compare unequal.
        /// </summary>
        internal virtual bool Equals(RichText other)
        {
            // The phonetic check runs one way: a phonetic other differs from a non-phonetic this,
            // but not the reverse.
            if (other.IsPhoneticText && !this.IsPhoneticText)
            {
                return false;
            }
            if (Value != other.Value)
            {
                return false;
            }
            if (m_CharsList == null && other.m_CharsList == null)
            {
                if (formatRuns != null && other.formatRuns != null && formatRuns.Length == other.formatRuns.Length)
                {
                    for (int i = 0; i < formatRuns.Length; i++)
                    {
                        if (formatRuns[i] != other.formatRuns[i])
                        {
                            return false;
                        }
                    }
                }
                else
                {
                    return false;
                }
            }
            else if (m_CharsList != null && other.m_CharsList != null && m_CharsList.Count == other.m_CharsList.Count)
            {
                for (int i = 0; i < m_CharsList.Count; i++)
                {
                    FontSetting s1 = (FontSetting)m_CharsList[i];
                    FontSetting s2 = (FontSetting)other.m_CharsList[i];

                    if (s1.StartIndex != s2.StartIndex || !s1.Font.Equals(s2.Font))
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
        /// Byte-compares runs with the stored format runs without looking at the text; false when
        /// this has no runs, and runs must be non-null.
        /// </summary>
        internal bool IsEqualRichText(byte[] runs)
        {
            if (formatRuns != null)
            {
                byte[] v_fmtRuns= formatRuns;

                if (v_fmtRuns.Length == runs.Length)
                {
                    bool eq = true;
                    for (int i = 0; i < runs.Length; i++)
                    {
                        if (v_fmtRuns[i] != runs[i])
                        {
                            eq = false;
                            break;
                        }
                    }

                    if (eq)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Same as the other overload, but the text must also match Value exactly.
        /// </summary>
        internal bool IsEqualRichText(string text, byte[] runs)
        {
            if (Value == text && formatRuns != null)
            {
                byte[] v_fmtRuns= formatRuns;          

                if (v_fmtRuns.Length == runs.Length)
                {
                    bool eq = true;
                    for (int i = 0; i < runs.Length; i++)
                    {
                        if (v_fmtRuns[i] != runs[i])
                        {
                            eq = false;
                            break;
                        }
                    }

                    if (eq)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Replaces placeHolder in three modes: regex, whole-cell match, or plain substring. It
        /// returns null when nothing was replaced, otherwise this instance or, when Count is
        /// positive, a fresh copy holding the new value. Formatting is expanded into ranges only
        /// when lengths change or replacement font settings are given.
        /// </summary>
        internal override RefString Replace(string placeHolder, string newValue, ReplaceOptions m_ReplaceOption, System.Text.RegularExpressions.Regex regex0, Cell cell)
        {

            WorksheetCollection sheets = cell.InCells.Sheets;
            RichText tmpRs = null;
            if (m_ReplaceOption.RegexKey)
            {
                System.Text.RegularExpressions.Regex regex = regex0;

                // A caller-supplied regex is used as given; otherwise one is built from
                // placeHolder, case-insensitive unless CaseSensitive is set.
                if (regex == null)
                {
                    System.Text.RegularExpressions.RegexOptions regOption = System.Text.RegularExpressions.RegexOptions.None;

                    if (!m_ReplaceOption.CaseSensitive)
                    {
                        regOption |= System.Text.RegularExpressions.RegexOptions.IgnoreCase;
                    }
                    regex = new System.Text.RegularExpressions.Regex(placeHolder, regOption);
                }

                string value0 = regex.Replace(this.Value, newValue);

                // An unchanged result counts as no match, leaving tmpRs null.
                if (value0 == this.Value)
                {
                    value0 = null;
                }
                else
                {
                    int oldLength = Value.Length;
                    if (Count <= 0)
                    {
                        tmpRs = this;
                        tmpRs.Value = value0;
                    }
                    else
                    {
                        tmpRs = new RichText();
                        tmpRs.CopyAll(this, sheets);
                        tmpRs.Value = value0;
                        tmpRs.Count = 0;
                    }

                    // Regex mode keeps ranges at their old positions; it only trims or stretches
                    // the tail to fit the new length. Example: "abcdef" with (0,2),(2,4) becoming
                    // "xyz" leaves (0,2),(2,1); becoming "xy" drops (2,4) and sets (0,2) to cover
                    // both characters.
                    if (value0.Length != oldLength)
                    {
                        // Ranges are built against the old length because tmpRs.Value already
                        // holds the new text.
                        ArrayList ars = tmpRs.GetCharacters(sheets, oldLength,cell.GetRefStyle().Font);

                        tmpRs.m_CharsList = ars;
                        tmpRs.formatRuns = null;
                        for (int i = tmpRs.m_CharsList.Count - 1; i >= 0; i--)
                        {
                            FontSetting fs = (FontSetting)tmpRs.m_CharsList[i];
                            if (fs.m_StartIndex < value0.Length)
                            {
                                fs.m_Length = value0.Length - fs.m_StartIndex; 
                                break;
                            }
                            tmpRs.m_CharsList.RemoveAt(i);
                            
                        }
                    }
                }

            }
            else if (m_ReplaceOption.MatchEntireCellContents)
            {
                // PalString.Equals is given the ignore-case flag when CaseSensitive is off, so
                // only an exact match of the whole text is replaced.
                if (Aspose.Cells.Internal.Porting.PalString.Equals(Value, placeHolder, !m_ReplaceOption.CaseSensitive))
                {
                    string value0 = newValue;
                    int oldLength = Value.Length;
                    if (Count <= 0)
                    {
                        tmpRs = this;
                        tmpRs.Value = value0;
                    }
                    else
                    {
                        tmpRs = new RichText();
                        tmpRs.CopyAll(this, sheets);
                        tmpRs.Value = value0;
                        tmpRs.Count = 0;
                    }

                    // Replacement font settings, when given, replace all ranges for the new text;
                    // otherwise the tail is trimmed as in regex mode.
                    if (m_ReplaceOption._fontSettings != null)
                    {
                        tmpRs.CopyChars(m_ReplaceOption._fontSettings, sheets);
                    }
                    else if (value0.Length != oldLength)
                    {
                        ArrayList ars = tmpRs.GetCharacters(sheets, oldLength,cell.GetRefStyle().Font);

                        tmpRs.m_CharsList = ars;
                        tmpRs.formatRuns = null;
                        for (int i = tmpRs.m_CharsList.Count - 1; i >= 0; i--)
                        {
                            FontSetting fs = (FontSetting)tmpRs.m_CharsList[i];
                            if (fs.m_StartIndex < value0.Length)
                            {
                                fs.m_Length = value0.Length - fs.m_StartIndex;
                                break;
                            }
                            tmpRs.m_CharsList.RemoveAt(i);
                        }
                    }
                }
            }
            else
            {
                // Plain substring mode: both strings are upper-cased for a case-insensitive
                // search, so match positions found in tmpstring are used to copy text from
                // rsString.
                string rsString = this.Value;

                string tmpstring = m_ReplaceOption.CaseSensitive?rsString:rsString.ToUpper();
                string placeStr = m_ReplaceOption.CaseSensitive? placeHolder: placeHolder.ToUpper();
                int index = tmpstring.IndexOf(placeStr);

                int index0 = 0;

                // Ranges must be moved only when the replacement changes the length or carries its
                // own font settings; otherwise positions stay valid and formatRuns is kept.
                bool needCharacter = placeHolder.Length != newValue.Length || m_ReplaceOption.FontSettings != null;

                if (index > -1)
                {
                    System.Text.StringBuilder sb = new System.Text.StringBuilder(rsString.Length + (newValue.Length <= rsString.Length ? newValue.Length - rsString.Length : (newValue.Length - rsString.Length) << 2));
                    int startIndex = 0;
                    if (Count <= 0)
                    {
                        tmpRs = this;
                    }
                    else
                    {
                        tmpRs = new RichText();
                        tmpRs.CopyAll(this, sheets);
                        tmpRs.Count = 0;
                    }

                    if (needCharacter)
                    {
                        ArrayList ars = tmpRs.GetCharacters(sheets, rsString.Length, cell.GetRefStyle().Font); 

                        tmpRs.m_CharsList = ars;
                        tmpRs.formatRuns = null;
                    }

                    // Each pass appends the text before the match and the replacement, then
                    // adjusts ranges; index always refers to the original string, and Value is
                    // changed only after the loop.
                    while (true)
                    {
                        //append the value before place holder;
                        if (index > startIndex)
                        {
                            sb.Append(rsString, startIndex, index - startIndex);
                        }

                        sb.Append(newValue);

                        if (needCharacter)
                        {

                            // index0 is kept between matches, so the search for the range holding
                            // the match start resumes where the previous match left it.
                            for (; index0 < tmpRs.CharsList.Count; index0++)
                            {
                                FontSetting fs = (FontSetting)tmpRs.CharsList[index0];
                                if (index >= fs.m_StartIndex && index < fs.m_StartIndex + fs.Length)
                                {
                                    int index1 = index0;
                                    FontSetting tmpFs = fs;
                                    // Walks forward from the range holding the match start and
                                    // removes later ranges that the match covers completely,
                                    // stopping at the first range reaching past the match end.
                                    while (index + placeHolder.Length >= tmpFs.StartIndex + tmpFs.m_Length)
                                    {
                                        if (tmpFs != fs)
                                            tmpRs.CharsList.RemoveAt(index1);
                                        else
                                            index1++;
                                        if (index1 >= tmpRs.CharsList.Count)
                                            break;
                                        tmpFs = (FontSetting)tmpRs.CharsList[index1];
                                    }
                                    // If the match stays inside fs, fs just grows by the length
                                    // difference. Example: fs (0,10) and "ab" at 3 replaced by
                                    // "wxyz" gives fs (0,12).
                                    if (tmpFs == fs || index1 >= tmpRs.CharsList.Count)
                                    {
                                        fs.m_Length += newValue.Length - placeHolder.Length;
                                    }
                                    else
                                    {
                                        // The match spans into tmpFs: fs now ends right after the
                                        // replacement, and tmpFs keeps only its part after the
                                        // match and starts where fs ends.
                                        fs.m_Length = index - fs.m_StartIndex + newValue.Length;
                                        int nextLen = tmpFs.m_StartIndex + tmpFs.m_Length - (index  + placeHolder.Length);

                                        if (nextLen > 0)
                                        {
                                            tmpFs.m_StartIndex = fs.StartIndex + fs.m_Length;
                                            tmpFs.m_Length = nextLen;
                                        }
                                        else
                                        {
                                            tmpRs.m_CharsList.Remove(index1);
                                        }
                                    }

                                    // With replacement font settings, fs is cut at the match
                                    // start, or removed if the match starts at its start, and each
                                    // given setting is inserted shifted by the match position. A
                                    // StyleFlag that is null or has All set copies the setting
                                    // fully; otherwise Apply copies only the flagged parts.
                                    if (m_ReplaceOption._fontSettings != null)
                                    {
                                        int replaceStartPos = 0;
                                        if (fs.m_StartIndex != index)
                                        {
                                            fs.m_Length = index - fs.m_StartIndex;
                                            replaceStartPos = index;
                                            index1 = index0 + 1;
                                        }
                                        else
                                        {
                                            replaceStartPos = fs.m_StartIndex;
                                            tmpRs.CharsList.RemoveAt(index0);
                                            index1 = index0;
                                        }

                                        FontSetting tmpFont = null;
                                        for (int pos = 0; pos < m_ReplaceOption._fontSettings.Length; pos++)
                                        {
                                            FontSetting tmpFs0 = m_ReplaceOption._fontSettings[pos];
                                            StyleFlag tmpFlag = m_ReplaceOption._styleFlags == null ? null : m_ReplaceOption._styleFlags[pos];
                                            tmpFont = new FontSetting(tmpFs0.StartIndex + replaceStartPos, tmpFs0.Length, sheets);
                                            if (tmpFlag == null || tmpFlag.All)
                                            {
                                                tmpFont.Copy(tmpFs0, null);
                                            }
                                            else
                                            {
                                                if (m_CharsList != null && m_CharsList.Count <= 1)
                                                {
                                                    tmpFont.Font.Copy(cell.GetRefStyle().Font, null);
                                                }
                                                tmpFont.Apply(tmpFs0, tmpFlag,null);
                                            }
                                            tmpRs.CharsList.Insert(index1, tmpFont);
                                            index1++;
                                        }
                                        // If the given settings end before the replacement text
                                        // does, one more range, created without copying a font,
                                        // covers the remaining replacement characters.
                                        if (tmpFont.StartIndex + tmpFont.Length - replaceStartPos < newValue.Length)
                                        {
                                            FontSetting fs0 =new FontSetting(tmpFont.StartIndex +tmpFont.Length, newValue.Length - (tmpFont.StartIndex+tmpFont.Length - replaceStartPos), sheets);
                                            tmpRs.CharsList.Insert(index1, fs0);
                                            index1++;
                                        }
                                    }
                                    index1++;
                                    // Ranges after the match move by the length difference; index0
                                    // then jumps past them, which ends the range search for this
                                    // match.
                                    for (; index1 < tmpRs.m_CharsList.Count; index1++)
                                    {
                                        FontSetting nextfs = (FontSetting)tmpRs.CharsList[index1];
                                        nextfs.m_StartIndex += newValue.Length - placeHolder.Length;
                                    }
                                    index0 = index1;
                                }
                            }
                        }

                        // The next search starts after the match; a match ending at the string end
                        // stops the loop with nothing left to append.
                        startIndex = index + placeHolder.Length;

                        if (startIndex >= rsString.Length)
                            break;
                        index = tmpstring.IndexOf(placeStr, startIndex);
                        if (index < 0)
                        {
                            // With no further match the rest of the original text is appended
                            // once.
                            sb.Append(rsString, startIndex, rsString.Length - startIndex);
                            break;
                        }
                    }
                    tmpRs.Value = sb.ToString();
                }
            }
            return tmpRs;
        }

        /// <summary>
        /// Inserts text at index and widens the range that contains index, shifting all later
        /// ranges. Example: "abc" with (0,1),(1,2), inserting "XY" at 1, gives "aXYbc" with
        /// (0,1),(1,4).
        /// </summary>
        internal override RefString InsertText(int index, string text, Cell cell)
        {
            WorksheetCollection sheets = cell.InCells.Sheets;
            RichText tmpRs = null;
            if (Count <= 0)
            {
                tmpRs = this;
            }
            else
            {
                tmpRs = new RichText();
                tmpRs.CopyAll(this, sheets);
                tmpRs.Count = 0;
            }

            // The expanded ranges replace the runs, so the edit is applied to ranges only.
            ArrayList ars = tmpRs.GetCharacters(sheets, Value.Length,cell.GetRefStyle().Font);

            tmpRs.m_CharsList = ars;
            tmpRs.formatRuns = null;
            string value0 = Value.Insert(index, text);
            bool found = false;
            for (int i = 0; i < tmpRs.CharsList.Count; i++)
            {
                FontSetting fs = (FontSetting)tmpRs.CharsList[i];
                if (index >= fs.m_StartIndex && index < fs.m_StartIndex + fs.Length)
                {
                    found = true;
                    fs.m_Length += text.Length;
                    i++;
                    for (; i < tmpRs.CharsList.Count; i++) 
                    {
                        fs = (FontSetting)tmpRs.CharsList[i];
                        fs.m_StartIndex += text.Length;
                    }
                    break;
                }
            }
            // No range contains index when inserting at the end; then the last range grows if it
            // ends exactly at index. Example: inserting at 3 in "abc" turns (1,2) into (1,4).
            if (!found)
            {
                FontSetting fs = (FontSetting)tmpRs.CharsList[tmpRs.CharsList.Count - 1];
                if (fs.m_StartIndex + fs.Length == index)
                {
                    fs.m_Length += text.Length;
                }
            }
            // Value is set last, since the range search above uses the old positions.
            tmpRs.Value = value0;
            return tmpRs;
        }

        public override string ToString()
        {
            return "RichText: " + Value;
        }

        #endregion methods
    }

        /// <summary>
        /// Static helpers that normalize FontSetting ranges and pack them into format runs.
        /// </summary>
        class RichTextHelper
        {
            #region methods

            /// <summary>
            /// Builds a SortedList from start offset to font index, with later ranges overriding
            /// earlier ones, and then packs it into 4-byte records. Example: text length 10,
            /// cellFontIndex 0 and one range (2,3) in font 5 give {2:5, 5:0}, packed as records
            /// (2,5),(5,0), with no record for offset 0. Ranges without an internal font are
            /// skipped.
            /// </summary>
            internal static byte[] CreateFormatRuns(int cellFontIndex,string text, FontSetting[] charsList, WorksheetCollection sheets)
            {
                int index;
                System.Collections.SortedList mapl = new System.Collections.SortedList();

                for (int i = 0; i < charsList.Length; i++)
                {
                    FontSetting fs = charsList[i];

                    if (fs.GetInternalFont() == null)
                        continue;
                    
                    // FindFont is called on each range's internal font before fs.Font.FontIndex is
                    // read.
                    sheets.Fonts.FindFont(fs.GetInternalFont());
                    

                    // A range reaching the end of the text sets its start and removes all later
                    // keys, since nothing after it remains.
                    if (fs.StartIndex + fs.Length >= text.Length)
                    {
                        mapl[fs.StartIndex] = fs.Font.FontIndex;
                        index = mapl.IndexOfKey(fs.StartIndex);
                        while(mapl.Count -1 > index)
                        {
                            mapl.RemoveAt(mapl.Count -1);
                        }
                        continue;
                    }

                    mapl[fs.StartIndex] = fs.Font.FontIndex;

                    index = mapl.IndexOfKey(fs.StartIndex);

                    // If the new start is now the last key, the range's end maps to cellFontIndex
                    // so the text after it goes back to the cell font.
                    if (index == mapl.Count - 1)
                    {
                        mapl[fs.StartIndex + fs.Length] = cellFontIndex; // fill in with default font index.
                        continue;
                    }

                    // Keys inside the new range are dropped; when the following key lies past the
                    // range end, the dropped key's font moves to the range end so that later text
                    // keeps it.
                    for (int n = index + 1; n < mapl.Count - 1; n++)
                    {
                        int startIndex = (int)mapl.GetKey(n);
                        

                        if (startIndex < fs.StartIndex + fs.Length)
                        {
                            startIndex = (int)mapl.GetKey(n + 1);
                            if (startIndex <= fs.StartIndex + fs.Length)
                            {
                                mapl.RemoveAt(n);
                                n--;
                            }
                            else if (startIndex > fs.StartIndex + fs.Length)
                            {
                                mapl[fs.StartIndex + fs.Length] = mapl.GetByIndex(n);
                                mapl.RemoveAt(n);
                                break;
                            }
                        }
                        else if(startIndex > fs.StartIndex + fs.Length)
                        {
                            mapl[fs.StartIndex + fs.Length] = cellFontIndex; // fill in with default font index.
                        }
                        else break;
                    }
                }

                int runIndex = 0;
                int lastFontIndex = -10;

                byte[] runs = new byte[mapl.Count * 4];

                // Consecutive keys with the same font index collapse into one record, except a key
                // equal to the text length, which is always written.
                for (int i = 0; i < mapl.Count; i++)
                {
                    index = (int)mapl.GetKey(i);
                    int fontIndex = (int)mapl.GetByIndex(i);
                    if (fontIndex == lastFontIndex && index != text.Length)
                        continue;
                    
                    Array.Copy(BitConverter.GetBytes((ushort)index), 0, runs, runIndex,  2);
                    Array.Copy(BitConverter.GetBytes((ushort)fontIndex), 0, runs, runIndex + 2, 2);

                    runIndex += 4;
                    lastFontIndex = fontIndex;
                }

                // Merging can leave unused slots, so the array is trimmed to the records written.
                if (runIndex != runs.Length)
                {
                    byte[] tmp = new byte[runIndex];
                    Buffer.BlockCopy(runs, 0, tmp, 0, runIndex);
                    return tmp;
                }

                return runs;
            }

            /// <summary>
            /// Rebuilds charsList in place as adjacent ranges covering 0 to textLength. Boundaries
            /// are 0, textLength and every range start or end below textLength. For each interval,
            /// the first covering range is reused if it fits exactly or copied if not, and later
            /// covering ranges merge in through SetFontWithOption. Example: length 10 with
            /// (0,10,A),(3,2,B) gives (0,3) A, (3,2) A merged with B, and (5,5) A.
            /// </summary>
            internal static void ReConstructChararacters(ArrayList charsList, int textLength, Font font, bool isInShape)
            {
                ArrayList indexs = new ArrayList();

                indexs.Add(0);

                if (textLength != 0)
                    indexs.Add(textLength);



                for (int i = 0; i < charsList.Count; i++)
                {
                    FontSetting fs = (FontSetting)charsList[i];

                    if (!indexs.Contains(fs.StartIndex) && fs.StartIndex < textLength)
                        indexs.Add(fs.StartIndex);

                    if (!indexs.Contains(fs.StartIndex + fs.Length) && fs.StartIndex + fs.Length < textLength)
                        indexs.Add(fs.StartIndex + fs.Length);
                }

                indexs.Sort();

                Hashtable map = new Hashtable();
                System.Collections.ArrayList fslist = new System.Collections.ArrayList();

                for (int i = 0; i < indexs.Count - 1; i++)
                {
                    int start = (int)indexs[i];
                    int end = (int)indexs[i + 1];

                    // Intervals longer than the whole text are skipped.
                    if (end > start + textLength)
                        continue;
                    
                    FontSetting tmp=null;

                    bool applied = false;
                    for (int j = 0; j < charsList.Count; j++)
                    {
                        tmp = (FontSetting)charsList[j];

                        if (start >= tmp.StartIndex && end <= tmp.StartIndex + tmp.Length)
                        {
                            if (map.Contains(start))
                            {
                                ((FontSetting)map[start]).Font.SetFontWithOption(tmp.Font);
                            }
                            else if (start == tmp.StartIndex && end == tmp.StartIndex + tmp.Length)
                            {
                                fslist.Add(tmp);
                                map[start] = tmp;
                            }
                            else
                            {
                                FontSetting newFS = new FontSetting(start, end-start, tmp.Sheets);
                                if(tmp.m_Font != null)
                                    newFS.Font.Copy(tmp.Font,null);
                                fslist.Add(newFS);
                                map[start] = newFS;
                            }
                            applied = true;
                        }
                    }
                    // Intervals no range covers get a new range whose internal font is set to the
                    // given default font.
                    if (!applied)
                    {
                        FontSetting newFS = new FontSetting(start, end-start, font.Sheets);
                        newFS.SetInternalFont(font);
                        fslist.Add(newFS);
                    }
                }
                charsList.Clear();
                charsList.AddRange(fslist);
            }

            #endregion
        }

        /// <summary>
        /// Walks format-run records; MoveNext advances by 4 before any read, so the current record
        /// sits at mPos-4 and MoveNext must be called first.
        /// </summary>
        class RichTextRunsEnumerator : IEnumerator
        {
            readonly byte[] mRuns;
            readonly int mValueLength;
            int mPos = 0;

            internal RichTextRunsEnumerator(byte[] runs, int valueLength)
            {
                mRuns = runs;
                mValueLength = valueLength;
            }
            /// <summary>
            /// Returns true once per complete record while mPos is below the array length.
            /// </summary>
            public bool MoveNext()
            {
                if (mPos < mRuns.Length)
                {
                    mPos += 4;
                    return true;
                }
                return false;
            }

            public void Reset()
            {
                mPos = 0;
            }

            /// <summary>
            /// Returns the current record's font index, the same value as CurrentFontIndex.
            /// </summary>
            public object Current
            {

                get
                {
                    return BitConverter.ToUInt16(mRuns, mPos - 2);
                }
            }

            public int CurrentFontIndex
            {
                get
                {
                    return BitConverter.ToUInt16(mRuns, mPos-2);
                }
            }
            public int CurrentOffset
            {
                get { return BitConverter.ToUInt16(mRuns, mPos-4); }
            }

            /// <summary>
            /// Length runs up to the next record's offset, or to the text length for the last
            /// record. Example: records (0,3),(4,1) with text length 9 give lengths 4 and 5.
            /// </summary>
            public int CurrentLength
            {
                get { return (mPos < mRuns.Length ? BitConverter.ToUInt16(mRuns, mPos ) : mValueLength) - BitConverter.ToUInt16(mRuns, mPos - 4); }
            }
        }
}
