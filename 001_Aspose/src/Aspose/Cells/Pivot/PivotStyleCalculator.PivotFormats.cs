namespace Aspose.Cells.Pivot
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;    

    using Aspose.Cells.Drawing;
    using Aspose.Cells.Drawing.Diagram;
    using Aspose.Cells.Rendering;
    using Aspose.Cells.Charts;
    using Aspose.Cells.GeoSpatial;
    using Aspose.Cells.Colors;
    using Aspose.Cells.Tables;
    using Aspose.Cells.Utility;
    using Aspose.Cells.DataBar;
    using Aspose.Cells.Markup;
    using Aspose.Cells.WebExtension;
    using Aspose.Cells.FeatureRestriction;
    using Aspose.Cells.IconSet;
    using Aspose.Cells.Slicers;
    using Aspose.Cells.Drawing.Connector;
    using Aspose.Cells.Drawing.Geometry;


#if SL && !SILVERLIGHT
    using Color = System.Windows.Media.Color;
    using Environment = System.Environment;
    using Convert = System.Convert;
#endif
    /// <summary>
    /// 样式计算器
    /// </summary>
    partial class PivotStyleCalculator
    {
        /// <summary>
        /// 叠加样式
        /// </summary>
        /// <param name="style"></param>
        /// <param name="conditionalStyle"></param>
        private void ApplyToCellStyleForPivotSxFormats(Style style, Style conditionalStyle)
        {
            if (conditionalStyle.IsModified(StyleModifyFlag.Font))
            {
                if (conditionalStyle.IsModified(StyleModifyFlag.FontName)) style.Font.SetInternalName(conditionalStyle.Font.Name, true, conditionalStyle.Font.SchemeType);
                if (conditionalStyle.IsModified(StyleModifyFlag.FontSize)) style.Font.Size = conditionalStyle.Font.Size;
                if (conditionalStyle.IsModified(StyleModifyFlag.FontColor))
                {
                    style.Font.InnerCopyColor(conditionalStyle.Font);
                    style.SetModified(StyleModifyFlag.FontColor);
                }
                if (conditionalStyle.IsModified(StyleModifyFlag.FontItalic))
                    style.Font.IsItalic = conditionalStyle.Font.IsItalic;
                if (conditionalStyle.IsModified(StyleModifyFlag.FontWeight))
                    style.Font.IsBold = conditionalStyle.Font.IsBold;
                if (conditionalStyle.IsModified(StyleModifyFlag.FontUnderline))
                    style.Font.Underline = conditionalStyle.Font.Underline;
                if (conditionalStyle.IsModified(StyleModifyFlag.FontScript))
                    style.Font.BaseLine = conditionalStyle.Font.BaseLine;
                if (conditionalStyle.IsModified(StyleModifyFlag.FontStrike))
                    style.Font.IsStrikeout = conditionalStyle.Font.IsStrikeout;

            }
            if (conditionalStyle.IsModified(StyleModifyFlag.Borders))
            {
                if (conditionalStyle.IsModified(StyleModifyFlag.LeftBorder) && conditionalStyle.Borders[BorderType.LeftBorder].LineStyle != CellBorderType.None)
                {
                    style.Borders[BorderType.LeftBorder].Copy(conditionalStyle.Borders[BorderType.LeftBorder]);
                    style.SetModified(StyleModifyFlag.LeftBorder);
                }
                if (conditionalStyle.IsModified(StyleModifyFlag.RightBorder) && conditionalStyle.Borders[BorderType.RightBorder].LineStyle != CellBorderType.None)
                {
                    style.Borders[BorderType.RightBorder].Copy(conditionalStyle.Borders[BorderType.RightBorder]);
                    style.SetModified(StyleModifyFlag.RightBorder);
                }
                if (conditionalStyle.IsModified(StyleModifyFlag.TopBorder) && conditionalStyle.Borders[BorderType.TopBorder].LineStyle != CellBorderType.None)
                {
                    style.Borders[BorderType.TopBorder].Copy(conditionalStyle.Borders[BorderType.TopBorder]);
                    style.SetModified(StyleModifyFlag.TopBorder);
                }
                if (conditionalStyle.IsModified(StyleModifyFlag.BottomBorder) && conditionalStyle.Borders[BorderType.BottomBorder].LineStyle != CellBorderType.None)
                {
                    style.Borders[BorderType.BottomBorder].Copy(conditionalStyle.Borders[BorderType.BottomBorder]);
                    style.SetModified(StyleModifyFlag.BottomBorder);

                }
                if (conditionalStyle.IsModified(StyleModifyFlag.DiagonalUpBorder) && conditionalStyle.Borders[BorderType.DiagonalUp].LineStyle != CellBorderType.None)
                {
                    style.Borders[BorderType.DiagonalUp].Copy(conditionalStyle.Borders[BorderType.DiagonalUp]);
                    style.SetModified(StyleModifyFlag.DiagonalUpBorder);
                }
                if (conditionalStyle.IsModified(StyleModifyFlag.DiagonalDownBorder) && conditionalStyle.Borders[BorderType.DiagonalDown].LineStyle != CellBorderType.None)
                {
                    style.Borders[BorderType.DiagonalDown].Copy(conditionalStyle.Borders[BorderType.DiagonalDown]);
                    style.SetModified(StyleModifyFlag.DiagonalDownBorder);
                }
            }
            if (conditionalStyle.IsModified(StyleModifyFlag.CellShading))
            {
                if (style.IsGradient)
                {
                    style.IsGradient = false;
                }

                if (conditionalStyle.IsModified(StyleModifyFlag.Pattern))
                {
                    if (conditionalStyle.Pattern == BackgroundType.None && style.IsModified(StyleModifyFlag.Pattern))
                    {
                        // 是否为无模式的一次为真的条件格式
                    }
                    else
                    {
                        style.Pattern = conditionalStyle.Pattern;
                    }
                }
                if (conditionalStyle.IsModified(StyleModifyFlag.ForegroundColor))
                {
                    style.ForeInternalColor.InnerCopy(conditionalStyle.ForeInternalColor);
                    style.SetModified(StyleModifyFlag.ForegroundColor);
                    if (style.Pattern == BackgroundType.None && !conditionalStyle.IsModified(StyleModifyFlag.BackgroundColor)) style.Pattern = BackgroundType.Solid;
                }
                if (conditionalStyle.IsModified(StyleModifyFlag.BackgroundColor))
                {
                    if (style.Pattern == BackgroundType.None || style.Pattern == BackgroundType.Solid)
                    {
                        style.IsGradient = false;




                        style.Pattern = BackgroundType.Solid;


                        style.ForeInternalColor.InnerCopy(conditionalStyle.BackgroundInternalColor);
                        style.SetModified(StyleModifyFlag.ForegroundColor);
                    }
                    else
                    {
                        style.BackgroundInternalColor.InnerCopy(conditionalStyle.BackgroundInternalColor);
                        style.SetModified(StyleModifyFlag.BackgroundColor);
                    }
                }
            }
            if (conditionalStyle.IsGradient)
            {
                style.IsGradient = true;
                style.Variant = conditionalStyle.Variant;
                style.GradientStyleType = conditionalStyle.GradientStyleType;
                style.ForegroundColor = conditionalStyle.ForegroundColor;
                style.SetModified(StyleModifyFlag.ForegroundColor);
                style.BackgroundColor = conditionalStyle.BackgroundColor;
                style.SetModified(StyleModifyFlag.BackgroundColor);
            }
            if (conditionalStyle.IsModified(StyleModifyFlag.HorizontalAlignment))
            {
                style.HorizontalAlignment = conditionalStyle.HorizontalAlignment;
            }
            if (conditionalStyle.IsModified(StyleModifyFlag.VerticalAlignment))
            {
                style.VerticalAlignment = conditionalStyle.VerticalAlignment;
            }

            if (conditionalStyle.IsModified(StyleModifyFlag.Rotation))
            {
                style.RotationAngle = conditionalStyle.RotationAngle;
            }
            if (conditionalStyle.IsModified(StyleModifyFlag.Indent))
            {
                style.IndentLevel = conditionalStyle.IndentLevel;
            }
            if (conditionalStyle.IsModified(StyleModifyFlag.RelativeIndent))
            {
                int temp = style.IndentLevel + conditionalStyle.RelativeIndent;
                temp = temp < 0 ? 0 : temp;
                style.IndentLevel = temp;
            }
            if (conditionalStyle.IsModified(StyleModifyFlag.NumberFormat))
            {
                if (String.IsNullOrEmpty(conditionalStyle.InnerCustom))
                {
                    style.SetInternalNumber(conditionalStyle.Number);
                }
                else
                {
                    PivotUtil.SetCustomNumberFormat(conditionalStyle.InnerCustom, style);
                }
            }
            if (conditionalStyle.IsModified(StyleModifyFlag.WrapText))
            {
                style.IsTextWrapped = conditionalStyle.IsTextWrapped;
            }
            if (conditionalStyle.IsModified(StyleModifyFlag.ShrinkToFit))
            {
                style.ShrinkToFit = conditionalStyle.ShrinkToFit;
            }
        }

        internal static int HighestPrivelege = 50;
        /// <summary>
        /// 对单元格式应用透视表样式
        /// </summary>
        /// <param name="rowIndex">行号</param>
        /// <param name="colIndex">列号</param>
        /// <param name="style">样式</param>
        /// <param name="action">动作：清除原样式/修改样式</param>
        private void ApplyPivotFormatToCell(int rowIndex, int colIndex, Style style, PivotFormatActionType action)
        {
            if (rowIndex < 0 || colIndex < 0)
                return;
            Cell cell = cells.GetCell(rowIndex, colIndex, false);
            if (action == PivotFormatActionType.Clear)
            {
                cell.SetReadStyle(new Style(Sheets));
            }
            else
            {
                Style cellStyle = cell.GetStyle();
                if (style != null)
                {
                    ApplyToCellStyleForPivotSxFormats(cellStyle, style);
                    if (rowIndex < m_PivotTable._row)
                    {
                        if (!style.IsModified(StyleModifyFlag.VerticalAlignment) && Sheets.Workbook.Settings != null
                             && Sheets.Workbook.Settings._LoadOptions != null
                             && Sheets.Workbook.Settings._LoadOptions.DefaultStyleSettings != null)
                        {
                            cellStyle.VerticalAlignment = Sheets.Workbook.Settings._LoadOptions.DefaultStyleSettings.VerticalAlignment;
                        }

                    }
                }
                if (m_PivotTable.MergeLabels)
                {
                    if (cell.Row < m_PivotTable.firstDataRow)
                    {
                        cellStyle.HorizontalAlignment = TextAlignmentType.Center;
                        if ((cell.Row > m_PivotTable._row) && (cell.Column >= m_PivotTable.firstDataCol))
                        {
                            cellStyle.VerticalAlignment = TextAlignmentType.Center;
                            cellStyle.IsTextWrapped = true;
                        }
                    }
                    else
                    {
                        if (cell.Column < m_PivotTable.firstDataCol)
                        {
                            cellStyle.HorizontalAlignment = TextAlignmentType.Center;
                            cellStyle.VerticalAlignment = TextAlignmentType.Center;
                            cellStyle.IsTextWrapped = true;
                        }
                    }
                }
                cell.InnerSetStyle(cellStyle, true);
            };
        }

        private void CreateFormat(PivotTableFormat format)
        {
            Sheets.Workbook.m_InterruptMonitor.CheckInterrupt();
            Style style = format.GetReadStyle();
            PivotArea area = format._PivotArea;
            PivotFormatActionType action = format._ActionType;
            List<CellArea> areas = area.ToRanges(false);

            for (int i = 0; i < areas.Count; i++)
            {
                CellArea cellArea = areas[i];
                for (int row = cellArea.StartRow; row <= cellArea.EndRow; row++)
                {
                    for (int col = cellArea.StartColumn; col <= cellArea.EndColumn; col++)
                    {
                        ApplyPivotFormatToCell(row, col, style, action);
                    }
                }
            }
        }

        internal static int GetCompactFieldCount(PivotFieldCollection fields, int index)
        {
            int count = 0;
            for (int i = 0; i < index; i++)
            {
                PivotField field = fields[i];
                if ((field.ShowCompact && field.ShowInOutlineForm) ||
                    (field.IsPivotDataField && fields._u_pivotTable.IsOutlineData && fields._u_pivotTable.IsCompactData))
                {
                    count++;
                    continue;
                }


            }

            return count;
        }
        /// <summary>
        /// 获取初始化格式
        /// </summary>
        /// <param name="dxIndex"></param>
        /// <returns></returns>
        private Style GetDefaultInitStyle(int dxIndex)
        {
            if (dxIndex == 0)
            {
                return new Style(Sheets);
            }
            else
            {
                Style s = null;
                if (dxIndex > 0 && dxIndex < m_PivotTable.pivotStyles.Count)
                {
                    s = new Style(Sheets);
                    s.InnerCopy(m_PivotTable.pivotStyles[dxIndex], null);
                }

                return s;
            }
        }
    }
}
