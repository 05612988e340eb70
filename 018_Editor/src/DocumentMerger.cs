/*
 * Connects a ZenbeMex word-processing document and the editor's HTML tree in both directions.
 * Create wraps an existing document. Import then prepends the root element into a target HTML
 * document, tags it with a class and an optional language, and lays out one SectionContainer per
 * document section. FromEditableDocument goes the other way: it wraps the HTML root together with
 * a fresh empty document and adds one child writer for each LineBreak returned by ezy. CreateRules
 * later asks each child to build its own document and appends the result here. FindNodes checks
 * the root's shape and returns a None-permission node when the element or its class is missing.
 */
using System;
using System.Collections.Generic;
using ZenbeMex = ZenbeMex;
using GalnoRas.Editor;

internal sealed class DocumentMerger<TElement, TSection> : ElementWrapper<TElement>, IHtmlWriter, IDocumentWriter
    where TElement : Element3, new()
    where TSection : Element3, new()
{
    private ZenbeMex.Document document;
    private CssTextCollection stylesheets;
    private ZenbeMex.Loading.HtmlLoadOptions loadOptions;
    private bool keepSections;

    private DocumentMerger(ZenbeMex.Document document, CssTextCollection stylesheets)
    {
        this.document = document;
        this.stylesheets = stylesheets;
        // keepSections is turned on only when the first section has at least one header or footer;
        // the HTML-side constructor leaves it false.
        ConfigureEnabled(document.FirstSection.HeadersFooters.Count > 0);
    }

    private DocumentMerger(TElement element, CssTextCollection stylesheets, ZenbeMex.Loading.HtmlLoadOptions loadOptions)
        : base(element)
    {
        // The new document's sections are cleared, so after CreateRules it holds only content
        // appended from child documents.
        document = new ZenbeMex.Document();
        ServiceInvoker.ConfigureDocument(document, LicenseLoader2.IsLicensed());
        document.Sections.Clear();
        this.stylesheets = stylesheets;
        Configure(loadOptions);
    }

    public ZenbeMex.Loading.HtmlLoadOptions GetLoadOptions()
    {
        return loadOptions;
    }

    public void Configure(ZenbeMex.Loading.HtmlLoadOptions options)
    {
        loadOptions = options;
    }

    public override void CreateRules(EditPermission permission)
    {
        // The root must pass FindNodes at the requested permission level. The exception is thrown
        // before any child runs, so a failed check leaves the document unchanged.
        if (!FindNodes(ezq, TagName()).HasChildAtLevel(permission))
        {
            throw new ArgumentException(string.Format(StringResolver.bsm(-1069183111), StringResolver.bsm(-1069183274)));
        }

        for (int i = 0; i < ezs.Count; i++)
        {
            // Children are appended in list order using destination styles, so this document's
            // styles win over same-named styles in each child. Fields, page layout, word count,
            // run joining and cleanup are refreshed after every single append.
            IDocumentWriter writer = ezs[i];
            writer.CreateRules(permission);
            WordDocument().AppendDocument(writer.WordDocument(), ZenbeMex.ImportFormatMode.UseDestinationStyles);
            WordDocument().UpdateFields();
            WordDocument().UpdatePageLayout();
            WordDocument().UpdateWordCount();
            WordDocument().JoinRunsWithSameFormatting();
            WordDocument().Cleanup();
        }
    }

    public override CssTextCollection GetStylesheets()
    {
        return stylesheets;
    }

    public override ZenbeMex.Document WordDocument()
    {
        return document;
    }

    internal override string TagName()
    {
        return StringResolver.bsm(-1069183236);
    }

    internal static DocumentMerger<TElement, TSection> Create(ZenbeMex.Document document, CssStylesheet stylesheet)
    {
        var stylesheets = new CssTextCollection(stylesheet);
        return new DocumentMerger<TElement, TSection>(document, stylesheets);
    }

    private static void ApplyRootAttributes(DocumentMerger<TElement, TSection> merger, bool withLanguage)
    {
        // The class added here is the same name TagName returns, which FindNodes checks when a
        // class name is passed.
        merger.ezq.GetAttributes().Add(new CssClassList(StringResolver.bsm(-1069183236), false));
        // A default-font LocaleId of 1024 adds no language attribute. Any other id replaces an
        // existing language attribute.
        if (withLanguage && merger.WordDocument().Styles.DefaultFont.LocaleId != 1024)
        {
            merger.ezq.GetAttributes().ReplaceAttribute(new Language(merger.WordDocument().Styles.DefaultFont.LocaleId));
        }
    }

    internal static DocumentMerger<TElement, TSection> FromEditableDocument(EditableDocument editable, ZenbeMex.Loading.HtmlLoadOptions loadOptions)
    {
        var stylesheets = new CssTextCollection();
        // A sheet is kept only when both resolved lookups return null; a sheet that answers either
        // key is left out.
        foreach (CssStylesheet sheet in editable.hif().GetSheets())
        {
            if (sheet[StringResolver.bsm(-1069183334), false] == null && sheet[StringResolver.bsm(-1069183312), false] == null)
            {
                stylesheets.Add(sheet);
            }
        }

        // The first element child of the style factory becomes the root; if it is not a TElement,
        // the cast gives null.
        var merger = new DocumentMerger<TElement, TSection>(
            editable.hif().GetStyleFactory().FirstElementChild() as TElement, stylesheets, loadOptions);
        List<LineBreak> breaks = merger.ezy<LineBreak>(item => item != null);
        // With no line breaks the merger has no children, so CreateRules appends nothing.
        if (breaks == null || breaks.Count <= 0)
            return merger;

        for (int i = 0; i < breaks.Count; i++)
        {
            merger.ezs.Add((IDocumentWriter)SectionContainer<TSection>.Create(merger, breaks[i]));
        }
        return merger;
    }

    internal static ValueNode<TElement> FindNodes(TElement element, string className)
    {
        // A null element gives a None-permission named node. So does an element missing the class
        // when a non-empty class name is given; an empty class name skips the class check.
        if (element == null || !string.IsNullOrEmpty(className) && !element.GetAttributes().GetClassList().Contains(className))
        {
            return ValueNode<TElement>.CreateNamed(element, EditPermission.None, StringResolver.bsm(-1069183997));
        }

        ValueNode<TElement> result = ValueNode<TElement>.Create(element, EditPermission.Full);
        foreach (HtmlNode child in element.ChildElements())
        {
            // Each child element is tested as a TSection. A child of another type first gets a
            // Limited-permission placeholder node, then its ValidateSection result is added as
            // well.
            TSection section = child as TSection;
            if (section == null)
            {
                result.AddChild((StyleNode)ValueNode<TSection>.CreateNamed(default(TSection), EditPermission.Limited, StringResolver.bsm(-1069182990)));
            }
            result.AddChild((StyleNode)SectionContainer<TSection>.ValidateSection(section, StringResolver.bsm(-1069094574)));
        }
        return result;
    }

    public bool GetKeepSections()
    {
        return keepSections;
    }

    public void ConfigureEnabled(bool enabled)
    {
        keepSections = enabled;
    }

    internal void Import(HtmlCssDocument target, bool withLanguage)
    {
        if (target == null)
            throw new ArgumentNullException(StringResolver.bsm(-1069183378), StringResolver.bsm(-1069080118));

        // The root is prepended before ApplyRootAttributes runs. Sections are then handled in
        // document order with their index, e.g. three sections give ApplyLayout(0), ApplyLayout(1)
        // and ApplyLayout(2).
        target.GetStyleFactory().PrependElement<TElement>(ezq);
        ApplyRootAttributes(this, withLanguage);
        ZenbeMex.SectionCollection sections = WordDocument().Sections;
        for (int i = 0; i < sections.Count; i++)
        {
            SectionContainer<TSection>.CreateFromSection(this, sections[i]).ApplyLayout(i);
        }
    }
}
