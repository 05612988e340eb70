/// <summary>
/// Resolves the box kind of an element, turning inline kinds into block kinds where the layout requires it.
/// </summary>
internal sealed class KeywordValueResolver : NamedValueParser
{
    /// <summary>
    /// Maps each keyword text produced by StringDecoder2 to its shared palette value. A single
    /// registry serves every instance and is filled once by the static constructor.
    /// </summary>
    private static readonly Registry2<CssValue3> Keywords;

    static KeywordValueResolver()
    {
        Keywords = new Registry2<CssValue3>();
        Keywords.Add(StringDecoder2.GetString(1580698015), ValueCatalog.Palette.Inline);
        Keywords.Add(StringDecoder2.GetString(1580696413), ValueCatalog.Palette.Block);
        Keywords.Add(StringDecoder2.GetString(1580672018), ValueCatalog.Palette.ListItem);
        Keywords.Add(StringDecoder2.GetString(1580456835), ValueCatalog.Palette.RunIn);
        Keywords.Add(StringDecoder2.GetString(1580696401), ValueCatalog.Palette.InlineBlock);
        Keywords.Add(StringDecoder2.GetString(1580663181), ValueCatalog.Palette.Table);
        Keywords.Add(StringDecoder2.GetString(1580456854), ValueCatalog.Palette.InlineTable);
        Keywords.Add(StringDecoder2.GetString(1580456867), ValueCatalog.Palette.TableRowGroup);
        Keywords.Add(StringDecoder2.GetString(1580456521), ValueCatalog.Palette.TableHeaderGroup);
        Keywords.Add(StringDecoder2.GetString(1580456528), ValueCatalog.Palette.TableFooterGroup);
        Keywords.Add(StringDecoder2.GetString(1580666196), ValueCatalog.Palette.TableRow);
        Keywords.Add(StringDecoder2.GetString(1580456571), ValueCatalog.Palette.TableColumnGroup);
        Keywords.Add(StringDecoder2.GetString(1580719780), ValueCatalog.Palette.TableColumn);
        Keywords.Add(StringDecoder2.GetString(1580663370), ValueCatalog.Palette.TableCell);
        Keywords.Add(StringDecoder2.GetString(1580695228), ValueCatalog.Palette.TableCaption);
        Keywords.Add(StringDecoder2.GetString(1580572098), ValueCatalog.Palette.Flex);
        Keywords.Add(StringDecoder2.GetString(1580412112), ValueCatalog.Palette.InlineFlex);
        Keywords.Add(StringDecoder2.GetString(1580699529), ValueCatalog.Palette.None);
        Keywords.Add(StringDecoder2.GetString(1580408878), ValueCatalog.Palette.Grid);
        Keywords.Add(StringDecoder2.GetString(1580408867), ValueCatalog.Palette.InlineGrid);
    }

    public override string GetKeyName()
    {
        return StringDecoder2.GetString(1580726235);
    }

    public override ValueKind2 GetValueType()
    {
        return ValueKind2.Display;
    }

    public override bool IsInherited()
    {
        return false;
    }

    public override CssValue3 GetInitialValue()
    {
        return ValueCatalog.Palette.Inline;
    }

    /// <summary>
    /// Takes the value from the base resolver and then decides whether it must become a block kind.
    /// None is returned at once. Any other value has its position, float and parent display
    /// computed to test the conditions below.
    /// </summary>
    public override CssValue3 ResolveValue(Element6 element, StyleEngine engine, TextBoundary boundary, CssStyleDeclaration declaration, CssValue3 specified, int index)
    {
        CssValue3 value = base.ResolveValue(element, engine, boundary, declaration, specified, index);
        if (value.Equals(ValueCatalog.Palette.None))
        {
            return value;
        }

        // Position is computed for the same element and boundary as this value, so the check uses
        // the element's own computed position.
        CssValue3 position = engine.ComputeValue(element, boundary, engine.GetPropertyIndex(ValueKind2.Position));
        CssValue3 parentValue = null;
        Element6 parent;
        // With no text boundary, the parent is the element's ParentElement, or null when the
        // element itself is null. With any other boundary, the element itself is treated as the
        // parent whose display is read.
        if (boundary == TextBoundary.None)
        {
            parent = element == null ? null : element.ParentElement;
        }
        else
        {
            parent = element;
        }

        if (parent != null)
        {
            // The parent's display is computed with TextBoundary.Unknown. parentValue stays null
            // when there is no parent, so none of the flex or grid comparisons below can succeed.
            parentValue = engine.ComputeValue(parent, TextBoundary.Unknown, engine.GetPropertyIndex(ValueKind2.Display));
        }

        // Conversion applies when the element is Absolute or Fixed positioned, has a float other
        // than None, is a direct child of the document, or has a parent whose display is Flex,
        // InlineFlex, Grid or InlineGrid. The parent checks compare references.
        if (ValueCatalog.Palette.Absolute.Equals(position)
            || ValueCatalog.Palette.Fixed.Equals(position)
            || !ValueCatalog.Palette.None.Equals(engine.ComputeValue(element, boundary, engine.GetPropertyIndex(ValueKind2.Float)))
            || (element != null && ReferenceEquals(element.ParentNode, engine.GetDocument()))
            || parentValue == ValueCatalog.Palette.Flex
            || parentValue == ValueCatalog.Palette.InlineFlex
            || parentValue == ValueCatalog.Palette.Grid
            || parentValue == ValueCatalog.Palette.InlineGrid)
        {
            // The mapping goes by CSSText, and a null text leaves the value unchanged.
            string text = value.CSSText;
            if (text != null)
            {
                // This key is the one registered for InlineTable, so an InlineTable value becomes
                // Table.
                if (text == StringDecoder2.GetString(1580456854))
                {
                    return ValueCatalog.Palette.Table;
                }

                // These keys are the ones registered for Inline, InlineBlock, TableRowGroup,
                // TableHeaderGroup, TableFooterGroup, TableRow, TableColumnGroup, TableColumn,
                // TableCell and TableCaption. All of them become Block, so a floated TableCell
                // computes to Block.
                if (text == StringDecoder2.GetString(1580698015)
                    || text == StringDecoder2.GetString(1580696401)
                    || text == StringDecoder2.GetString(1580456867)
                    || text == StringDecoder2.GetString(1580456521)
                    || text == StringDecoder2.GetString(1580456528)
                    || text == StringDecoder2.GetString(1580666196)
                    || text == StringDecoder2.GetString(1580456571)
                    || text == StringDecoder2.GetString(1580719780)
                    || text == StringDecoder2.GetString(1580663370)
                    || text == StringDecoder2.GetString(1580695228))
                {
                    return ValueCatalog.Palette.Block;
                }

                // InlineFlex becomes Flex and, just below, InlineGrid becomes Grid.
                if (text == StringDecoder2.GetString(1580412112))
                {
                    return ValueCatalog.Palette.Flex;
                }

                if (text == StringDecoder2.GetString(1580408867))
                {
                    return ValueCatalog.Palette.Grid;
                }
            }
            // Values such as Block, ListItem, RunIn, Table, Flex or Grid come back as they are.
            return value;
        }
        return value;
    }

    /// <summary>
    /// Hands out the shared registry itself rather than a copy, so any change to it affects every
    /// resolver.
    /// </summary>
    public override Registry2<CssValue3> GetKeywords()
    {
        return Keywords;
    }
}
