/*
 * Converts a presentation table into the editor's element tree and adds one CSS rule per cell to a
 * stylesheet. ConvertTable builds a table root under the given parent, converts the table's own
 * shape onto that root, and sends each row to ConvertEdgeRow or ConvertBodyRow. Both create a row
 * node with one element per cell. ConvertCellStyle names each cell, puts its fill and size into a
 * declaration collection and adds that as a rule keyed by the name, before the cell's text frame
 * is converted.
 */
using System;
using GalnoRas.Editor.HtmlCss.Css.DataTypes;
using Aspose.Slides;

internal static class TableConverter2
{
    /// <summary>
    /// table, parent and stylesheet must be non-null, or ArgumentNullException is thrown before
    /// anything is added; context is passed on unchecked.
    /// </summary>
    internal static void ConvertTable(ITable table, Element3 parent, CssStylesheet stylesheet, PresentationContext context)
    {
        if (table is null)
        {
            throw new ArgumentNullException(nameof(table), Strings.TableManager_ProcessTable_ArguementAspTableMustBeNonNull);
        }

        if (parent == null)
        {
            throw new ArgumentNullException(nameof(parent), Strings.TableManager_ProcessTable_ArguementLibModelMustBeNonNull);
        }

        if (stylesheet is null)
        {
            throw new ArgumentNullException(nameof(stylesheet), Strings.TableManager_ProcessTable_ArguementSlideDomMustBeNonNull);
        }

        AlignAttribute tableBodyRoot = parent.PrependElement<AlignAttribute>(new AlignAttribute());
        tableBodyRoot.GetAttributes().Add(PlatformKind.Variant9);

        // All body rows share this one container, while header and footer rows each get their own
        // element directly under the table root.
        ContainerElement3 tableBodyRow = tableBodyRoot.PrependElement<ContainerElement3>(new ContainerElement3());

        ShapeConverter.ConvertShape(table, tableBodyRoot, stylesheet, context, false);

        for (int rowI = 0; rowI < table.Rows.Count; ++rowI)
        {
            IRow anyRow = table.Rows[rowI];

            // A row is a header only when FirstRow is set and it is row 0, so a one-row table with
            // both FirstRow and LastRow set gets a header and no footer. With three rows and only
            // LastRow set, rows 0 and 1 go to the body container and row 2 to a footer element.
            if (table.FirstRow && rowI == 0)
            {
                PlainMarkerElement headerRow = tableBodyRoot.PrependElement<PlainMarkerElement>(new PlainMarkerElement());
                ConvertEdgeRow(anyRow, headerRow, stylesheet);
            }
            else if (table.LastRow && rowI == table.Rows.Count - 1)
            {
                NavElement footerRow = tableBodyRoot.PrependElement<NavElement>(new NavElement());
                ConvertEdgeRow(anyRow, footerRow, stylesheet);
            }
            else
            {
                ConvertBodyRow(anyRow, tableBodyRow, stylesheet);
            }
        }
    }


    /// <summary>
    /// Used for both header and footer rows. Each call adds a new row node under the given element,
    /// with one PositionElement per cell.
    /// </summary>
    private static void ConvertEdgeRow(IRow row, Element3 parent, CssStylesheet stylesheet)
    {
        ContainerNode rowHolder = parent.PrependElement<ContainerNode>(new ContainerNode());

        foreach (ICell column in row)
        {
            PositionElement headerCellInfo = rowHolder.PrependElement<PositionElement>(new PositionElement());
            // Spans are copied straight from the cell, so merged cells keep their extent.
            headerCellInfo.SetColumnSpan(column.ColSpan);
            headerCellInfo.SetRowSpan(column.RowSpan);

            // The cell's style is registered before its text is converted. Each text frame gets a
            // fresh, empty DeclarationCollection and a flag that is true only when the cell fill's
            // RotateWithShape is NullableBool.True.
            ConvertCellStyle(headerCellInfo, column, stylesheet);

            // And call base processing method for OOXML.
            TextFrameConverter.ConvertTextFrame(column.TextFrame, headerCellInfo, stylesheet, new DeclarationCollection(), column.CellFormat.FillFormat.RotateWithShape == NullableBool.True);
        }
    }


    /// <summary>
    /// Follows the same steps as ConvertEdgeRow, except that each cell becomes a ContainerElement
    /// instead of a PositionElement.
    /// </summary>
    private static void ConvertBodyRow(IRow row, Element3 parent, CssStylesheet stylesheet)
    {
        ContainerNode rowHolder = parent.PrependElement<ContainerNode>(new ContainerNode());

        foreach (ICell column in row)
        {
            ContainerElement dataCellInfo = rowHolder.PrependElement<ContainerElement>(new ContainerElement());

            dataCellInfo.SetColumnSpan(column.ColSpan);
            dataCellInfo.SetRowSpan(column.RowSpan);

            ConvertCellStyle(dataCellInfo, column, stylesheet);

            // And call base processing method for OOXML.
            TextFrameConverter.ConvertTextFrame(column.TextFrame, dataCellInfo, stylesheet, new DeclarationCollection(), column.CellFormat.FillFormat.RotateWithShape == NullableBool.True);
        }
    }


    /// <summary>
    /// The generated name serves both as the node's class value and as the rule's IdSelector, so
    /// both come from the same string.
    /// </summary>
    private static void ConvertCellStyle(HtmlNode node, ICell cell, CssStylesheet stylesheet)
    {
        string idAsString = NameGenerator.GetFor(node);
        // For Css properties struct.
        DeclarationCollection backedCell = new DeclarationCollection();

        node.GetAttributes().GetClassAttribute().SetValue(new CssClassList(idAsString, false));

        // Get fill style from cell. If it unset, it'll looking for the fill style in table style, then - in table 
        // default style, if all are unset - will be set default fill style, that does not set cached data (looks like 
        // empty filling).
        FillConverter.ConvertFill(cell.CellFormat.GetEffective().FillFormat, backedCell, node);

        // Get height and width from the cell.
        backedCell.Contains2(Height.FromLength(Length.FromValueWithUnit(cell.Height, Length.Unit.Point)));
        // Cell width and height are used as point values without conversion.
        backedCell.Contains2(CssWidth.FromLength(Length.FromValueWithUnit(cell.Width, Length.Unit.Point)));

        // Saving cell.
        stylesheet.Add(new StyleBlock(new IdSelector(idAsString), backedCell));
    }
}
