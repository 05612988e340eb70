/*
 * Builds style nodes from an XML reader. ParseRoot walks the children of the current element and
 * sends each child whose local name is in the element table to ParseItem. ParseItem maps that name
 * to one of six parsers. Each parser reads its attributes and then calls ParseFilters, which
 * collects filter operations from the element's own children. Name lookups use dictionaries that
 * are built on first use from StringTable5 keys and cached in shared CharMapTables fields. The
 * reader is kept in a field that every call overwrites. CharToken, a graph node holding one
 * character and a terminal flag, is also declared here.
 */
using System.Collections.Generic;

internal sealed class ElementParser2 : IStyleResolver
{
    /// <summary>
    /// Key ids for the six element names. The position of each id is the index that ParseItem
    /// switches on, so the order must match that switch.
    /// </summary>
    private static readonly int[] ElementKeys = new int[]
    {
        -844399763, -844399760, -844399870, -844399854, -844399837, -844399819
    };

    /// <summary>
    /// Key ids for the 28 filter names. Position i selects case i in AddFilter, so this array and
    /// that switch must be reordered together.
    /// </summary>
    private static readonly int[] FilterKeys = new int[]
    {
        -844867749, -844399670, -844399653, -844728216, -844399636, -844399618, -844399744,
        -844867830, -844727067, -844698220, -844399723, -844399706, -844914895, -844399689,
        -844399686, -844397491, -844397485, -844397468, -844397462, -844397443, -844728285,
        -844397568, -844397549, -844664051, -844397530, -844397527, -844865060, -844397508
    };

    /// <summary>
    /// Current reader. ParseRoot and ParseItem set it on entry, and every private parser reads from
    /// it.
    /// </summary>
    private XmlReaderWrapper reader;

    public IStyleBuilder ParseRoot(XmlReaderWrapper xmlReader)
    {
        reader = xmlReader;
        IStyleBuilder result = null;
        string name = reader.GetLocalName();
        // Loops while AdvanceToEnd reports more content inside the element named by name, which is
        // captured before the loop starts.
        while (reader.AdvanceToEnd(name))
        {
            string current = reader.GetLocalName();
            if (current != null)
            {
                // Built once and then shared through a static field. ParseItem builds an
                // equivalent table from the same keys in CharMapTable04.
                if (CharMapTables.CharMapTable03 == null)
                {
                    CharMapTables.CharMapTable03 = CreateIndex(ElementKeys);
                }

                int index;
                if (CharMapTables.CharMapTable03.TryGetValue(current, out index))
                {
                    IStyleBuilder item = ParseItem(reader);
                    if (item != null)
                    {
                        // Each later match overwrites an earlier one, so if several children are
                        // recognised the last non-null item is returned. If none is recognised,
                        // the result is null.
                        result = item;
                    }

                    continue;
                }
            }

            // Reached for nodes with no local name and for unrecognised elements, so their content
            // is skipped before the loop continues.
            reader.SkipCurrentElement();
        }

        return result;
    }

    public IStyleBuilder ParseItem(XmlReaderWrapper xmlReader)
    {
        reader = xmlReader;
        string name = xmlReader.GetLocalName();
        if (name == null)
        {
            return null;
        }

        if (CharMapTables.CharMapTable04 == null)
        {
            CharMapTables.CharMapTable04 = CreateIndex(ElementKeys);
        }

        int index;
        if (CharMapTables.CharMapTable04.TryGetValue(name, out index))
        {
            // The index is the name's position in ElementKeys. For example, the name of the first
            // key leads to ParseTransform and the name of the last key leads to ParseSection.
            switch (index)
            {
                case 0:
                    return ParseTransform();
                case 1:
                    return ParseText();
                case 2:
                    return ParseSelection();
                case 3:
                    return ParseTable();
                case 4:
                    return ParseLabel();
                case 5:
                    return ParseSection();
            }
        }

        return null;
    }

    /// <summary>
    /// Maps each looked-up string to its position in keyIds. Dictionary.Add throws if two ids
    /// resolve to the same string.
    /// </summary>
    private static Dictionary<string, int> CreateIndex(int[] keyIds)
    {
        Dictionary<string, int> index = new Dictionary<string, int>(keyIds.Length);
        for (int i = 0; i < keyIds.Length; i++)
        {
            index.Add(StringTable5.Lookup(keyIds[i]), i);
        }

        return index;
    }

    private FilterableNode ParseSection()
    {
        SectionElement section = new SectionElement();
        section.SetValue(reader.GetAttributeOrDefault(StringTable5.Lookup(-844727135), string.Empty));
        section.SetTarget(reader.GetAttributeOrDefault(StringTable5.Lookup(-844399816), string.Empty));
        section.SetFilters(ParseFilters());
        return section;
    }

    /// <summary>
    /// Reads filters from the children of the current element in document order and skips unknown
    /// children. An element with no recognised children gives an empty list, not null.
    /// </summary>
    private List<INodeOperation> ParseFilters()
    {
        List<INodeOperation> filters = new List<INodeOperation>();
        string name = reader.GetLocalName();
        while (reader.AdvanceToEnd(name))
        {
            string current = reader.GetLocalName();
            if (current != null)
            {
                if (CharMapTables.CharMapTable05 == null)
                {
                    CharMapTables.CharMapTable05 = CreateIndex(FilterKeys);
                }

                int index;
                if (CharMapTables.CharMapTable05.TryGetValue(current, out index))
                {
                    AddFilter(filters, index);
                    continue;
                }
            }

            reader.SkipCurrentElement();
        }

        return filters;
    }

    /// <summary>
    /// Most cases read an amount through ReadAmount. Cases 6, 7, 8, 15 and 16 read no attribute,
    /// and cases 12 and 14 read the same attribute as an angle. Any index outside 0 to 27 adds
    /// nothing.
    /// </summary>
    private void AddFilter(List<INodeOperation> filters, int index)
    {
        switch (index)
        {
            case 0:
                filters.Add(ReadAmount(new AlphaEffect()));
                break;
            case 1:
                filters.Add(ReadAmount(new BulletItem()));
                break;
            case 2:
                filters.Add(ReadAmount(new ColorTransform2()));
                break;
            case 3:
                filters.Add(ReadAmount(new ColorAlphaFilter()));
                break;
            case 4:
                filters.Add(ReadAmount(new CodeBlock()));
                break;
            case 5:
                filters.Add(ReadAmount(new RuleBlock()));
                break;
            case 6:
                filters.Add(new LineBreak());
                break;
            case 7:
                filters.Add(new HorizontalRule());
                break;
            case 8:
                filters.Add(new TableOfContents());
                break;
            case 9:
                filters.Add(ReadAmount(new HeadingBlock()));
                break;
            case 10:
                filters.Add(ReadAmount(new ScaleTransformer()));
                break;
            case 11:
                filters.Add(ReadAmount(new BrightnessColorTransform()));
                break;
            case 12:
                AddOption(filters);
                break;
            case 13:
                filters.Add(ReadAmount(new LinkSpan()));
                break;
            case 14:
                AddColumn(filters);
                break;
            case 15:
                filters.Add(new InverseMapper());
                break;
            case 16:
                filters.Add(new CodeSpan());
                break;
            case 17:
                filters.Add(ReadAmount(new StrongSpan()));
                break;
            case 18:
                filters.Add(ReadAmount(new LineWidthScaler()));
                break;
            case 19:
                filters.Add(ReadAmount(new TranslateTransformer()));
                break;
            case 20:
                filters.Add(ReadAmount(new OpacityFilter()));
                break;
            case 21:
                filters.Add(ReadAmount(new ScaleTransform()));
                break;
            case 22:
                filters.Add(ReadAmount(new OpacityFilter2()));
                break;
            case 23:
                filters.Add(ReadAmount(new EscapeSpan()));
                break;
            case 24:
                filters.Add(ReadAmount(new AutoLink()));
                break;
            case 25:
                filters.Add(ReadAmount(new SpacingAdjuster()));
                break;
            case 26:
                filters.Add(ReadAmount(new SuperscriptSpan()));
                break;
            case 27:
                filters.Add(ReadAmount(new MathSpan()));
                break;
        }
    }

    /// <summary>
    /// Reads the attribute as a double, using 0 as the default, and wraps it in a Dimension. It
    /// returns the same filter instance so the call can be nested inside Add.
    /// </summary>
    private ColorFilterBase ReadAmount(ColorFilterBase filter)
    {
        filter.SetAmount(new Dimension(reader.GetDoubleAttribute(StringTable5.Lookup(-844727135), 0d)));
        return filter;
    }

    private void AddColumn(List<INodeOperation> filters)
    {
        ColumnItem column = new ColumnItem();
        column.SetAngle(new Angle(reader.GetDoubleAttribute(StringTable5.Lookup(-844727135), 0d)));
        filters.Add(column);
    }

    private void AddOption(List<INodeOperation> filters)
    {
        OptionItem option = new OptionItem();
        option.SetAngle(new Angle(reader.GetDoubleAttribute(StringTable5.Lookup(-844727135), 0d)));
        filters.Add(option);
    }

    private FilterableNode ParseLabel()
    {
        LabelElement4 label = new LabelElement4();
        label.SetText(reader.GetAttributeOrDefault(StringTable5.Lookup(-844727135), string.Empty));
        label.SetFilters(ParseFilters());
        return label;
    }

    private FilterableNode ParseTable()
    {
        TableElement2 table = new TableElement2();
        table.SetFirstAxis(new Axis(reader.GetAttributeOrDefault(StringTable5.Lookup(-844728657), string.Empty)));
        table.SetSecondAxis(new Axis(reader.GetAttributeOrDefault(StringTable5.Lookup(-844755262), string.Empty)));
        table.SetThirdAxis(new Axis(reader.GetAttributeOrDefault(StringTable5.Lookup(-844752831), string.Empty)));
        table.SetFilters(ParseFilters());
        return table;
    }

    /// <summary>
    /// If the attribute equals one particular string, this returns an EmptyElement instead of a
    /// SelectionElement. Otherwise SelectionHelper.Parse turns the value into a mode. Filters are
    /// read in both cases.
    /// </summary>
    private IStyleBuilder ParseSelection()
    {
        string value = reader.GetAttributeOrDefault(StringTable5.Lookup(-844727135), string.Empty);
        if (value == StringTable5.Lookup(-844397375))
        {
            EmptyElement empty = new EmptyElement();
            empty.SetFilters(ParseFilters());
            return empty;
        }

        SelectionElement selection = new SelectionElement();
        selection.SetMode(SelectionHelper.Parse(value));
        selection.SetFilters(ParseFilters());
        return selection;
    }

    private FilterableNode ParseText()
    {
        TextElement4 text = new TextElement4();
        text.SetText(reader.GetAttributeOrDefault(StringTable5.Lookup(-844727135), string.Empty));
        text.SetFilters(ParseFilters());
        return text;
    }

    /// <summary>
    /// The scale is read as an integer attribute with a default of 0 and converted to double before
    /// it is wrapped in an Angle.
    /// </summary>
    private FilterableNode ParseTransform()
    {
        TransformSettings2 settings = new TransformSettings2();
        settings.SetScale(new Angle((double)reader.GetIntAttribute(StringTable5.Lookup(-844914895), 0)));
        settings.SetPrimary(new Axis(reader.GetAttributeOrDefault(StringTable5.Lookup(-844397468), string.Empty)));
        settings.SetSecondary(new Axis(reader.GetAttributeOrDefault(StringTable5.Lookup(-844664051), string.Empty)));
        settings.SetFilters(ParseFilters());
        return settings;
    }
}

/// <summary>
/// Graph node holding a single character, which GetSymbol returns as a one-character string, plus a
/// terminal flag. The tag and action go to the base constructor.
/// </summary>
internal sealed class CharToken : GraphNodeBase
{
    protected char symbol;

    internal bool isTerminal;

    public CharToken(int tag, int action, char symbol, bool isTerminal) :
        base(tag, action)
    {
        this.symbol = symbol;
        this.isTerminal = isTerminal;
    }

    public string GetSymbol()
    {
        return this.symbol.ToString();
    }

    public bool GetIsTerminal()
    {
        return this.isTerminal;
    }
}
