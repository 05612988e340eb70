/*
 * Parses an XML header/footer description from an XmlTokenReader into SheetDrawingLoader objects
 * registered in context.HeaderFooters, turning each section into one string of formatting codes.
 * ParseDocument walks top-level elements and hands matching ones to ReadHeaderFooter, which fills
 * up to four groups of three sections through ReadSections and ReadSection. ReadText gathers text
 * and recurses into nested text elements, while ReadFontSpan and AppendFontChange emit codes when
 * the font changes. The reader and the last span's font live in fields that all these methods
 * share, so calls on one instance must not overlap.
 */
using System;
using System.Text;
using Aspose.Cells;

////////////////////////////////////////////////////////////////////////////////////////////////////
///<summary>
/// Parser to read header and footer.
///</summary>
internal sealed class FormattedTextReader
{
    private WorkbookContext2 context;
    /// <summary>
    /// Set by ParseDocument and used by every other method, so ParseDocument must be the entry
    /// point.
    /// </summary>
    private XmlTokenReader reader;
    /// <summary>
    /// Font of the most recent span; AppendFontChange compares against it to emit only differences,
    /// and it is reset to null at the start of each group and section.
    /// </summary>
    private Font currentFont;

    internal FormattedTextReader(WorkbookContext2 context)
    {
        this.context = context;
    }

    [BoolFlag(true)]
    internal void ParseDocument(XmlTokenReader reader)
    {
        this.reader = reader;
        // An empty element has no children to visit, so it is skipped and nothing is registered.
        if (reader.IsEmptyElement())
        {
            reader.SkipElementContent();
            return;
        }
        reader.Read();
        // Loops over child start elements; only one element name is parsed further, and the others
        // are skipped with their content.
        while (DocumentHelpers.AdvanceToStart(reader))
        {
            if (reader.GetQualifiedName() == StringTable.GetString(-301305358))
            {
                ReadHeaderFooter();
            }
            else
            {
                reader.SkipElementContent();
            }
        }
    }

    [BoolFlag(true)]
    private void ReadHeaderFooter()
    {
        if (reader.IsEmptyElement())
        {
            reader.SkipElementContent();
            return;
        }
        SheetDrawingLoader setup = new SheetDrawingLoader();
        string name;
        if (reader.HasAttributes())
        {
            // Either of two attribute names fills Id, and if both appear the later one wins.
            // ResetToRoot returns the reader from the attributes to the element before its
            // children are read.
            while (reader.MoveToNextAttribute())
            {
                name = reader.GetQualifiedName();
                if (name == StringTable.GetString(-301357850))
                {
                    setup.Name = reader.ReadValueString();
                }
                else if (name == StringTable.GetString(-301305376) || name == StringTable.GetString(-301305399))
                {
                    setup.Id = reader.ReadValueString();
                }
            }
            reader.ResetToRoot();
        }
        // The object is registered before its children are read, so the sections filled below end
        // up in the registered instance.
        context.HeaderFooters.Add(setup.Name, setup);
        reader.Read();
        while (DocumentHelpers.AdvanceToStart(reader))
        {
            // Cleared for each child, so font codes from one group never carry into the next.
            currentFont = null;
            name = reader.GetQualifiedName();
            if (name == StringTable.GetString(-301241481))
            {
                // Each group gets a three-slot array on first use; a repeated group element reuses
                // it and overwrites only the slots it sets.
                if (setup.FirstSections == null)
                {
                    setup.FirstSections = new string[3];
                }
                ReadSections(setup.FirstSections);
            }
            else if (name == StringTable.GetString(-301305550))
            {
                if (setup.ThirdSections == null)
                {
                    setup.ThirdSections = new string[3];
                }
                // Only the third and fourth groups record a flag. It is set only when ReadSections
                // returns true: the element had content and its flag attribute, if present, did
                // not read as false.
                if (ReadSections(setup.ThirdSections))
                {
                    setup.HasThirdSections = true;
                }
            }
            else if (name == StringTable.GetString(-301241570))
            {
                if (setup.SecondSections == null)
                {
                    setup.SecondSections = new string[3];
                }
                ReadSections(setup.SecondSections);
            }
            else if (name == StringTable.GetString(-301305568))
            {
                if (setup.FourthSections == null)
                {
                    setup.FourthSections = new string[3];
                }
                if (ReadSections(setup.FourthSections))
                {
                    setup.HasFourthSections = true;
                }
            }
            else
            {
                reader.SkipElementContent();
            }
        }
    }

    private bool ReadSections(string[] sections)
    {
        // True by default; an empty element returns false, and an attribute can override the
        // default.
        bool result = true;
        if (reader.IsEmptyElement())
        {
            reader.SkipElementContent();
            return false;
        }
        if (reader.HasAttributes())
        {
            while (reader.MoveToNextAttribute())
            {
                if (reader.GetQualifiedName() == StringTable.GetString(-301255878))
                {
                    result = reader.ReadValueBool(true);
                }
            }
            reader.ResetToRoot();
        }
        StringBuilder text = new StringBuilder();
        currentFont = null;
        reader.Read();
        while (DocumentHelpers.AdvanceToStart(reader))
        {
            string name = reader.GetQualifiedName();
            if (name == StringTable.GetString(-301351551))
            {
                if (reader.HasAttributes())
                {
                    while (reader.MoveToNextAttribute())
                    {
                        if (reader.GetQualifiedName() == StringTable.GetString(-301333610))
                        {
                            // The value is read only to advance the reader and is not used, so the
                            // ReadText below runs without a font change.
                            reader.ReadValueString();
                        }
                    }
                    reader.ResetToRoot();
                }
                ReadText(text);
            }
            else if (name == StringTable.GetString(-301225878))
            {
                ReadText(text);
            }
            else if (name == StringTable.GetString(-301305578))
            {
                // Section elements map to slots 0, 2 and 1 in the order they are tested, whatever
                // their order in the document.
                ReadSection(sections, 0);
            }
            else if (name == StringTable.GetString(-301305596))
            {
                ReadSection(sections, 2);
            }
            else if (name == StringTable.GetString(-301305495))
            {
                ReadSection(sections, 1);
            }
            else
            {
                reader.SkipElementContent();
            }
        }
        // Loose text collected directly under the group goes into the middle slot after all
        // children are read. When that text is non-empty, it replaces whatever the slot-1 section
        // element stored.
        if (text.Length != 0)
        {
            sections[1] = text.ToString();
        }
        return result;
    }

    [BoolFlag(true)]
    private void ReadSection(string[] sections, int index)
    {
        if (reader.IsEmptyElement())
        {
            reader.SkipElementContent();
            return;
        }
        // Each section starts with a fresh text buffer and no font; its text elements are joined
        // by newlines.
        StringBuilder text = new StringBuilder();
        currentFont = null;
        reader.Read();
        while (DocumentHelpers.AdvanceToStart(reader))
        {
            string name = reader.GetQualifiedName();
            if (name == StringTable.GetString(-301351551))
            {
                ReadFontSpan(text);
            }
            else if (name == StringTable.GetString(-301225878))
            {
                if (text.Length != 0)
                {
                    text.Append('\n');
                }
                ReadText(text);
            }
            else
            {
                reader.SkipElementContent();
            }
        }
        // An empty section leaves the slot as it was, which is null in a new array.
        if (text.Length != 0)
        {
            sections[index] = text.ToString();
        }
    }

    private void ReadFontSpan(StringBuilder text)
    {
        // Without the id attribute the font is null, so a span after a styled span emits the
        // previous font's style codes through AppendFontChange.
        string fontId = null;
        if (reader.HasAttributes())
        {
            while (reader.MoveToNextAttribute())
            {
                if (reader.GetQualifiedName() == StringTable.GetString(-301333610))
                {
                    fontId = reader.ReadValueString();
                }
            }
            reader.ResetToRoot();
        }
        Font font = null;
        if (fontId != null)
        {
            font = (Font)context.Styles.FontsById[fontId];
        }
        AppendFontChange(currentFont, font, text);
        // currentFont is not restored when the span ends, so the next span is compared with this
        // one rather than with the font before it.
        currentFont = font;
        ReadText(text);
    }

    [BoolFlag(true)]
    private void ReadText(StringBuilder text)
    {
        if (reader.IsEmptyElement())
        {
            reader.SkipElementContent();
            return;
        }
        reader.Read();
        // Reads mixed content until the element's end tag. Non-element nodes are appended as text;
        // elements are mapped to codes or recursed into.
        while (reader.GetNodeType() != NodeKind2.EndElement)
        {
            reader.MoveToContent();
            if (reader.GetNodeType() != NodeKind2.Element)
            {
                // A fixed substitution from the string table is applied to every text node before
                // it is appended.
                string value = reader.GetValue().Replace(StringTable.GetString(-301358165), StringTable.GetString(-301305507));
                // If the text starts with a digit and the buffer ends in '&' followed only by
                // digits, a space keeps the digit out of that code. For example, buffer '&12' plus
                // text '3 pages' gives '&12 3 pages' rather than '&123 pages'. A buffer of digits
                // with no '&', or one ending in a non-digit, gets no space.
                if (value.Length >= 1 && value[0] >= '0' && value[0] <= '9')
                {
                    bool followsCode = false;
                    for (int i = text.Length - 1; i >= 0; i--)
                    {
                        if (text[i] == '&')
                        {
                            followsCode = true;
                            break;
                        }
                        if (text[i] < '0' || text[i] > '9')
                        {
                            break;
                        }
                    }
                    if (followsCode)
                    {
                        text.Append(' ');
                    }
                }
                text.Append(value);
                reader.SkipElementContent();
                continue;
            }

            string name = reader.GetQualifiedName();
            if (name == StringTable.GetString(-301225878))
            {
                // A newline separates consecutive nested text elements but is never written before
                // the first content.
                if (text.Length != 0)
                {
                    text.Append('\n');
                }
                ReadText(text);
            }
            else if (name == StringTable.GetString(-301305516))
            {
                // Each of these five elements maps to a fixed code string; any content they have
                // is skipped.
                text.Append(StringTable.GetString(-301304167));
                reader.SkipElementContent();
            }
            else if (name == StringTable.GetString(-301304134))
            {
                text.Append(StringTable.GetString(-301304176));
                reader.SkipElementContent();
            }
            else if (name == StringTable.GetString(-301334235))
            {
                text.Append(StringTable.GetString(-301304177));
                reader.SkipElementContent();
            }
            else if (name == StringTable.GetString(-301425420))
            {
                text.Append(StringTable.GetString(-301304186));
                reader.SkipElementContent();
            }
            else if (name == StringTable.GetString(-301406203))
            {
                text.Append(StringTable.GetString(-301304067));
                reader.SkipElementContent();
            }
            else if (name == StringTable.GetString(-301304151))
            {
                bool flag = false;
                if (reader.HasAttributes())
                {
                    while (reader.MoveToNextAttribute())
                    {
                        if (reader.GetQualifiedName() == StringTable.GetString(-301255878))
                        {
                            // Only whether the attribute value contains a fixed substring matters;
                            // it selects between two codes.
                            flag = reader.ValueContains(StringTable.GetString(-301304076));
                        }
                    }
                    reader.ResetToRoot();
                }
                if (flag)
                {
                    text.Append(StringTable.GetString(-301304095));
                }
                else
                {
                    text.Append(StringTable.GetString(-301304104));
                }
                reader.SkipElementContent();
            }
            else if (name == StringTable.GetString(-301351551))
            {
                ReadFontSpan(text);
            }
            else
            {
                reader.SkipElementContent();
            }
        }
        // Moves past the end element so the caller's loop continues with the next sibling.
        reader.SkipNode();
    }

    private void AppendFontChange(Font previous, Font next, StringBuilder text)
    {
        if (previous == null && next == null)
        {
            return;
        }
        // When starting from no font, the name is written only if it differs from the workbook's
        // default font name, and the size only if it was explicitly modified. All of next's style
        // codes follow.
        if (previous == null)
        {
            if (next.Name != context.Workbook.Worksheets.GetDefaultFont().Name)
            {
                text.Append(StringTable.GetString(-301304105));
                text.Append(next.Name);
                text.Append('"');
            }
            if (next.IsModified(StyleModifyFlag.FontSize))
            {
                text.Append('&');
                text.Append(NumberFormatter.Format(next.Size));
            }
            AppendStyleCodes(next, text);
            return;
        }
        // Ending a styled run with no new font re-emits the previous font's style codes; below,
        // bold, italic and strikeout use the same code when they are switched off and on.
        if (next == null)
        {
            AppendStyleCodes(previous, text);
            return;
        }
        // Identical fonts add nothing. Otherwise, codes for styles the previous font had and next
        // lacks come first, in the reverse of the order in which new styles are opened. Name and
        // size follow, then newly gained styles.
        if (previous.IsSameAs(next))
        {
            return;
        }
        if (previous.IsSubscript && !next.IsSubscript)
        {
            text.Append(StringTable.GetString(-301304304));
        }
        if (previous.IsSuperscript && !next.IsSuperscript)
        {
            text.Append(StringTable.GetString(-301304295));
        }
        if (previous.IsStrikeout && !next.IsStrikeout)
        {
            text.Append(StringTable.GetString(-301304286));
        }
        // A changed underline writes the previous underline's code and then the new one's; a type
        // without a code adds nothing.
        if (previous.Underline != next.Underline)
        {
            AppendUnderline(previous.Underline, text);
        }
        if (previous.IsItalic && !next.IsItalic)
        {
            text.Append(StringTable.GetString(-301304123));
        }
        if (previous.IsBold && !next.IsBold)
        {
            text.Append(StringTable.GetString(-301304114));
        }
        if (previous.Name != next.Name)
        {
            text.Append(StringTable.GetString(-301304105));
            text.Append(next.Name);
            text.Append('"');
        }
        if (previous.Size != next.Size)
        {
            text.Append('&');
            text.Append(NumberFormatter.Format(next.Size));
        }
        if (next.IsItalic && !previous.IsItalic)
        {
            text.Append(StringTable.GetString(-301304123));
        }
        if (next.IsBold && !previous.IsBold)
        {
            text.Append(StringTable.GetString(-301304114));
        }
        if (next.Underline != previous.Underline)
        {
            AppendUnderline(next.Underline, text);
        }
        if (next.IsStrikeout && !previous.IsStrikeout)
        {
            text.Append(StringTable.GetString(-301304286));
        }
        if (next.IsSubscript && !previous.IsSubscript)
        {
            text.Append(StringTable.GetString(-301304295));
        }
        if (next.IsSuperscript && !previous.IsSuperscript)
        {
            text.Append(StringTable.GetString(-301304304));
        }
        // Color is written whenever next marks its color as modified, even if previous had the
        // same color.
        if (next.IsModified(StyleModifyFlag.FontColor))
        {
            text.Append('&');
            text.Append(ConversionHelper.ColorToRgbString(next.Color));
        }
    }

    /// <summary>
    /// Writes codes for each style set on the font in a fixed order: bold, italic, underline,
    /// strikeout, subscript, superscript.
    /// </summary>
    private static void AppendStyleCodes(Font font, StringBuilder text)
    {
        if (font.IsBold)
        {
            text.Append(StringTable.GetString(-301304114));
        }
        if (font.IsItalic)
        {
            text.Append(StringTable.GetString(-301304123));
        }
        AppendUnderline(font.Underline, text);
        if (font.IsStrikeout)
        {
            text.Append(StringTable.GetString(-301304286));
        }
        if (font.IsSubscript)
        {
            text.Append(StringTable.GetString(-301304295));
        }
        if (font.IsSuperscript)
        {
            text.Append(StringTable.GetString(-301304304));
        }
    }

    private static void AppendUnderline(FontUnderlineType underline, StringBuilder text)
    {
        // Single and Accounting share one code, and Double and DoubleAccounting share another; any
        // other underline value writes nothing.
        switch (underline)
        {
            case FontUnderlineType.Single:
            case FontUnderlineType.Accounting:
                text.Append(StringTable.GetString(-301304260));
                break;
            case FontUnderlineType.Double:
            case FontUnderlineType.DoubleAccounting:
                text.Append(StringTable.GetString(-301304277));
                break;
        }
    }
}
