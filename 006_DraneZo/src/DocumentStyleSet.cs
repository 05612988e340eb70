/*
 * Indexes a document's styles, parts and list items once, when built from a DocumentSource, and
 * remembers which table, paragraph and character styles are flagged as default. The getters hand
 * out the live dictionaries and style objects, not copies, so callers that change them change this
 * set. The setters swap whole tables or defaults in place.
 */
using System.Collections.Generic;

internal sealed class DocumentStyleSet
{
    private StyleDefinition tableStyle;
    private StyleDefinition paragraphStyle;
    private StyleDefinition characterStyle;
    private DocumentDefaults documentDefaults;
    private Dictionary<string, StyleDefinition> stylesByName = new Dictionary<string, StyleDefinition>();
    private Dictionary<object, IStyleSource> recordsByKey = new Dictionary<object, IStyleSource>();
    private Dictionary<int, ListItemRecord> itemsById = new Dictionary<int, ListItemRecord>();
    private Dictionary<string, NumberingDefinition> numberingByName = new Dictionary<string, NumberingDefinition>();

    /// <summary>
    /// Loading runs in a fixed order, styles before parts. A duplicate key in either source makes
    /// Dictionary.Add throw and aborts construction.
    /// </summary>
    internal DocumentStyleSet(DocumentSource source)
    {
        LoadStyles(source.GetStyles());
        LoadParts(source.GetParts());
        this.documentDefaults = source.GetDocumentDefaults();
    }

    public Dictionary<string, NumberingDefinition> GetNumberingByName()
    {
        return this.numberingByName;
    }

    public DocumentDefaults GetDocumentDefaults()
    {
        return this.documentDefaults;
    }

    public void SetDocumentDefaults(DocumentDefaults defaults)
    {
        this.documentDefaults = defaults;
    }

    public StyleDefinition GetCharacterStyle()
    {
        return this.characterStyle;
    }

    public void SetCharacterStyle(StyleDefinition style)
    {
        this.characterStyle = style;
    }

    public StyleDefinition GetParagraphStyle()
    {
        return this.paragraphStyle;
    }

    public void SetParagraphStyle(StyleDefinition style)
    {
        this.paragraphStyle = style;
    }

    public StyleDefinition GetTableStyle()
    {
        return this.tableStyle;
    }

    public Dictionary<int, ListItemRecord> GetItemsById()
    {
        return this.itemsById;
    }

    public void SetItemsById(Dictionary<int, ListItemRecord> items)
    {
        this.itemsById = items;
    }

    public Dictionary<object, IStyleSource> GetRecordsByKey()
    {
        return this.recordsByKey;
    }

    public void SetRecordsByKey(Dictionary<object, IStyleSource> records)
    {
        this.recordsByKey = records;
    }

    public Dictionary<string, StyleDefinition> GetStylesByName()
    {
        return this.stylesByName;
    }

    public void SetStylesByName(Dictionary<string, StyleDefinition> styles)
    {
        this.stylesByName = styles;
    }

    private void LoadStyles(StyleCollection styles)
    {
        foreach (StyleDefinition style in styles.GetItems())
        {
            // Style names must be unique; a second style with the same name makes Add throw an
            // ArgumentException.
            this.stylesByName.Add(style.GetName(), style);
            if (style.GetDefault() != null)
            {
                // For tables only the first default style wins, because of the null check: with
                // default table styles T1 then T2, tableStyle stays T1.
                if (style.GetDefault().GetValue() && style.GetKind() == StyleDefinition.WstyleKindValue.Table && this.tableStyle == null)
                {
                    this.tableStyle = style;
                }
            }
            // Paragraph and character defaults have no such guard, so the last default of each
            // kind in source order replaces earlier ones.
            if (style.GetDefault() != null && style.GetDefault().GetValue() && style.GetKind() == StyleDefinition.WstyleKindValue.Paragraph)
            {
                this.paragraphStyle = style;
            }
            if (style.GetDefault() != null && style.GetDefault().GetValue() && style.GetKind() == StyleDefinition.WstyleKindValue.Character)
            {
                this.characterStyle = style;
            }
        }
    }

    private void LoadParts(PartCollection parts)
    {
        foreach (PartRecord part in parts.GetParts())
        {
            // Each part is keyed by its identifier's value and cast to IStyleSource; a part that
            // does not implement it makes the cast throw InvalidCastException.
            this.recordsByKey.Add(part.GetIdentifier().GetValue(), (IStyleSource)part);
        }
        foreach (ListItemRecord item in parts.GetListItems())
        {
            // List items go into a separate table keyed by integer identifier, so their keys never
            // meet part keys.
            this.itemsById.Add(item.GetIdentifier().GetValue(), item);
        }
    }
}
