/*
 * Indexes a document's styles and numbering once, at construction, into dictionaries and picks
 * default styles, then exposes them through getters and setters. The constructor reads the palette
 * first, then the layout, then the index table used as options. The getters return the live
 * dictionaries and objects, so changes a caller makes to them are visible to everyone else using
 * the catalog.
 */
using System.Collections.Generic;

internal sealed class StyleCatalog2
{
    private StyleDefinition defaultTableStyle;
    private StyleDefinition defaultParagraphStyle;
    private StyleDefinition defaultCharacterStyle;
    private DocumentOptions3 options;
    /// <summary>
    /// Keyed by display name; a duplicate name makes Dictionary.Add throw while loading.
    /// </summary>
    private Dictionary<string, StyleDefinition> stylesByName = new Dictionary<string, StyleDefinition>();
    private Dictionary<object, IResources> tableFormats = new Dictionary<object, IResources>();
    private Dictionary<int, NumberingDefinition2> listInstances = new Dictionary<int, NumberingDefinition2>();
    private Dictionary<string, RtfContainer> propertySets = new Dictionary<string, RtfContainer>();

    internal StyleCatalog2(DocumentSource source)
    {
        // The defaults and dictionaries are filled here, and no setter exists for the default
        // table style.
        LoadStyles(source.GetPalette());
        LoadNumbering(source.GetLayout());
        options = source.GetIndexTable();
    }

    public Dictionary<string, RtfContainer> GetPropertySets()
    {
        return propertySets;
    }

    public DocumentOptions3 GetOptions()
    {
        return options;
    }

    public void SetOptions(DocumentOptions3 value)
    {
        options = value;
    }

    public StyleDefinition GetDefaultCharacterStyle()
    {
        return defaultCharacterStyle;
    }

    public void SetDefaultCharacterStyle(StyleDefinition value)
    {
        defaultCharacterStyle = value;
    }

    public StyleDefinition GetDefaultParagraphStyle()
    {
        return defaultParagraphStyle;
    }

    public void SetDefaultParagraphStyle(StyleDefinition value)
    {
        defaultParagraphStyle = value;
    }

    public StyleDefinition GetDefaultTableStyle()
    {
        return defaultTableStyle;
    }

    public Dictionary<int, NumberingDefinition2> GetListInstances()
    {
        return listInstances;
    }

    public void SetListInstances(Dictionary<int, NumberingDefinition2> value)
    {
        listInstances = value;
    }

    public Dictionary<object, IResources> GetTableFormats()
    {
        return tableFormats;
    }

    public void SetTableFormats(Dictionary<object, IResources> value)
    {
        tableFormats = value;
    }

    public Dictionary<string, StyleDefinition> GetStylesByName()
    {
        return stylesByName;
    }

    public void SetStylesByName(Dictionary<string, StyleDefinition> value)
    {
        stylesByName = value;
    }

    private void LoadStyles(ResourceCollection2 styles)
    {
        // For the table kind the first default wins because of the null check; for paragraph and
        // character kinds a later default overwrites an earlier one.
        foreach (StyleDefinition style in styles.GetItems())
        {
            stylesByName.Add(style.GetDisplayName(), style);
            if (style.GetCustom() != null)
            {
                if (style.GetCustom().IsDefault() && style.GetKind() == StyleDefinition.WstyleKindValue.Table && defaultTableStyle == null)
                {
                    defaultTableStyle = style;
                }
            }
            if (style.GetCustom() != null && style.GetCustom().IsDefault() && style.GetKind() == StyleDefinition.WstyleKindValue.Paragraph)
            {
                defaultParagraphStyle = style;
            }
            if (style.GetCustom() != null && style.GetCustom().IsDefault() && style.GetKind() == StyleDefinition.WstyleKindValue.Character)
            {
                defaultCharacterStyle = style;
            }
        }
    }

    private void LoadNumbering(NumberingPart numbering)
    {
        // Numbering instances go into tableFormats keyed by their value source id, and abstract
        // definitions into listInstances keyed by their paragraph properties id; a repeated id
        // throws from Dictionary.Add.
        foreach (ChainedHandler handler in numbering.GetNumInstances())
        {
            tableFormats.Add(handler.GetValueSource().GetId(), (IResources)handler);
        }
        foreach (NumberingDefinition2 definition in numbering.GetAbstractNums())
        {
            listInstances.Add(definition.GetParagraphProperties().GetId(), definition);
        }
    }
}
