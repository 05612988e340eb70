/*
 * Turns the body of a Word binary document into text blocks placed on page items. The constructor
 * opens the package from a stream and attaches it to a session; BuildParagraphs then walks each
 * section, merging character-run and paragraph end positions into one ordered list of text
 * offsets. The text between neighbouring offsets becomes one run, styled by CreateRun from its
 * sprm character properties and added to the newest page. AddPage starts a page for each section
 * and for each one-character piece that matches a fixed string. Every run takes the current
 * position, which AddPage sets to the section's left and top margins.
 */
using System;
using System.Collections.Generic;
using System.IO;
using DraneZo.Text;

internal sealed class WordBodyParser {
    private SectionProperties2 sectionProperties;
    private StyledElement3 currentElement;
    private DocumentSaver2 saver = new DocumentSaver2();
    private DocumentSession session = new DocumentSession();
    private List<SizedItem> pages = new List<SizedItem>();
    /// <summary>
    /// Used for property index 0, out-of-range indexes and an all-zero colour flagged by 255 in its
    /// fourth byte.
    /// </summary>
    private ColorValue9 defaultColor = ColorValue9.Black;
    private TextMeasurer2 measurer = new TextMeasurer2();
    private System.Drawing.PointF position = new System.Drawing.PointF(0f, 0f);

    /// <summary>
    /// BuildParagraphs reads every table through the session, so the package must be attached here
    /// first.
    /// </summary>
    internal WordBodyParser(Stream stream) {
        saver.Open(stream);
        session.AttachPackage(saver);
    }

    /// <summary>
    /// Later runs go into the container made here; on a page break the same section records are
    /// reused, so the new page repeats the section's size and margins.
    /// </summary>
    internal void AddPage(RecordCollection2 records) {
        sectionProperties = new SectionProperties2(records);
        SizedItem page = new SizedItem(sectionProperties.GetPageWidth(), sectionProperties.GetPageHeight());
        currentElement = new StyledElement3();
        page.AddChild(currentElement);
        pages.Add(page);
        position = new System.Drawing.PointF(sectionProperties.GetLeftMargin(), sectionProperties.GetTopMargin());
    }

    /// <summary>
    /// Values 0 and 1 map directly, and above 1 only 129 counts as on: 1 and 129 give true, while
    /// 0, 128 and 255 give false.
    /// </summary>
    private static bool IsToggleOn(byte value) {
        bool result = false;
        if (value <= 1u) {
            switch (value) {
                case 1:
                    result = true;
                    break;
            }
        }
        else {
            switch (value) {
                case 129:
                    result = true;
                    break;
            }
        }
        return result;
    }

    /// <summary>
    /// Needs at least four bytes; for example bytes 0,0,0,255 give the default colour, while
    /// 0,0,0,0 give an explicit black.
    /// </summary>
    private ColorValue9 ReadColor(byte[] bytes) {
        byte red = bytes[0];
        byte green = bytes[1];
        byte blue = bytes[2];
        if (bytes[3] == 255 && red == 0 && green == 0 && blue == 0) {
            return defaultColor;
        }
        return new ColorValue9(red, green, blue);
    }

    private ColorValue9 GetIndexedColor(byte index) {
        // Indexes 1 to 16 map to a fixed RGB table; 0 and anything above 16 fall back to the
        // default colour.
        switch (index) {
            case 0:
                return defaultColor;
            case 1:
                return new ColorValue9(0, 0, 0);
            case 2:
                return new ColorValue9(0, 0, 255);
            case 3:
                return new ColorValue9(0, 255, 255);
            case 4:
                return new ColorValue9(0, 255, 0);
            case 5:
                return new ColorValue9(255, 0, 255);
            case 6:
                return new ColorValue9(255, 0, 0);
            case 7:
                return new ColorValue9(255, 255, 0);
            case 8:
                return new ColorValue9(255, 255, 255);
            case 9:
                return new ColorValue9(0, 0, 128);
            case 10:
                return new ColorValue9(0, 128, 128);
            case 11:
                return new ColorValue9(0, 128, 0);
            case 12:
                return new ColorValue9(128, 0, 128);
            case 13:
                return new ColorValue9(128, 0, 0);
            case 14:
                return new ColorValue9(128, 128, 0);
            case 15:
                return new ColorValue9(128, 128, 128);
            case 16:
                return new ColorValue9(192, 192, 192);
            default:
                return defaultColor;
        }
    }

    internal TextBlock2 CreateRun(string text, SizedItemList properties) {
        SprmOperation operation;
        ColorValue9 color = defaultColor;
        TextFont font;
        FontEntry2 fontEntry = null;
        float fontSize = 10f;
        System.Drawing.FontStyle style = System.Drawing.FontStyle.Regular;
        // Entries apply in order: a later colour, font or size entry overrides an earlier one,
        // while style bits are only added, so an off value never clears a bit.
        foreach (SprmEntry entry in properties.GetItems()) {
            operation = (SprmOperation)entry.GetSprm().ewso();
            switch (operation) {
                case SprmOperation.sprmCFBold:
                    if (IsToggleOn(entry.ToBytes()[0])) {
                        style |= System.Drawing.FontStyle.Bold;
                    }
                    break;
                case SprmOperation.sprmCFItalic:
                    if (IsToggleOn(entry.ToBytes()[0])) {
                        style |= System.Drawing.FontStyle.Italic;
                    }
                    break;
                case SprmOperation.sprmCFStrike:
                    if (IsToggleOn(entry.ToBytes()[0])) {
                        style |= System.Drawing.FontStyle.Strikeout;
                    }
                    break;
                case SprmOperation.sprmCCv:
                    color = ReadColor(entry.ToBytes());
                    break;
                case SprmOperation.sprmCIco:
                    color = GetIndexedColor(entry.ToBytes()[0]);
                    break;
                case SprmOperation.sprmCRgFtc0: {
                        // The index selects an entry in the session's font list; an index outside
                        // that list throws.
                        int fontIndex = BitConverter.ToInt16(entry.ToBytes(), 0);
                        fontEntry = session.GetTableWriter().dhqu().fzdi.cjfw()[fontIndex];
                        break;
                    }
                case SprmOperation.sprmCHps:
                    // The size is stored in half-points, so a value of 24 gives 12f.
                    fontSize = BitConverter.ToInt16(entry.ToBytes(), 0) / 2f;
                    break;
                // Underline entries are matched but have no effect.
                case SprmOperation.sprmCKul:
                    break;
            }
        }
        if (fontEntry != null) {
            font = FontConfiguration.GetInstance().CreateFormat(fontEntry.GetPrimaryName(), fontSize, style);
        }
        else {
            // Without a font entry, a fixed face name is used at the parsed size and style.
            font = FontConfiguration.GetInstance().CreateFormat(StringDecoder2.GetString(1580727311), fontSize, style);
        }
        // The same colour fills both colour arguments, and the block's size comes from measuring
        // the text in the chosen font.
        return new TextBlock2(font, color, color, position, text, measurer.MeasureString(text, font), 0f);
    }

    private static string NormalizeLineBreaks(string text) {
        return text.Replace(StringDecoder2.GetString(1580709212), StringDecoder2.GetString(1580726710));
    }

    internal List<SizedItem> BuildParagraphs() {
        // Both indexes start at 1 because entry i of each end array closes the run whose
        // properties are at i - 1; they persist across sections.
        int charRunIndex = 1;
        int paragraphIndex = 1;
        long start = 0L;
        for (int section = 0; section < session.GetFontWriter().bwkm().Count; section++) {
            AddPage(session.GetFontWriter().bwkm()[section]);
            List<long> boundaries = new List<long>();
            List<int> charPropertyIndexes = new List<int>();
            List<int> paragraphPropertyIndexes = new List<int>();
            boundaries.Add(start);
            // The section-end array has one more entry than there are sections, so entry section +
            // 1 ends this section.
            long sectionEnd = session.GetFontWriter().bwkn()[section + 1];
            long charRunEnd;
            long paragraphEnd;
            while (true) {
                charRunEnd = session.GetTableWriter().dhqr()[charRunIndex];
                paragraphEnd = session.GetBodyWriter().cfei()[paragraphIndex];
                charPropertyIndexes.Add(session.GetTableWriter().dhqs()[charRunIndex - 1]);
                paragraphPropertyIndexes.Add(session.GetBodyWriter().cfej()[paragraphIndex - 1]);
                // Each pass records the current run's and paragraph's property indexes, one pair
                // per segment, and stops once both reach the section end.
                if (sectionEnd <= charRunEnd && sectionEnd <= paragraphEnd) {
                    break;
                }
                // Whichever boundary comes first becomes the next cut; for example, with section
                // end 10, run ends 4 and 10 and paragraph ends 6 and 10, the offsets become 0, 4,
                // 6 and then 10.
                if (charRunEnd < paragraphEnd) {
                    start = charRunEnd;
                    charRunIndex++;
                }
                else if (charRunEnd > paragraphEnd) {
                    start = paragraphEnd;
                    paragraphIndex++;
                }
                else {
                    start = charRunEnd;
                    charRunIndex++;
                    paragraphIndex++;
                }
                boundaries.Add(start);
            }
            // A run or paragraph ending exactly at the section end is finished, so the next
            // section starts at the next one.
            if (sectionEnd == charRunEnd) {
                charRunIndex++;
            }
            if (sectionEnd == paragraphEnd) {
                paragraphIndex++;
            }
            start = sectionEnd;
            boundaries.Add(start);
            for (int i = 0; i < boundaries.Count - 1; i++) {
                // Offsets are narrowed to int for the string table lookup.
                string text = NormalizeLineBreaks(session.GetStringTable().ckkc((int)boundaries[i], (int)(boundaries[i + 1] - boundaries[i])));
                // A single character that matches the fixed string starts a new page instead of
                // becoming a run.
                if (text.Length == 1 && text == StringDecoder2.GetString(1580726347)) {
                    AddPage(session.GetFontWriter().bwkm()[section]);
                }
                else {
                    // The returned block goes into the run container of the newest page.
                    currentElement.AddChild(CreateRun(text, session.GetTableWriter().dhqt()[charPropertyIndexes[i]]));
                }
            }
        }
        return pages;
    }
}
