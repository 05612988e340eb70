/*
 * Translates a section's multi-column page setup into CSS column declarations on the element that
 * renders it. ApplyColumns first rejects a null section and then returns without any change when
 * the section has one column or none. Only after that does it require the element and stylesheet,
 * so those may be null for single-column sections. It then fetches or creates the element's
 * declaration collection and adds the wrap mode, the column count, an optional column rule, and a
 * width and gap in points.
 */
using System;
using ZenbeMex;
using GalnoRas.Editor.HtmlCss.Css.DataTypes;

static class SectionColumns
{
    internal static void ApplyColumns(Section section, Element3 element, CssStylesheet stylesheet)
    {
        if (section == null)
        {
            throw new ArgumentNullException(StringResolver.Resolve(-1069171790), StringResolver.Resolve(-1069186044));
        }

        if (!IsMultiColumn(section))
        {
            return;
        }

        if (element == null)
        {
            throw new ArgumentNullException(StringResolver.Resolve(-1069171889), StringResolver.Resolve(-1069181779));
        }

        if (stylesheet == null)
        {
            throw new ArgumentNullException(StringResolver.Resolve(-1069171900), StringResolver.Resolve(-1069181854));
        }

        DeclarationCollection columns;
        TextColumnCollection textColumns = section.PageSetup.TextColumns;

        int columnCount = textColumns.Count;
        // Declarations are added to the collection that belongs to this element in the stylesheet,
        // creating it when it is absent.
        columns = StyleEntries.GetOrCreateEntries((HtmlNode)element, null, stylesheet);
        columns.Add(WordWrapValue.ModeOne);
        // The count is narrowed to a byte, so the declared count matches the section only up to
        // 255 columns.
        columns.Add(ColumnCount.FromNumber((byte)columnCount));

        // A separator line between columns becomes a solid rule with the initial rule width.
        if (textColumns.LineBetween)
        {
            columns.Add(ColumnRuleStyleValue.FromStyle(BorderStyle2.Solid));
            columns.Add(ColumnRuleWidth.Initial);
        }

        if (textColumns.EvenlySpaced)
        {
            double width = textColumns.Width;
            double space = textColumns.Spacing;

            columns.Add(ColumnWidth.FromLength(Length.FromValueWithUnit(width, Length.Unit.Point)));
            columns.Add(ColumnGapValue.FromLength(Length.FromValueWithUnit(space, Length.Unit.Point)));
        }
        else
        {
            // Because at least two columns are guaranteed here, the spacing array has at least one
            // slot: one gap fewer than there are columns.
            double[] width = new double[columnCount];
            double[] space = new double[columnCount - 1];

            for (int i = 0; i < columnCount; i++)
            {
                TextColumn column = textColumns[i];

                width[i] = column.Width;

                if (i < (columnCount - 1))
                {
                    // The last column's space-after is left out, since no column follows it.
                    space[i] = column.SpaceAfter;
                }
            }

            // Uneven columns are reduced to averages. For example, widths of 100 and 200 points
            // give a column width of 150 points.
            double columnWidth = CollectionHelpers.Average(width);
            double columnSpace = CollectionHelpers.Average(space);

            columns.Add(ColumnWidth.FromLength(Length.FromValueWithUnit(columnWidth, Length.Unit.Point)));
            columns.Add(ColumnGapValue.FromLength(Length.FromValueWithUnit(columnSpace, Length.Unit.Point)));
        }
    }

    private static bool IsMultiColumn(Section section)
    {
        return section.PageSetup.TextColumns.Count > 1;
    }
}
