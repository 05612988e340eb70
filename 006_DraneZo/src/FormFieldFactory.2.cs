/*
 * Writes form fields and text onto PDF pages. When a text run is visited, it picks a matrix that
 * flips the vertical axis and resolves the font's resource name. The name comes from the form's
 * default fonts and the current page's font map. The text is then added as positioned text
 * elements, one per character when character spacing is nonzero. Field-creation hooks supply text
 * boxes with appearances, transparent checkboxes, combo boxes and circle radio options, and give
 * unnamed fields numbered names. Each page visit advances the page index and drops the per-page
 * font map and name cache, so font names are resolved against the page being written.
 */
using System.Collections.Generic;
using System.Text;

internal sealed class FormFieldFactory : ContentWriter4
{
    /// <summary>
    /// Default form fonts, fetched on first use and kept for every page of this factory.
    /// </summary>
    private INamedNodeCollection fontResources;
    /// <summary>
    /// Font map of the current page; built on demand by GetFontMap and reset on each page visit.
    /// </summary>
    private IDictionaryMap fontMap;
    private int pageIndex;
    /// <summary>
    /// Resource names cached by the font program's GetDepth value, cleared per page because names
    /// come from the page's own font map.
    /// </summary>
    private readonly Dictionary<int, string> fontNames = new Dictionary<int, string>();
    /// <summary>
    /// Numbers fields that have no caption; it is never reset between pages, so generated names do
    /// not repeat within one factory.
    /// </summary>
    private int fieldCounter = 1;
    public FormFieldFactory(DraneZo.Document document) : base(document)
    {
    }

    public override bool IsFormsEnabled()
    {
        return true;
    }

    public override void SetFormsEnabled(bool enabled)
    {
        base.SetFormsEnabled(enabled);
    }

    /// <summary>
    /// The base visit runs first, then the index GetFontMap reads is advanced and page-scoped font
    /// data is cleared so the next lookups use this page's resources.
    /// </summary>
    public override void VisitPage(ResizableBox box)
    {
        base.VisitPage(box);
        pageIndex++;
        fontMap = null;
        fontNames.Clear();
    }

    /// <summary>
    /// Splits text into runs of characters with codes up to 255 and single characters above 255,
    /// each paired with its starting x. Example: "ab€c" at x=10 gives "ab" at 10, "€" at 10 plus
    /// the width of "ab", and "c" after that. Returns true only when a pending low-code run was
    /// flushed before a high character, so "€" alone returns false.
    /// </summary>
    private bool SplitText(string text, float x, FontFace face, out List<string> parts, out List<float> offsets)
    {
        string baseFontName = StringTable5.Lookup(-845038711);
        // When the base font name matches the looked-up name, high characters are emitted as they
        // are; otherwise each is mapped through the encoding's code table.
        bool keepCharacters = face.GetFont().GetProgram().GetBaseFont().GetName().Equals(baseFontName);
        StringBuilder buffer = new StringBuilder();
        parts = new List<string>();
        offsets = new List<float>();
        bool split = false;
        float start = x;
        for (int index = 0; index < text.Length; index++)
        {
            if (text[index] > 255)
            {
                if (buffer.Length > 0)
                {
                    parts.Add(buffer.ToString());
                    offsets.Add(start);
                    // At this point x already includes the buffered characters' widths, so the
                    // high character starts right after them.
                    start = x;
                    buffer.Length = 0;
                    split = true;
                }
                if (keepCharacters)
                {
                    parts.Add(text[index].ToString());
                }
                else
                {
                    parts.Add(((char)face.GetEncoding().GetCodeTable()[text[index]]).ToString());
                }
                offsets.Add(start);
                // High characters are measured with the font's MeasureWidth at the face size,
                // while low ones use FontFace.MeasureText; offsets accumulate from both.
                x += face.Font().MeasureWidth(text[index].ToString(), face.Size());
                start = x;
            }
            else
            {
                buffer.Append(text[index]);
                x += FontFace.MeasureText(face, text[index].ToString());
            }
        }
        // Flushes the trailing run of low-code characters.
        if (buffer.Length > 0)
        {
            parts.Add(buffer.ToString());
            offsets.Add(start);
        }
        return split;
    }

    /// <summary>
    /// Optionally transforms the text, splits it, and adds one text element per part at that part's
    /// x. All parts share y, matrix, font name and fill color. The style checks use equality, so a
    /// combined bold and italic style sets neither.
    /// </summary>
    private void WriteText(string text, float x, float y, FontFace face, string fontName, DraneZo.Color color, TransformMatrix2 matrix)
    {
        if (ExcludedTextChecker.RequiresTransform(text))
        {
            TextTransformer2 transformer = TextTransformer2.Create(text);
            if (transformer != null)
            {
                text = transformer.Transform(text, false, DraneZo.Text.TextEditOptions.LanguageTransformation.Default);
            }
        }
        SplitText(text, x, face, out var parts, out var offsets);
        for (int index = 0; index < parts.Count; index++)
        {
            var element = ContentBuilder.GetCurrent().GetTextBlock().AddTextElement(face.GetFont(), true);
            element.GetTextState().SetFontSize(face.Size());
            element.SetPosition(offsets[index], y, DraneZo.Text.CoordinateOrigin.BaseLine);
            element.SetMatrix(new double[]
            {
                        matrix.GetA(),
                        matrix.GetB(),
                        matrix.GetC(),
                        matrix.GetD(),
                        matrix.GetE(),
                        matrix.GetF()
            });
            element.SetEncodedText(PdfObjectFactory.EncodeString(parts[index], (INodeContainer)face.GetFont().GetActiveProgram(), true));
            element.SetFont(face.GetFont().GetActiveProgram(), fontName, false);
            if (face.Style() == System.Drawing.FontStyle.Bold)
            {
                element.SetFontStyle(DraneZo.Text.FontStyles.Bold);
            }
            if (face.Style() == System.Drawing.FontStyle.Italic)
            {
                element.SetFontStyle(DraneZo.Text.FontStyles.Italic);
            }
            element.SetFillColor(DraneZo.Text.TextState.ToColorValue(color), 1);
            // The page's content tracker and the current text block are queued once for every part
            // written.
            PendingItems.Add(CurrentPage.PageObject.GetContentTracker() as ChangeTracker);
            PendingItems.Add(ContentBuilder.GetCurrent().GetTextBlock());
        }
    }

    /// <summary>
    /// A run's own transform is used with C and D negated; with no transform, (1,0,0,-1,0,0) flips
    /// only the y axis.
    /// </summary>
    public override void VisitTextRun(TextElement run)
    {
        TransformMatrix2 matrix;
        if (run.GetTransform() != null)
        {
            TransformMatrix2 transform = run.GetTransform();
            matrix = new TransformMatrix2(transform.GetA(), transform.GetB(), -transform.GetC(), -transform.GetD(), transform.GetE(), transform.GetF());
        }
        else
        {
            matrix = new TransformMatrix2(1f, 0f, 0f, -1f, 0f, 0f);
        }
        float x = run.GetPosition().X;
        float y = run.GetPosition().Y;
        FontFace face = run.GetStyle() as FontFace;
        // On a cache miss GetFontName resolves the name and stores it; it can yield null when no
        // default font resource matches.
        if (!fontNames.TryGetValue(face.GetFont().GetActiveProgram().GetDepth(), out var fontName))
        {
            fontName = GetFontName(face.GetFont().GetActiveProgram());
        }
        DraneZo.Color color = DraneZo.Color.FromRgb(run.GetColor().ToSystemColor());
        // With zero spacing the whole run is written at once. Otherwise each character is written
        // alone and x advances by its width plus the spacing. Example: "ab" with spacing 2, where
        // 'a' measures 5 and starts at 0, puts 'b' at 7.
        if (run.GetCharSpacing().Equals(0f))
        {
            WriteText(run.GetText(), x, y, face, fontName, color, matrix);
            return;
        }
        string text = run.GetText();
        for (int index = 0; index < text.Length; index++)
        {
            char character = text[index];
            WriteText(character.ToString(), x, y, face, fontName, color, matrix);
            x += (float)face.GetFont().GetActiveProgram().MeasureString(character.ToString(), face.Size()) + run.GetCharSpacing();
        }
    }

    /// <summary>
    /// Uses the first default font key whose referenced object has the same depth as the font
    /// program; the name stays empty when there are no resources or no match.
    /// </summary>
    protected override DraneZo.Annotations.DefaultAppearance CreateDefaultAppearance(DraneZo.Text.Font font, float size, System.Drawing.Color color)
    {
        string name = string.Empty;
        var resources = GetFontResources();
        if (resources != null)
        {
            foreach (string key in resources.Keys())
            {
                var entry = resources[key];
                if (entry.IsReference() && font.GetActiveProgram().GetDepth() == entry.GetReferencedObject().GetDepth())
                {
                    name = key;
                    break;
                }
            }
        }
        return new DraneZo.Annotations.DefaultAppearance(name, size, color);
    }

    /// <summary>
    /// Gives the option a circle state, a border of width 1, and a transparent border color.
    /// </summary>
    protected override void ConfigureRadioOption(DraneZo.Forms.RadioButtonOptionField option)
    {
        option.Border = new DraneZo.Annotations.Border(option);
        option.SetOptionState(WidgetAppearance.Circle);
        option.Border.Width = 1;
        option.Characteristics.Border = System.Drawing.Color.Transparent;
    }

    protected override DraneZo.Text.Font GetFormFont(StyledFont font)
    {
        return ((FontFace)font).GetFont();
    }

    /// <summary>
    /// A field without a caption is named with the looked-up prefix plus the counter, for example
    /// prefix+"1" and then prefix+"2". When the element carries the matching attribute value, bit 2
    /// is ORed into the flags entry and another entry is removed.
    /// </summary>
    protected override void AddFieldToForm(DraneZo.Forms.Form form, DraneZo.Forms.Field field, int pageNumber, SceneElement element)
    {
        string fieldPrefix = StringTable5.Lookup(-844883826);
        string name = element.GetCaption();
        if (string.IsNullOrEmpty(name))
        {
            name = fieldPrefix + fieldCounter++.ToString();
        }
        form.Add(field, name, pageNumber);
        string attributeKey = StringTable5.Lookup(-844424841);
        string attributeValue = StringTable5.Lookup(-844736497);
        if (element.GetAttributes().ContainsKey(attributeKey) && element.GetAttributes()[attributeKey] == attributeValue)
        {
            int flags = 2;
            string flagsKey = StringTable5.Lookup(-844189567);
            if (field.GetDictionary().Contains(flagsKey))
            {
                // Existing flag bits are kept; for example an existing 4 becomes 6.
                flags |= field.GetDictionary().Get(flagsKey).ToNumber().ToInt32();
            }
            field.GetDictionary().Set(flagsKey, new PdfNumber(flags));
            string removedKey = StringTable5.Lookup(-844187946);
            if (field.GetDictionary().Contains(removedKey))
            {
                field.GetDictionary().Remove(removedKey);
            }
        }
    }

    protected override string GetRadioGroupName(VisitableNode2 node)
    {
        return node.GetTooltip();
    }

    private INamedNodeCollection GetFontResources()
    {
        if (fontResources == null)
        {
            // Fetched once; a null result is fetched again on the next call.
            fontResources = DraneZo.Forms.Form.GetDefaultFonts(PdfDocument);
        }
        return fontResources;
    }

    /// <summary>
    /// Finds the resource dictionary that owns the key in the page's resources and builds the map
    /// once per page. When the entry is not a dictionary, it returns null without caching, so the
    /// next call tries again.
    /// </summary>
    private IDictionaryMap GetFontMap()
    {
        string resourceKey = StringTable5.Lookup(-845047438);
        if (fontMap == null)
        {
            PdfObject resource = (PdfDocument.Pages[pageIndex].PageObject.GetResources() as ResourceMap2).FindOwner(resourceKey).ToDictionary()[resourceKey];
            if (!resource.IsDictionary())
            {
                return null;
            }
            INamedNodeCollection fonts = resource.ToDictionary();
            fontMap = PdfObjectFactory.CreateMap(fonts);
        }
        return fontMap;
    }

    protected override void ConfigureWidget(SceneElement element, DraneZo.Annotations.WidgetAnnotation widget)
    {
        // Widgets of elements that are not visible are made read-only.
        widget.ReadOnly = !element.IsVisible();
    }

    /// <summary>
    /// Finds the default font resource referencing an object with the program's depth. Entries that
    /// are already font or descriptor objects are used directly; others are wrapped as font items.
    /// The page's font map then supplies the key name, which is cached by depth. Returns null when
    /// resources, a match or the page map are absent.
    /// </summary>
    private string GetFontName(ITextRenderingState program)
    {
        if (GetFontResources() == null)
        {
            return null;
        }
        var resources = GetFontResources();
        foreach (string key in resources.Keys())
        {
            var entry = resources[key];
            if (!entry.IsReference())
            {
                continue;
            }
            if (program.GetDepth() == entry.GetReferencedObject().GetDepth())
            {
                ITextRenderingState fontProgram = (entry is FontObject || entry is FontDescriptorObject) ? (ITextRenderingState)(entry as AnnotationItem) : PdfObjectFactory.CreateFontItem(entry.GetReferencedObject());
                IDictionaryMap map = GetFontMap();
                if (map == null)
                {
                    return null;
                }
                string name = map.GetKey(fontProgram).GetName();
                fontNames[program.GetDepth()] = name;
                return name;
            }
        }
        return null;
    }

    protected override DraneZo.Forms.TextBoxField CreateTextBox(AnnotationElement element, DraneZo.Rectangle rect)
    {
        return new AppearanceTextBoxField(element, CurrentPage, rect);
    }

    protected override DraneZo.Forms.CheckboxField CreateCheckbox(CheckboxState state, DraneZo.Rectangle rect)
    {
        return new TransparentCheckbox(CurrentPage, rect);
    }

    protected override DraneZo.Forms.ComboBoxField CreateComboBox(LabelShape shape, DraneZo.Rectangle rect, StyledFont font)
    {
        AppearanceComboBoxField field = new AppearanceComboBoxField(CurrentPage, rect);
        field.SetCombo(true);
        return field;
    }
}
