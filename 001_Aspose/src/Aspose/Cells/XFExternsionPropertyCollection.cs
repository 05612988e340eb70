/*
 * Holds typed extension entries, a type with a value, that carry a style's extra formatting:
 * colors not available in the workbook palette, theme colors, large indents, gradients and font
 * scheme. FromDxf fills the collection from a style's modified attributes, adding an entry only
 * where the basic format cannot hold the value. ToStyle applies the entries back to a style in
 * list order. Entries are kept in insertion order, and lookup by type returns the first match.
 */
using System;
using System.Collections.Generic;
using Aspose.Cells.Drawing;

namespace Aspose.Cells
{
    class XFExternsionPropertyCollection : CollectionBase<XFExtension>
    {
        /// <summary>
        /// Appends every entry of the other collection in its order.
        /// </summary>
        public void Add(XFExternsionPropertyCollection properties)
        {
            this.InnerList.AddRange(properties.InnerList);
        }

        /// <summary>
        /// Both single-entry Add overloads return the index of the new entry, which is always the
        /// last position.
        /// </summary>
        public int Add(XFExtension xfExtension)
        {
            this.InnerList.Add(xfExtension);
            return this.Count - 1;
        }

        public int Add(XFExtensionType type, Object value)
        {
            XFExtension xfExtension = new XFExtension();
            xfExtension.Type = type;
            xfExtension.Value = value;
            this.InnerList.Add(xfExtension);
            return this.Count - 1;
        }

        public XFExtension this[int index]
        {
            get
            {
                return this.InnerList[index];
            }
        }
        
        /// <summary>
        /// Linear scan that returns the first entry of the given type, or null when there is none.
        /// </summary>
        public XFExtension this[XFExtensionType type]
        {
            get
            {
                for (int i = 0; i < this.Count; i++)
                {
                    if (this[i].Type == type)
                    {
                        return this[i];
                    }
                }


                return null;
            }
        }



        /// <summary>
        /// A color needs an extension entry when it is a theme color or an RGB color whose display
        /// color is not in the workbook palette. Every other color type returns false.
        /// </summary>
        internal bool IsExColor(WorksheetCollection sheets, InternalColor color)
        {
            switch (color.ColorType)
            {
                case ColorType.RGB:
                    return !sheets.Palette.IsInPalette(color.GetDisplayColor(sheets.Workbook));
                case ColorType.Theme:
                    return true;
            }
            return false;
        }


        /// <summary>
        /// Adds entries only for attributes the style marks as modified and whose values need an
        /// extension. With onlyBorders set, only the five border colors are considered. Otherwise
        /// text color, indent, fill and borders are added in that order.
        /// </summary>
        internal void FromDxf(Style style, bool onlyBorders)
        {
            WorksheetCollection sheets = style.Sheets;
            if (onlyBorders)
            {
                if (style.IsModified(StyleModifyFlag.Borders))
                {
                    if (style.IsModified(StyleModifyFlag.LeftBorder) && this.IsExColor(sheets, style.Borders[BorderType.LeftBorder].InternalColor))
                    {
                        this.Add(XFExtensionType.BorderColorLeft, style.Borders[BorderType.LeftBorder].InternalColor);
                    }
                    if (style.IsModified(StyleModifyFlag.RightBorder) && this.IsExColor(sheets, style.Borders[BorderType.RightBorder].InternalColor))
                    {
                        this.Add(XFExtensionType.BorderColorRight, style.Borders[BorderType.RightBorder].InternalColor);
                    }
                    if (style.IsModified(StyleModifyFlag.TopBorder) && this.IsExColor(sheets, style.Borders[BorderType.TopBorder].InternalColor))
                    {
                        this.Add(XFExtensionType.BorderColorTop, style.Borders[BorderType.TopBorder].InternalColor);
                    }
                    if (style.IsModified(StyleModifyFlag.BottomBorder) && this.IsExColor(sheets, style.Borders[BorderType.BottomBorder].InternalColor))
                    {
                        this.Add(XFExtensionType.BorderColorBottom, style.Borders[BorderType.BottomBorder].InternalColor);
                    }
                    if (style.IsModified(StyleModifyFlag.Diagonal) && this.IsExColor(sheets, style.Borders.DiagonalInternalColor))
                    {
                        this.Add(XFExtensionType.BorderColorDiag, style.Borders.DiagonalInternalColor);
                    }
                }
                return;
            }
            if (style.IsModified(StyleModifyFlag.Indent))
            {
                // Only indents above 15 get an entry, so an indent of 20 is added and an indent of
                // 10 is not.
                if (style.IndentLevel > 15)
                {
                    this.Add(XFExtensionType.Indent, style.IndentLevel);
                }
            }
            if ((style.IsModified(StyleModifyFlag.FontColor) && this.IsExColor(sheets, style.Font.InternalColor)))
            {
                this.Add(XFExtensionType.TextColor, style.Font.InternalColor);
            }

            // A gradient style gets a single GradientTint entry built from its fore and background
            // colors. Separate fore and back color entries are then skipped even if they were
            // modified.
            if (style.IsGradient)
            {
                GradientFill gd = new GradientFill(null, null);
                gd.SetGradientOfCell(GradientColorType.TwoColors, style.ForeInternalColor, 0, style.BackgroundInternalColor, style.GradientStyleType, style.Variant);
                this.Add(XFExtensionType.GradientTint, gd);
            }
            else if (style.IsModified(StyleModifyFlag.CellShading))
            {
                 if ((style.IsModified(StyleModifyFlag.ForegroundColor) && this.IsExColor(sheets, style.ForeInternalColor)))
                {
                    this.Add(XFExtensionType.ForeColor, style.ForeInternalColor);
                }
                if ((style.IsModified(StyleModifyFlag.BackgroundColor) && (this.IsExColor(sheets, style.BackgroundInternalColor))))
                {
                    this.Add(XFExtensionType.BackColor, style.BackgroundInternalColor);
                }
            }
            if (style.IsModified(StyleModifyFlag.Borders))
            {
                if (style.IsModified(StyleModifyFlag.LeftBorder) && this.IsExColor(sheets, style.Borders[BorderType.LeftBorder].InternalColor))
                {
                    this.Add(XFExtensionType.BorderColorLeft, style.Borders[BorderType.LeftBorder].InternalColor);
                }
                if (style.IsModified(StyleModifyFlag.RightBorder) && this.IsExColor(sheets, style.Borders[BorderType.RightBorder].InternalColor))
                {
                    this.Add(XFExtensionType.BorderColorRight, style.Borders[BorderType.RightBorder].InternalColor);
                }
                if (style.IsModified(StyleModifyFlag.TopBorder) && this.IsExColor(sheets, style.Borders[BorderType.TopBorder].InternalColor))
                {
                    this.Add(XFExtensionType.BorderColorTop, style.Borders[BorderType.TopBorder].InternalColor);
                }
                if (style.IsModified(StyleModifyFlag.BottomBorder) && this.IsExColor(sheets, style.Borders[BorderType.BottomBorder].InternalColor))
                {
                    this.Add(XFExtensionType.BorderColorBottom, style.Borders[BorderType.BottomBorder].InternalColor);
                }
                if (style.IsModified(StyleModifyFlag.Diagonal) && this.IsExColor(sheets, style.Borders.DiagonalInternalColor))
                {
                    this.Add(XFExtensionType.BorderColorDiag, style.Borders.DiagonalInternalColor);
                }
       }
        }

        /// <summary>
        /// Applies each entry to the style. When the same type appears more than once, the later
        /// entry overwrites the earlier one. Returns true if a TextColor or FontScheme entry was
        /// seen. fnMajor and fnMinor are font names applied only when a scheme entry selects them
        /// and they are not null.
        /// </summary>
        internal bool ToStyle(Style style, string fnMajor, string fnMinor)
        {
            bool flag = false;
            for (int i = 0; i < this.Count; i++)
            {
                XFExtension xfExtension = this[i];
                XFExtensionType type = xfExtension.Type;
                switch (type)
                {
                    case XFExtensionType.TextColor:
                        flag = true;
                        style.Font.InternalColor = ((InternalColor)xfExtension.Value);
                        continue;
                    case XFExtensionType.Indent:
                        style.IndentLevel = (short)xfExtension.Value;
                        continue;
                    case XFExtensionType.BackColor:
                        style.BackgroundInternalColor = ((InternalColor)xfExtension.Value);
                        continue;
                    case XFExtensionType.ForeColor:
                        style.ForeInternalColor = ((InternalColor)xfExtension.Value);
                        continue;
                    case XFExtensionType.BorderColorBottom:
                        style.Borders[BorderType.BottomBorder].InternalColor = ((InternalColor)xfExtension.Value);
                        continue;
                    // One diagonal color entry sets both the down and the up diagonal borders.
                    case XFExtensionType.BorderColorDiag:
                        style.Borders[BorderType.DiagonalDown].InternalColor = ((InternalColor)xfExtension.Value);
                        style.Borders[BorderType.DiagonalUp].InternalColor = ((InternalColor)xfExtension.Value);
                        continue;
                    case XFExtensionType.BorderColorLeft:
                        style.Borders[BorderType.LeftBorder].InternalColor = ((InternalColor)xfExtension.Value);
                        continue;
                    case XFExtensionType.BorderColorRight:
                        style.Borders[BorderType.RightBorder].InternalColor = ((InternalColor)xfExtension.Value);
                        continue;
                    case XFExtensionType.BorderColorTop:
                        style.Borders[BorderType.TopBorder].InternalColor = ((InternalColor)xfExtension.Value);
                        continue;
                    default:
                        {
		if(type == XFExtensionType.FontScheme)
                        {
                            flag = true;
                            int num = (int)xfExtension.Value;
                            // Scheme value 1 selects the major font and 2 the minor font, each
                            // also setting the font name when one is given. Values 0 and 3 change
                            // nothing, but they still make the method return true.
                            switch (num)
                            {
                                
                                case 0:
                                case 3:
                                    break;
                                case 1:
                                    style.Font.SchemeType = FontSchemeType.Major;
                                    if (fnMajor != null)
                                    {
                                        style.Font.SetInternalName(fnMajor, false, FontSchemeType.Major);
                                    }
                                    break;
                                case 2:
                                    style.Font.SchemeType = FontSchemeType.Minor;
                                    if (fnMinor != null)
                                    {
                                        style.Font.SetInternalName(fnMinor, false, FontSchemeType.Minor);
                                    }
                                    break;
                            }
                        }
                        else if(type == XFExtensionType.GradientTint)
                        {
                            GradientFill gd= (GradientFill)xfExtension.Value;
                            gd.SetStyle(style, style.Sheets.Workbook);
                        }
                        continue;
                    }
                }


            }
            return flag;
        }
    }
}
