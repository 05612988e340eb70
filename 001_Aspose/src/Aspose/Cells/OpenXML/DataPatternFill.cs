/*
 * Carries a cell fill's pattern name and foreground and background colors between a Style and its
 * XML form. GetPatternFillInfo builds one from a style and replaces automatic colors with
 * automatic-index colors. SetDataToStyle writes one back, copying only the colors that are not
 * automatic. IsEquals compares two instances field by field.
 */
using System;
using Aspose.Cells;

namespace Aspose.Cells.OpenXML
{
    internal class DataPatternFill
    {
        internal string PatternType = null;
        internal InternalColor FgInternalColor = new InternalColor(false);
        internal InternalColor BgInternalColor = new InternalColor(false);
        internal bool HasFg = false;

        /// <summary>
        /// Two nulls are equal and a single null is unequal. Otherwise the colors are compared
        /// first and then the pattern name by ordinal string equality; HasFg is not compared.
        /// </summary>
        internal static bool IsEquals(DataPatternFill obj1, DataPatternFill obj2)
        {
            if (obj1 == null && obj2 == null)
                return true;
            else if (obj1 == null || obj2 == null)
                return false;
            else
            {
                if (obj1.FgInternalColor.IsNotEqual(obj2.FgInternalColor))
                    return false;
                else if (obj1.BgInternalColor.IsNotEqual(obj2.BgInternalColor))
                    return false;
                else if (!obj1.PatternType.Equals(obj2.PatternType))
                    return false;
                else
                    return true;
            }
        }
        internal static DataPatternFill GetPatternFillInfo(Style style, bool isDxf)
        {
            DataPatternFill dpf = new DataPatternFill();
            dpf.BgInternalColor.InnerCopy(style.BackgroundInternalColor);
            // For a differential format the background index comes from DXfBackgroundColorIndex
            // instead of BackgroundColorIndex; the foreground uses ForegroundColorIndex in both
            // cases.
            if (style.BackgroundInternalColor.InnerAuto)
                dpf.BgInternalColor.SetInnerColor(ColorType.AutomaticIndex, isDxf ? style.DXfBackgroundColorIndex : style.BackgroundColorIndex);
            dpf.FgInternalColor.InnerCopy(style.ForeInternalColor);
            if (style.ForeInternalColor.InnerAuto)
                dpf.FgInternalColor.SetInnerColor(ColorType.AutomaticIndex, style.ForegroundColorIndex);
            dpf.PatternType = OpenXMLUtil.PatternTypeToString(style.Pattern);
            return dpf;
        }
        internal void SetDataToStyle(Style style, bool isCellXf)
        {
            // A null or empty pattern name leaves the style's pattern as it was.
            if (PatternType != null && PatternType.Length > 0)
            {
                style.Pattern = OpenXMLUtil.PatternTypeFromString(PatternType);
            }

            if (!FgInternalColor.InnerAuto)
            {
                style.ForeInternalColor.InnerCopy(FgInternalColor);
                style.SetModified(StyleModifyFlag.ForegroundColor);
                style.IsFillApplied = true;
            }
            else
            {
                // For a cell format whose solid fill had no foreground color, the foreground is
                // set to black instead of being left automatic.
                if ((!HasFg && style.pattern == BackgroundType.Solid) & isCellXf)
                    style.ForegroundColor = System.Drawing.Color.Black;

            }
            if (!BgInternalColor.InnerAuto)
            {
                style.BackgroundInternalColor.InnerCopy(BgInternalColor);
                style.SetModified(StyleModifyFlag.BackgroundColor);
                style.IsFillApplied = true;
            }
        }
    }
}
