/*
 * A renderer that always reports forms as enabled, and writes text blocks and form fields into PDF
 * pages. VisitZkg works out a text matrix and a font resource name, then draws through DrawText.
 * DrawText shapes the text where needed, splits it into runs with SplitText and emits one text
 * segment per run. The font resource name comes from a per-page cache, or from matching the form's
 * field resources against the current page's font map. EnterEos moves to the next page and drops
 * the font map and name cache, so both always belong to the page at pageIndex.
 */
using System.Collections.Generic;
using DraneZo;
using DraneZo.Annotations;
using DraneZo.Forms;
using DraneZo.Text;
using drawing = System.Drawing;

internal sealed class FormFieldBuilder : PdfHtmlRenderer
{
    private INamedValueMap fieldResources;

    private IDocumentNodeMap fontMap;

    /// <summary>
    /// Keyed by the font's integer identity value. ResolveFontResourceName fills it and EnterEos
    /// clears it, so a name found on one page is never reused on another.
    /// </summary>
    private readonly Dictionary<int, string> fontNameCache = new Dictionary<int, string>();

    /// <summary>
    /// Counter for generated field names; it is never reset, so numbering carries on across pages.
    /// </summary>
    private int nextFieldIndex = 1;

    /// <summary>
    /// Index into Document.Pages that GetFontMap uses; it only moves forward, once per EnterEos.
    /// </summary>
    private int pageIndex;

    public FormFieldBuilder(DraneZo.Document document)
        : base(document)
    {
    }

    public override bool IsFormsEnabled()
    {
        return true;
    }

    public override void EnableForms(bool enabled)
    {
        base.EnableForms(enabled);
    }

    public override void EnterEos(SizedItem item)
    {
        base.EnterEos(item);
        // Calls the base first, then advances the page. Clearing fontMap makes the next GetFontMap
        // call read the new page's resources instead of the old page's.
        pageIndex++;
        fontMap = null;
        fontNameCache.Clear();
    }

    /// <summary>
    /// Walks the text with a running x. Characters up to 255 build up in a buffer. A character
    /// above 255 first flushes the buffer as one part at the buffer's start, then becomes a
    /// single-character part of its own. For example, "ab€c" gives "ab" at x, then "€" at x plus
    /// the width of "ab", then "c" after that. The result is true only if a buffered run was
    /// flushed ahead of a wide character; the final flush does not set it.
    /// </summary>
    private bool SplitText(string text, float x, PdfFontMeasure measure, out List<string> parts, out List<float> positions)
    {
        // If the font container's name matches the decoded string, wide characters are emitted as
        // they are. Otherwise each is mapped through the style source's table.
        bool isRawText = measure.CurrentFont().hleb().GetContainer().GetName().Equals(StringDecoder2.GetString(1580228608));
        System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
        parts = new List<string>();
        positions = new List<float>();
        bool result = false;
        float start = x;
        int i = 0;
        while (i < text.Length)
        {
            if (text[i] > 255)
            {
                if (stringBuilder.Length > 0)
                {
                    parts.Add(stringBuilder.ToString());
                    positions.Add(start);
                    // By this point x already includes the buffered widths, so the wide character
                    // starts where the buffered run ends.
                    start = x;
                    stringBuilder.Length = 0;
                    result = true;
                }
                if (isRawText)
                {
                    parts.Add(text[i].ToString());
                }
                else
                {
                    // Indexes the style source's table by the character code, so the table must
                    // cover every code above 255 that occurs.
                    char mapped = (char)measure.GetStyleSource().gyqs()[text[i]];
                    parts.Add(mapped.ToString());
                }
                positions.Add(start);
                // Wide characters are measured with the font's MeasureText at the current size;
                // narrow ones use MeasureStringWidth.
                x += measure.GetFont().MeasureText(text[i].ToString(), measure.GetSize());
                start = x;
            }
            else
            {
                stringBuilder.Append(text[i].ToString());
                x += PdfFontMeasure.MeasureStringWidth((TextFont)measure, text[i].ToString());
            }
            i++;
        }
        if (stringBuilder.Length > 0)
        {
            parts.Add(stringBuilder.ToString());
            positions.Add(start);
        }
        return result;
    }

    private void DrawText(string text, float x, float y, PdfFontMeasure measure, string resourceName, Color color, TransformMatrix4 matrix)
    {
        // Shaping runs before SplitText, so the runs and their positions follow the shaped text,
        // not the input.
        if (ArabicShaper3.fygt(text))
        {
            TextTransformer transformer = TextTransformer.Create(text);
            if (transformer != null)
            {
                text = transformer.__nabce061c864cc142180ba4b9(text, false, TextEditOptions.LanguageTransformation.Default);
            }
        }
        SplitText(text, x, measure, out var parts, out var positions);
        for (int i = 0; i < parts.Count; i++)
        {
            // Each run gets its own text segment, placed at its own x from SplitText on the shared
            // baseline y.
            TextSegment3 segment = TextWriter.hlom().gxaj().bxmw(measure.CurrentFont(), true);
            segment.GetGraphicsState().gdua(measure.GetSize());
            segment.PositionText(positions[i], y, CoordinateOrigin.BaseLine);
            // The six matrix components are passed in the order ffsw, ffsx, ffsy, ffsz, ffta,
            // fftb.
            segment.ApplyMatrix(new double[6]
            {
                matrix.ffsw(),
                matrix.ffsx(),
                matrix.ffsy(),
                matrix.ffsz(),
                matrix.ffta(),
                matrix.fftb()
            });
            segment.SetSourceText(PdfObjectFactory.CreateStringObjectWithFlag(parts[i], (DocumentContext)measure.CurrentFont().hlef(), true));
            segment.ApplyStyleChange(measure.CurrentFont().hlef(), resourceName, false);
            // Bold and Italic are checked as flags and applied in one call, because each
            // ApplyFontStyle call replaces the previous style; bold-italic thus applies both.
            FontStyles styles = FontStyles.Regular;
            if ((measure.GetStyle() & drawing::FontStyle.Bold) != 0)
            {
                styles |= FontStyles.Bold;
            }
            if ((measure.GetStyle() & drawing::FontStyle.Italic) != 0)
            {
                styles |= FontStyles.Italic;
            }
            if (styles != FontStyles.Regular)
            {
                segment.ApplyFontStyle(styles);
            }
            segment.SetFillColor(TextState.hmjq(color), 1.0);
            // Both the page's content builder and the text writer's object are passed to
            // ResourceTracker once per run.
            ResourceTracker.gxhk(CurrentPage.hjxy.CreateA() as ContentStreamBuilder);
            ResourceTracker.gxhk(TextWriter.hlom().gxaj());
        }
    }

    public override void VisitZkg(TextBlock2 block)
    {
        TransformMatrix4 matrix;
        // Negates the third and fourth components of the block's matrix. With no matrix, the
        // default (1, 0, 0, -1, 0, 0) is what that negation gives for the identity (1, 0, 0, 1, 0,
        // 0).
        if (block.GetTree() != null)
        {
            TransformMatrix4 tree = block.GetTree();
            matrix = new TransformMatrix4(tree.ffsw(), tree.ffsx(), -tree.ffsy(), -tree.ffsz(), tree.ffta(), tree.fftb());
        }
        else
        {
            matrix = new TransformMatrix4(1f, 0f, 0f, -1f, 0f, 0f);
        }
        float x = block.GetLocation().X;
        float y = block.GetLocation().Y;
        PdfFontMeasure measure = (PdfFontMeasure)block.GetFont();
        // On a cache miss the name is resolved; it can come back null, and null is then passed on
        // as the resource name. Only successful lookups are cached, so a failed one is tried again
        // for the next block.
        if (!fontNameCache.TryGetValue(measure.CurrentFont().hlef().__n36ed031f86baed71a7a0b0b7(), out var resourceName))
        {
            resourceName = ResolveFontResourceName(measure.CurrentFont().hlef());
        }
        Color color = Color.FromRgb(block.GetTransform().ggdj());
        // A zero tolerance draws the text in one call. Otherwise each character is drawn on its
        // own and x moves by its width plus the tolerance: with tolerance 2, the second character
        // starts at x + width(first) + 2.
        if (block.GetTolerance().Equals(0f))
        {
            DrawText(block.GetText(), x, y, measure, resourceName, color, matrix);
            return;
        }
        string text = block.GetText();
        for (int i = 0; i < text.Length; i++)
        {
            char ch = text[i];
            DrawText(ch.ToString(), x, y, measure, resourceName, color, matrix);
            x += (float)measure.CurrentFont().hlef().MeasureText(ch.ToString(), measure.GetSize()) + block.GetTolerance();
        }
    }

    /// <summary>
    /// Takes the first field-resource key whose entry has a Wav value with the same identity as the
    /// font. It falls back to an empty name when there are no resources or nothing matches.
    /// </summary>
    protected override DefaultAppearance CreateDefaultAppearance(DraneZo.Text.Font font, float size, drawing::Color color)
    {
        string text = string.Empty;
        INamedValueMap resources = GetFieldResources();
        if (resources != null)
        {
            foreach (string item in resources.Keys())
            {
                IStreamObject entry = resources[item];
                if (entry.HasWav() && font.hlef().__n36ed031f86baed71a7a0b0b7() == entry.GetWav().__n36ed031f86baed71a7a0b0b7())
                {
                    text = item;
                    break;
                }
            }
        }
        return new DefaultAppearance(text, size, color);
    }

    protected override void ConfigureRadioOption(RadioButtonOptionField option)
    {
        option.Border = new DraneZo.Annotations.Border(option);
        option.hhxc((pvb)1);
        option.Border.Width = 1;
        option.Characteristics.Border = drawing::Color.Transparent;
    }

    protected override DraneZo.Text.Font GetFormFont(TextFont font)
    {
        return ((PdfFontMeasure)font).CurrentFont();
    }

    protected override void AddFieldToForm(Form form, Field field, int pageNumber, Element2 element)
    {
        string text = element.GetLabel();
        // Unlabelled fields are named with the decoded prefix plus the counter, so they become
        // prefix1, prefix2 and so on in the order they are added.
        if (string.IsNullOrEmpty(text))
        {
            string prefix = StringDecoder2.GetString(1580565539);
            int index = nextFieldIndex;
            nextFieldIndex = index + 1;
            text = prefix + index.ToString();
        }
        form.Add(field, text, pageNumber);
        // When the element's resource under the decoded key has the decoded value, bit 2 is ORed
        // into the field's existing flags entry (for example 4 becomes 6), written back, and a
        // second entry is removed if present.
        if (element.GetResources().eqvt(StringDecoder2.GetString(1580916762)) && element.GetResources()[StringDecoder2.GetString(1580916762)] == StringDecoder2.GetString(1580726572))
        {
            int flags = 2;
            if (field.heam().ContainsKey(StringDecoder2.GetString(1581219054)))
            {
                flags |= field.heam().GetChild(StringDecoder2.GetString(1581219054)).GetSm().IntValue();
            }
            field.heam().AddChild(StringDecoder2.GetString(1581219054), new NumericValue4(flags));
            if (field.heam().ContainsKey(StringDecoder2.GetString(1581216291)))
            {
                field.heam().RemoveChild(StringDecoder2.GetString(1581216291));
            }
        }
    }

    protected override string GetRadioGroupName(VisitorAcceptor2 acceptor)
    {
        return acceptor.GetDescription();
    }

    private INamedValueMap GetFieldResources()
    {
        // The result is cached only when Form.hhsq returns non-null; a null result is fetched
        // again on each call.
        if (fieldResources == null)
        {
            fieldResources = Form.hhsq(Document);
        }
        return fieldResources;
    }

    private IDocumentNodeMap GetFontMap()
    {
        if (fontMap == null)
        {
            // Finds the page box that owns the decoded key and reads its entry under that key. If
            // the entry lacks Osu, null is returned and nothing is cached, so later calls try
            // again.
            IStreamObject entry = (Document.Pages[pageIndex].hjxy.__n5fec31c1d8b52bf0bb64d73d() as PageBoxes).FindOwner(StringDecoder2.GetString(1580206073)).__na9da9eac0c02df734c1add76()[StringDecoder2.GetString(1580206073)];
            if (!entry.HasOsu())
            {
                return null;
            }
            INamedValueMap map = entry.__na9da9eac0c02df734c1add76();
            fontMap = PdfObjectFactory.CreateGraphicsState(map);
        }
        return fontMap;
    }

    protected override void ConfigureWidget(Element2 element, WidgetAnnotation widget)
    {
        // A widget whose element is not visible is made read-only.
        widget.ReadOnly = !element.IsVisible();
    }

    private string ResolveFontResourceName(IFontHost font)
    {
        if (GetFieldResources() == null)
        {
            return null;
        }
        INamedValueMap resources = GetFieldResources();
        foreach (string key in resources.Keys())
        {
            IStreamObject entry = resources[key];
            if (!entry.HasWav() || font.__n36ed031f86baed71a7a0b0b7() != entry.GetWav().__n36ed031f86baed71a7a0b0b7())
            {
                continue;
            }
            // PdfFontWrapper and SpectrumChannel entries are cast to FontResource. Any other entry
            // has its font descriptor resolved from its Wav value.
            IFontHost host = ((entry is PdfFontWrapper || entry is SpectrumChannel) ? (entry as FontResource) : PdfObjectFactory.ResolveFontDescriptor(entry.GetWav()));
            // GetFontMap can return null, in which case no name is resolved.
            IDocumentNodeMap map = GetFontMap();
            if (map == null)
            {
                return null;
            }
            // Only the first matching resource key is used; its name from the page font map is
            // cached under the font's identity and returned.
            string name = (fontNameCache[font.__n36ed031f86baed71a7a0b0b7()] = map.FindByNode(host).GetName());
            return name;
        }
        return null;
    }

    protected override DraneZo.Forms.TextBoxField CreateTextBox(TextBlock block, DraneZo.Rectangle rect)
    {
        return new FormTextBoxField(block, CurrentPage, rect);
    }

    protected override DraneZo.Forms.CheckboxField CreateCheckbox(TextLabel label, DraneZo.Rectangle rect)
    {
        return new TransparentCheckbox(CurrentPage, rect);
    }

    protected override DraneZo.Forms.ComboBoxField CreateComboBox(MultiLineLabel label, DraneZo.Rectangle rect, TextFont font)
    {
        UnicodeComboBoxField comboBox = new UnicodeComboBoxField(CurrentPage, rect);
        // The combo box is created on the current page, and hhpa(true) is set before it is
        // returned.
        comboBox.hhpa(true);
        return comboBox;
    }
}
