/*
 * Captures one border's color and line style in the form the OpenXML style data uses, built either
 * from a style's border collection or from a standalone border, and compares two such records.
 */
using System;

namespace Aspose.Cells.OpenXML
{
    class DataBorderLine
    {
        internal InternalColor InternalColor = new InternalColor(false);
        internal string Style;
        internal CellBorderType LineStyle;

        /// <summary>
        /// Reads the border of the given type from the style's Borders collection; a fresh record
        /// is returned on each call.
        /// </summary>
        internal static DataBorderLine GetDataBorderLine(Style style, BorderType type)
        {
            DataBorderLine bl = new DataBorderLine();

            // color of border
            bl.InternalColor.InnerCopy(style.Borders[type].InternalColor);
            // An automatic color is rewritten as automatic index 64, so every automatic border
            // color is stored in one fixed form.
            if (bl.InternalColor.InnerAuto)
                bl.InternalColor.SetInnerColor(ColorType.AutomaticIndex, 64);

            // style
            bl.Style = OpenXMLUtil.BorderLineStyleToString(style.Borders[type].LineStyle);
            bl.LineStyle = style.Borders[type].LineStyle;

            return bl;
        }

        /// <summary>
        /// Same as the overload above, but for a border passed in directly, such as the horizontal
        /// or vertical border that a Borders collection holds outside its indexed entries.
        /// </summary>
        internal static DataBorderLine GetDataBorderLine(Border HVBorder)
        {
            DataBorderLine bl = new DataBorderLine();
            // color of border
            bl.InternalColor.InnerCopy(HVBorder.InternalColor);
            if (bl.InternalColor.InnerAuto)
                bl.InternalColor.SetInnerColor(ColorType.AutomaticIndex, 64);

            // style
            bl.Style = OpenXMLUtil.BorderLineStyleToString(HVBorder.LineStyle);
            bl.LineStyle = HVBorder.LineStyle;

            return bl;
        }

        /// <summary>
        /// Two nulls are equal and one null against a record is unequal; otherwise only the color
        /// and the Style string decide, and LineStyle is not compared.
        /// </summary>
        internal static bool IsEquals(DataBorderLine obj1, DataBorderLine obj2)
        {
            if (obj1 == null && obj2 == null)
                return true;
            else if (obj1 != null && obj2 != null)
            {
                if (obj1.InternalColor.IsNotEqual(obj2.InternalColor))
                    return false;
                else if (!obj1.Style.Equals(obj2.Style))
                    return false;
                else
                    return true;
            }
            else
                return false;
        }
    }//end class DataBorderLine
}
