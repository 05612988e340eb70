/*
 * Builds one page section. It collects header, body, field and footer converters from the
 * element's children, renders them into HTML and reloads that HTML as a ZenbeMex document, and it
 * also styles the section element from a ZenbeMex page setup. It acts as the context for its child
 * converters; the header and footer converters cast it to ISectionHolder to reach PageSetup.
 * Create fills the child list used by Render, while CreateFromSection supplies the Section that
 * PageSetup, and so ApplyAndBuild, reads.
 */
using System;
using System.IO;
using System.Text;
using ZenbeMex;
using ZenbeMex.Loading;

internal sealed partial class SectionBuilder<T> : ElementConverterBase<T>, ISectionHolder, Context where T : ElementNodeBase, new()
{
    private ZenbeMex.Document document;
    private ZenbeMex.Section section;

    private SectionBuilder(Context context, T node) : base(node, context)
    {
    }

    /// <summary>
    /// Built from an existing ZenbeMex section rather than from an element node.
    /// </summary>
    private SectionBuilder(Context context, ZenbeMex.Section section) : base(context)
    {
        Section = section;
    }

    internal override string GetElementName()
    {
        return StringTable.Lookup(2080160562);
    }

    public override ZenbeMex.Document Document
    {
        get { return document; }
        set { document = value; }
    }

    /// <summary>
    /// Renders the child parts into html, appends three closing fragments, and reloads the result
    /// as an ZenbeMex document. The caller's StringBuilder is modified.
    /// </summary>
    public override void Render(StringBuilder html, FormatOptions options)
    {
        // The source check runs before the options-source check, and both run before any child
        // renders, so a rejected call leaves html untouched.
        if (!CheckSource(node, GetElementName()).IsAccepted(options))
        {
            throw new ArgumentException(string.Format(StringTable.Lookup(2080160152), StringTable.Lookup(2080159751)));
        }
        IHtmlOptionsSource optionsSource = context as IHtmlOptionsSource;
        if (optionsSource == null)
        {
            throw new ArgumentException(string.Format(StringTable.Lookup(2080130650), typeof(IHtmlOptionsSource)));
        }
        // Children render in the order Create added them: header, body, fields, then footer.
        foreach (Context child in children)
        {
            child.Render(html, options);
        }
        using (MemoryStream stream = new MemoryStream())
        {
            using (StreamWriter writer = new StreamWriter(stream, Encoding.UTF8))
            {
                // The three closing fragments go after all child output, just before
                // normalisation.
                html.AppendLine(StringTable.Lookup(2080160587));
                html.AppendLine(StringTable.Lookup(2080160596));
                html.AppendLine(StringTable.Lookup(2080160614));
                string content = StringBuilderFactory.Normalize(html);
                writer.Write(content);
                // The flush pushes the buffered text into the stream, and the rewind lets the
                // ZenbeMex loader read from the first byte; without them it would see missing or
                // no content.
                writer.Flush();
                stream.Position = 0L;
                HtmlLoadOptions loadOptions = optionsSource.GetHtmlLoadOptions();
                // The document is loaded while the writer and stream are still open, since both
                // are disposed when the using blocks end.
                ZenbeMex.Document loaded = new ZenbeMex.Document(stream, loadOptions);
                HyperlinkRestorer.Restore(loaded, Bootstrapper.Instance.GetFormatKey());
                PostProcess(new DocumentBuilder(loaded), this);
                // Document is assigned only after hyperlink restoration and post-processing, so a
                // failure in those steps leaves the previous value in place.
                Document = loaded;
            }
        }
    }

    public static SectionBuilder<T> Create(Context context, ElementItem item)
    {
        // The as cast yields a null node when item is not a T.
        SectionBuilder<T> builder = new SectionBuilder<T>(context, (object)item as T);
        // Each lookup keeps the first non-null child of its type, so at most one converter per
        // kind is added, and a kind with no match is skipped.
        BlockWrapper header = builder.FindFirstChild<BlockWrapper>(x => x != null);
        if (header != null)
        {
            builder.children.Add(PageLayoutSection<BlockWrapper>.CreateWithContent(builder, header));
        }
        ParagraphItem body = builder.FindFirstChild<ParagraphItem>(x => x != null);
        if (body != null)
        {
            builder.children.Add(SectionLayoutConverter<ParagraphItem>.Create(builder, body));
        }
        FieldItem field = builder.FindFirstChild<FieldItem>(x => x != null);
        if (field != null)
        {
            builder.children.Add(FieldSection<FieldItem>.Create(builder, field));
        }
        FooterItem footer = builder.FindFirstChild<FooterItem>(x => x != null);
        if (footer != null)
        {
            builder.children.Add(FooterSection<FooterItem>.Create(builder, footer));
        }
        return builder;
    }

    public static SectionBuilder<T> CreateFromSection(Context context, ZenbeMex.Section section)
    {
        return new SectionBuilder<T>(context, section);
    }

    private static void ApplyPageStyles(SectionBuilder<T> builder)
    {
        ZenbeMex.PageSetup pageSetup = builder.PageSetup;
        builder.node.GetAttributes().Add(new StringSet(builder.GetElementName(), false));
        // Paper size and orientation are formatted into a keyword added alongside the element-name
        // class.
        builder.node.GetAttributes().Add(KeywordValue.Create(string.Format(StringTable.Lookup(2080129358), pageSetup.PaperSize, pageSetup.Orientation)));
        DeclarationCollection declarations = new DeclarationCollection();
        System.Drawing.Color pageColor = builder.Section.Document.PageColor;
        // The section document's page colour is packed from its R, G, B and A components into a
        // background declaration.
        StyleValue<PageTarget> background = new StyleValue<PageTarget>(new PageTarget(CssColor.FromPacked(PackedBytes.Create(pageColor.R, pageColor.G, pageColor.B, pageColor.A))), false);
        declarations.Add(background);
        RequestOptions style = new RequestOptions(declarations);
        // Standard paper sizes get only the background; explicit dimensions are added just for
        // Custom.
        if (pageSetup.PaperSize != PaperSize.Custom)
        {
            builder.node.GetAttributes().SetStyle(style);
            return;
        }
        // A non-portrait page swaps the axes; for example, a landscape setup with PageWidth 612
        // and PageHeight 792 gets a width of 792pt and a min-height of 612pt.
        WidthValue width = WidthValue.Create(CssValue.Create(pageSetup.Orientation == Orientation.Portrait ? pageSetup.PageWidth : pageSetup.PageHeight, CssValue.Unit.Point));
        MinHeightValue height = MinHeightValue.Create(CssValue.Create(pageSetup.Orientation == Orientation.Portrait ? pageSetup.PageHeight : pageSetup.PageWidth, CssValue.Unit.Point));
        declarations.Add(width);
        declarations.Add(height);
        builder.node.GetAttributes().SetStyle(style);
    }

    public ZenbeMex.PageSetup PageSetup
    {
        // This reads through Section, so Section must be assigned first, as CreateFromSection
        // does.
        get { return Section.PageSetup; }
    }

    public ZenbeMex.Section Section
    {
        get { return section; }
        set { section = value; }
    }

    internal bool HasHtmlLoadOptions()
    {
        IHtmlOptionsSource source = context as IHtmlOptionsSource;
        // This returns false when the context lacks IHtmlOptionsSource, whereas Render throws in
        // that case.
        return source != null && source.HasHtmlLoadOptions();
    }

    internal SectionLayoutConverter<ParagraphItem> ApplyAndBuild(int index, bool applyToDocument)
    {
        // Page styles and section styles go on the section node before any region is created.
        ApplyPageStyles(this);
        SectionStyles.Apply(PageSetup, index, node, GetListStates()[0]);
        // Each empty region is created with this builder as its context, so its GetSectionHolder
        // cast succeeds and it reads this builder's PageSetup.
        PageLayoutSection<BlockWrapper> header = PageLayoutSection<BlockWrapper>.CreateEmpty(this);
        SectionLayoutConverter<ParagraphItem> body = SectionLayoutConverter<ParagraphItem>.CreateWrapper(this);
        FieldSection<FieldItem> fields = FieldSection<FieldItem>.CreateEmpty(this);
        FooterSection<FooterItem> footer = FooterSection<FooterItem>.CreateEmpty(this);
        // The regions are applied in the order header, body, fields, footer, and the options
        // registry runs last.
        header.Apply();
        body.ApplyToDocument(applyToDocument);
        fields.Apply();
        footer.Apply();
        OptionsRegistry.Apply(node, GetListStates()[0], PageSetup);
        return body;
    }
}
