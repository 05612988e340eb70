using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using ZenbeMex;
using ZenbeMex.Loading;

/// <summary>
/// Words main converter class.
/// </summary>
/// <typeparam name="TMain">Type of the main node.</typeparam>
/// <typeparam name="TElement">Type of source element.</typeparam>
internal sealed class HtmlDocumentConverter<TMain, TElement> : ElementConverterBase<TMain>, IHtmlOptionsSource, Context
    where TMain : ElementNodeBase, new()
    where TElement : ElementNodeBase, new()
{
    #region Fields

    /// <summary>
    /// Source document.
    /// </summary>
    private readonly Document source;

    /// <summary>
    /// Collection of the lists.
    /// </summary>
    private readonly NamedItemCollection items;

    #endregion

    #region Constructors

    /// <summary>
    /// Initializes a new instance of the <see cref="HtmlDocumentConverter{TMain, TElement}"/> class.
    /// </summary>
    /// <param name="document">Document.</param>
    /// <param name="items">Collection of the lists.</param>
    private HtmlDocumentConverter(Document document, NamedItemCollection items)
    {
        source = document;
        this.items = items;
        // Set from whether the document contains any form fields.
        HasFormFields = document.Range.FormFields.Count > 0;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="HtmlDocumentConverter{TMain, TElement}"/> class.
    /// </summary>
    /// <param name="main">Main node of the document.</param>
    /// <param name="items">Collection of the lists.</param>
    /// <param name="options">Htm load options.</param>
    private HtmlDocumentConverter(TMain main, NamedItemCollection items, HtmlLoadOptions options) : base(main)
    {
        source = new Document();
        apj.gll(source, Bootstrapper.Instance.cda());
        // A new Aspose document starts with one empty section. Clearing it means the appended
        // sections make up the whole merged result.
        source.Sections.Clear();
        this.items = items;
        HtmlLoadOptions = options;
    }

    #endregion

    #region Properties

    /// <summary>
    /// Can has form fields.
    /// </summary>
    /// <value>
    ///   <c>true</c> if has form fields; otherwise, <c>false</c>.
    /// </value>
    public bool HasFormFields { get; set; }

    /// <summary>
    /// Gets or sets html load options.
    /// </summary>
    /// <value>
    /// Html load options.
    /// </value>
    public HtmlLoadOptions HtmlLoadOptions { get; set; }

    /// <summary>
    /// Gets the collection of the lists.
    /// </summary>
    public override NamedItemCollection Items => items;

    /// <summary>
    /// Gets the source document.
    /// </summary>
    /// <value>
    /// Source document.
    /// </value>
    public override Document Document
    {
        get { return source; }
    }

    #endregion

    #region Methods

    /// <summary>
    /// Writes every section into the source document.
    /// </summary>
    /// <param name="options">Format options.</param>
    public override void Process(FormatOptions options)
    {
        // A failed check aborts the whole merge with an exception before any section is appended.
        if (!ValidateContent(node, GetElementName()).hkz(options))
        {
            throw new ArgumentException(string.Format(StringTable.Lookup(2080160152), StringTable.Lookup(2080159751)));
        }

        var mergeState = new MergeState();
        mergeState.hlp(QuoteKind.DoubleQuote);
        mergeState.hlq(new aqm());
        mergeState.hlp((SavingCallbackBase)new aqm());
        mergeState.hlp(false);

        // Each child gets a fresh builder: fixed lines, then every list in items written through
        // mergeState, then more fixed lines, then the child's own content.
        foreach (Context child in children)
        {
            StringBuilder builder = StringBuilderFactory.gvc();
            builder.AppendLine(StringTable.Lookup(2080159773));
            builder.AppendLine(StringTable.Lookup(2080159799));
            builder.AppendLine(StringTable.Lookup(2080159808));
            builder.AppendLine(StringTable.Lookup(2080159821));
            builder.AppendLine(StringTable.Lookup(2080159852));
            // The writer wraps the same builder, so list output lands between the two groups of
            // fixed lines.
            using (var writer = new StringWriter(builder))
            {
                foreach (ListState list in items)
                {
                    list.__n01e77c20177a76b7840c16cd(mergeState, writer);
                }
            }

            builder.AppendLine(StringTable.Lookup(2080159870));
            builder.AppendLine(StringTable.Lookup(2080159881));
            builder.AppendLine(StringTable.Lookup(2080159899));
            builder.AppendLine(StringTable.Lookup(2080159908));
            child.WriteContent(builder, options);

            // UseDestinationStyles keeps this document's definition when an imported style has the
            // same name. The update and cleanup steps run again after every append.
            source.AppendDocument(child.Document, ImportFormatMode.UseDestinationStyles);
            source.UpdateFields();
            source.UpdatePageLayout();
            source.UpdateWordCount();
            source.JoinRunsWithSameFormatting();
            source.Cleanup();
            // This is overwritten on every pass, so the last child's page color is the one the
            // merged document keeps.
            source.PageColor = child.Document.PageColor;
        }
    }

    /// <summary>
    /// Gets the element name.
    /// </summary>
    /// <returns>Name of the element.</returns>
    internal override string GetElementName()
    {
        return StringTable.Lookup(2080159936);
    }

    #endregion

    #region Load

    /// <summary>
    /// From document method.
    /// </summary>
    /// <param name="document">Document.</param>
    /// <param name="list">List state of the document.</param>
    /// <returns> A new instance of the <see cref="HtmlDocumentConverter{TMain, TElement}"/> class.</returns>
    internal static HtmlDocumentConverter<TMain, TElement> Create(Document document, ListState list)
    {
        var items = new NamedItemCollection(list);
        return new HtmlDocumentConverter<TMain, TElement>(document, items);
    }

    /// <summary>
    /// From editable document method.
    /// </summary>
    /// <param name="editableDocument">Editable document.</param>
    /// <param name="options">Htm load options.</param>
    /// <returns>A new instance of the <see cref="HtmlDocumentConverter{TMain, TElement}"/> class.</returns>
    internal static HtmlDocumentConverter<TMain, TElement> FromEditableDocument(GalnoRas.Editor.EditableDocument editableDocument, HtmlLoadOptions options)
    {
        var items = new NamedItemCollection();
        foreach (ListState list in editableDocument.hso().kgx())
        {
            // A list is kept only when both named entries are absent.
            if (list[StringTable.Lookup(2080159966), false] == null && list[StringTable.Lookup(2080160516), false] == null)
            {
                items.Add(list);
            }
        }

        // The root's first child is cast with 'as', so a node of another type reaches the base
        // constructor as null.
        var converter = new HtmlDocumentConverter<TMain, TElement>(((ElementNodeBase)editableDocument.hso().kgu()).FirstChild as TMain, items, options);
        List<ElementItem> sections = converter.FindAllChildren<ElementItem>(item => item != null);
        // FindAllChildren never returns null. With no sections the converter is returned with no
        // children.
        if (sections == null || sections.Count <= 0)
        {
            return converter;
        }

        for (var i = 0; i < sections.Count; i++)
        {
            converter.children.Add(SectionBuilder<TElement>.Create(converter, sections[i]));
        }

        return converter;
    }

    /// <summary>
    /// Checks the main node and its sections.
    /// </summary>
    /// <param name="main">Main node.</param>
    /// <param name="elementName">Expected element name.</param>
    /// <returns>Result of the check.</returns>
    internal static CheckResult<TMain> ValidateContent(TMain main, string elementName)
    {
        // '&&' binds tighter than '||'. A null main always fails. An empty elementName skips the
        // name check.
        if (main == null || !string.IsNullOrEmpty(elementName) && !main.bbk().jwm().cvp(elementName))
        {
            return CheckResult<TMain>.bfl(main, FormatOptions.None, StringTable.Lookup(2080130708));
        }

        CheckResult<TMain> result = CheckResult<TMain>.bfk(main, FormatOptions.Full);
        // With no children, the result carries a single failure marked None.
        if (main.__n3ab2ec8a5785f12063c4c25b() == 0)
        {
            result.hkz(CheckResult<TElement>.bfl(default(TElement), FormatOptions.None, StringTable.Lookup(2080160005)));
            return result;
        }

        foreach (DocumentNode child in main.Children)
        {
            var element = child as TElement;
            // A child that is not TElement adds a Partial failure but is still passed on, as null,
            // to the section check.
            if (element == null)
            {
                result.hkz(CheckResult<TElement>.bfl(default(TElement), FormatOptions.Partial, StringTable.Lookup(2080160005)));
            }

            result.hkz(SectionBuilder<TElement>.gjv(element, StringTable.Lookup(2080160562)));
        }

        return result;
    }

    #endregion
}
