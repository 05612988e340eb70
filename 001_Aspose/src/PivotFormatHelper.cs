/*
 * Static pivot-table helpers that call RetainBlankForPivot on row fields according to the
 * auto-format type, test whether any pivot field shows in outline form, and build Style objects
 * with borders or alignment.
 */
using System.Drawing;

using Aspose.Cells;
using Aspose.Cells.Pivot;

internal sealed class PivotFormatHelper
{
    internal static void ApplyPivotRowIndents(PivotTable pivotTable)
    {
        // A table with a report filter is left unchanged whatever its format type. Format types
        // not listed below also leave it unchanged.
        if (pivotTable.hasReportFilter)
        {
            return;
        }
        switch (pivotTable.AutoFormatType)
        {
            case PivotTableAutoFormatType.Report1:
            case PivotTableAutoFormatType.Report2:
            case PivotTableAutoFormatType.Report3:
            case PivotTableAutoFormatType.Report8:
            case PivotTableAutoFormatType.Report9:
                // Only the first row field gets true and the rest up to the second-to-last get
                // false; the last field is never touched. With three fields: field 0 gets true,
                // field 1 gets false, and field 2 is unchanged.
                if (pivotTable.RowFields.Count > 1)
                {
                    int index = 0;
                    while (index < (pivotTable.RowFields.Count - 1))
                    {
                        pivotTable.RowFields[index].BaseField.RetainBlankForPivot((index == 0));
                        index = (index + 1);
                    }
                }
                break;

            case PivotTableAutoFormatType.Report4:
            case PivotTableAutoFormatType.Report5:
            case PivotTableAutoFormatType.Report6:
            case PivotTableAutoFormatType.Report7:
            case PivotTableAutoFormatType.Report10:
                {
                    // Every row field except the last gets true. With zero or one field the loop
                    // does not run.
                    int index = 0;
                    while (index < (pivotTable.RowFields.Count - 1))
                    {
                        pivotTable.RowFields[index].BaseField.RetainBlankForPivot(true);
                        index = (index + 1);
                    }
                }
                break;
            case PivotTableAutoFormatType.Table1:
            case PivotTableAutoFormatType.Table2:
            case PivotTableAutoFormatType.Table3:
            case PivotTableAutoFormatType.Table4:
            case PivotTableAutoFormatType.Table5:
            case PivotTableAutoFormatType.Table7:
                // These formats use the same first-field-only rule as Report1 to Report3, Report8
                // and Report9.
                if (pivotTable.RowFields.Count > 1)
                {
                    int index = 0;
                    while (index < (pivotTable.RowFields.Count - 1))
                    {
                        pivotTable.RowFields[index].BaseField.RetainBlankForPivot((index == 0));
                        index = (index + 1);
                    }
                }
                break;
        }
    }
    /// <summary>
    /// Returns true when no checked field shows in outline form. The last field is skipped unless
    /// the parent table has a report filter, so with 4 fields and no filter only fields 0 to 2 are
    /// tested. An empty collection returns true.
    /// </summary>
    internal static bool AllFieldsHiddenInOutline(PivotFieldCollection pivotFields)
    {
        int len = pivotFields.parentPivotTable.hasReportFilter ? pivotFields.Count : (pivotFields.Count - 1);
        for (int i = 0; i < len; i++)
        {
            if (pivotFields[i].ShowInOutlineForm)
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Always leaves out the last field, whatever the report-filter state.
    /// </summary>
    internal static bool NoFieldsShownInOutline(PivotFieldCollection pivotFields)
    {
        for (int i = 0; i < (pivotFields.Count - 1); i++)
        {
            if (pivotFields[i].ShowInOutlineForm)
            {
                return false;
            }
        }
        return true;
    }


    /// <summary>
    /// Same test as AllFieldsHiddenInOutline, but the report-filter flag comes from the caller
    /// instead of the parent table.
    /// </summary>
    internal static bool IsOutlineHiddenFor(PivotFieldCollection pivotFields, bool hasReportFilter)
    {
        int len = hasReportFilter ? pivotFields.Count : (pivotFields.Count - 1);
        for (int i = 0; i < len; i++)
        {
            if (pivotFields[i].ShowInOutlineForm)
            {
                return false;
            }
        }
        return true;
    }
    /// <summary>
    /// Sets the same RGB value on border indices 3, 4, 5 and 0 for cellName on a fresh Style.
    /// </summary>
    internal static Style CreateColoredBorderStyle(WorksheetCollection worksheets, string cellName, System.Drawing.Color color)
    {
        Style st = new Style(worksheets);

        st.SetBorderColor(3, cellName, ColorType.RGB, color.ToArgb(), 0d);
        st.SetBorderColor(4, cellName, ColorType.RGB, color.ToArgb(), 0d);
        st.SetBorderColor(5, cellName, ColorType.RGB, color.ToArgb(), 0d);
        st.SetBorderColor(0, cellName, ColorType.RGB, color.ToArgb(), 0d);
        return st;
    }
    /// <summary>
    /// Uses the same four border indices as CreateColoredBorderStyle, with the color fixed to
    /// black.
    /// </summary>
    internal static Style CreateBlackBorderStyle(WorksheetCollection worksheets, string cellName)
    {
        Style st = new Style(worksheets);
        st.SetBorderColor(3, cellName, ColorType.RGB, System.Drawing.Color.Black.ToArgb(), 0d);
        st.SetBorderColor(4, cellName, ColorType.RGB, System.Drawing.Color.Black.ToArgb(), 0d);
        st.SetBorderColor(5, cellName, ColorType.RGB, System.Drawing.Color.Black.ToArgb(), 0d);
        st.SetBorderColor(0, cellName, ColorType.RGB, System.Drawing.Color.Black.ToArgb(), 0d);
        return st;
    }
    /// <summary>
    /// Right-aligns when isRTL is set and left-aligns otherwise. An indent of 0 or less leaves
    /// IndentLevel at its default.
    /// </summary>
    internal static Style CreateAlignedIndentStyle(WorksheetCollection worksheets, int indent, bool isRTL)
    {
        Style style2
            = new Style(worksheets);
        if (isRTL)
        {
            style2.HorizontalAlignment = TextAlignmentType.Right;
        }
        else
        {
            style2.HorizontalAlignment = TextAlignmentType.Left;
        }
        if (indent > 0)
        {
            style2.IndentLevel = indent;
        }
        return style2;
    }

    /// <summary>
    /// Only horizontal alignment is set; everything else keeps the new Style's defaults.
    /// </summary>
    internal static Style CreateAlignedStyle
        (WorksheetCollection worksheets, TextAlignmentType alignType)
    {
        Style style = new Style(worksheets)
        {
            HorizontalAlignment = alignType
        };
        return style;
    }
}
