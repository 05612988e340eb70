/*
 * Holds the state shared while importing a Numbers document into a Workbook. NumbersData keeps
 * maps from document ids to sheet indexes, formula prefixes, styles and borders; borders and XF
 * indexes are built on first request and cached. The small classes below carry parsed shape,
 * gridline, pattern, stroke and style values that these lookups read.
 */
using System.Collections;
using Aspose.Cells.Drawing;

namespace Aspose.Cells.Numbers9
{
    /// <summary>
    /// Position, size, drawing type and image path of one shape, tied to its worksheet at
    /// construction.
    /// </summary>
    internal class Number9ShapeData
    {
        [Aspose.Cells.Internal.Porting.CXXRawPointerMember]
        internal Worksheet sheet;
        internal MsoDrawingType type;
        internal double X;
        internal double Y;
        internal double Width;
        internal double Height;
        internal string imagePath;
        [Aspose.Cells.Internal.Porting.CXXRawPointerMember]
        internal Aspose.Cells.Drawing.Shape Shape;

        internal Number9ShapeData(Worksheet sheet)
        {
            this.sheet = sheet;
        }
    }

    internal class NumbersData
    {
        internal Hashtable SheetsMap = new Hashtable();
        internal Workbook Workbook = null;
        private Hashtable StyleMap = new Hashtable();
        private Hashtable VectorStyle = new Hashtable();
        private Hashtable Borders = new Hashtable();
        internal Hashtable NumberFormatMap = new Hashtable();
        internal Hashtable DateFormatMap = new Hashtable();
        internal Hashtable DurationMap = new Hashtable();
        internal Hashtable FormulaSheetMap = new Hashtable();
        internal Hashtable ChartFormulaSheetMap = new Hashtable();
        internal CopyOptions _CopyOptions = null;
        internal Hashtable StrokeProperty = new Hashtable();
        internal Hashtable Patterns = new Hashtable();

        internal NumbersData(Workbook workbook)
        {
            this.Workbook = workbook;
            // CopyOptions are created with this workbook as both source and destination.
            this._CopyOptions = new CopyOptions(CopyType.Workbook, workbook, workbook);
        }

        /// <summary>
        /// Applies every sheet-prefix replacement in turn, in Hashtable order, which is
        /// unspecified. Example: "SFTGlobalID_k :: A1" with that key mapped to "'T'!" gives
        /// "'T'!A1".
        /// </summary>
        internal string MapFormulaSheet(string fs)
        {
            foreach (string key in FormulaSheetMap.Keys)
            {
                fs = fs.Replace(key, (string)FormulaSheetMap[key]);
            }
            return fs;
        }

        /// <summary>
        /// Same as MapFormulaSheet but with the chart prefixes, which start with "__CHART(" and
        /// have no spaces around "::".
        /// </summary>
        internal string MapChartFormulaSheet(string fs)
        {
            foreach (string key in ChartFormulaSheetMap.Keys)
            {
                fs = fs.Replace(key, (string)ChartFormulaSheetMap[key]);
            }
            return fs;
        }

        internal void AddVectorStyle(string id, NumbersVectorStyle s)
        {
            // Indexer assignment, so a repeated id replaces the earlier style instead of throwing.
            VectorStyle[id] = s;
        }
        
        /// <summary>
        /// Builds a Border from a vector style's stroke on first request and caches it by id; a
        /// missing style or stroke returns null and is not cached.
        /// </summary>
        internal Border GetVectorBorder(string id)
        {
            Border border = (Border)Borders[id];
            if (border != null)
                return border;

            NumbersVectorStyle s = (NumbersVectorStyle)VectorStyle[id];
            if (s == null || s.Stroke == null)
                return null;

            NumbersStrokeProperty g = s.Stroke;
            border = new Border(null);
            // The border is cached before its line style and color are set; later calls get this
            // same object after it is configured.
            Borders[id] = border;

            // A missing or "none" pattern type leaves the line style unset; only the color may
            // still be applied.
            if (g.Pattern != null && g.Pattern.Type != null && g.Pattern.Type != "none")
            {
                CellBorderType bdType = CellBorderType.None;
                double width = g.Width;

                switch (g.Pattern.Type)
                {
                    // A "pattern" with no elements keeps None. With elements, round caps give
                    // Dotted and other caps Dashed, and Dashed wider than 1 becomes MediumDashed;
                    // for example, width 2 with a non-round cap gives MediumDashed.
                    case "pattern":
                        if (g.Pattern.Elements != null && g.Pattern.Elements.Count > 0)
                        {
                            bdType = g.Cap == "round" ? CellBorderType.Dotted : CellBorderType.Dashed;
                            if (width > 1 && bdType == CellBorderType.Dashed)
                            {
                                bdType = CellBorderType.MediumDashed;
                            }
                        }
                        break;
                    // Other pattern types map by width: up to 1 gives Thin, up to 2 gives Medium,
                    // anything above gives Thick. So 1.5 gives Medium, and the default width of 1
                    // gives Thin.
                    default:
                        if (width <= 1)
                        {
                            bdType = CellBorderType.Thin;
                        }
                        else if (width <= 2)
                        {
                            bdType = CellBorderType.Medium;
                        }
                        else
                        {
                            bdType = CellBorderType.Thick;
                        }
                        break;
                }

                border.SetInternalLineStyle(bdType);
            }

            // HasColor is set only through the Color setter, so a stroke never given a color
            // leaves the border color alone.
            if (g.HasColor)
            {
                border.InternalColor.SetInnerColor(ColorType.RGB, g.Color.ToArgb());
            }

            return border;
        }

        internal void AddStyle(string id, NumbersStyle style)
        {
            // Hashtable.Add throws if the id is already registered.
            StyleMap.Add(id, style);
        }

        internal Style GetStyle(string id, string type)
        {
            NumbersStyle ss = (NumbersStyle)StyleMap[id];
            return ss == null ? null : ss.style;
        }

        /// <summary>
        /// Returns a cached XF index per style and kind, computing it on first use. "du" uses
        /// DuFormat or a default elapsed-time format, "d" uses DateFormat, and anything else uses
        /// NumberFormat. A null id or unknown style gives -1.
        /// </summary>
        internal int GetXF(string id, string type)
        {
            if (id == null)
                return -1;

            NumbersStyle ss = (NumbersStyle)StyleMap[id];
            if (ss == null)
                return -1;

            if (type != null)
            {
                switch (type)
                {
                    case "du":
                        if (ss.DuXF != -1)
                            return ss.DuXF;
                        // The shared Style's Custom is overwritten before each lookup, so after
                        // calls of several kinds it holds the last format used.
                        ss.style.Custom = ss.DuFormat == null ? "[h]\"h\" m\"m\" s\"s\"" : ss.DuFormat;
                        return (ss.DuXF = this.Workbook.Worksheets.FindXFIndex(ss.style));
                    case "d":
                        if (ss.DateXF != -1)
                            return ss.DateXF;
                        ss.style.Custom = ss.DateFormat;
                        return (ss.DateXF = this.Workbook.Worksheets.FindXFIndex(ss.style));
                }
            }

            if (ss.XF != -1)
                return ss.XF;

            ss.style.Custom = ss.NumberFormat;

            return (ss.XF = this.Workbook.Worksheets.FindXFIndex(ss.style));
        }
    }

    internal class NumbersGridlineStyle
    {
        internal int gridlineIndex;
        internal string IDREF;
        internal int StartIndex;
        internal int StopIndex;
    }

    internal class NumbersPattern
    {
        internal string Phase;
        internal string Type;
        /// <summary>
        /// GetVectorBorder treats a non-empty list as a dash pattern; a null or empty list gives no
        /// line style.
        /// </summary>
        internal System.Collections.Generic.List<double> Elements;
    }

    internal class NumbersStrokeProperty
    {
        private System.Drawing.Color m_Color;
        internal double Width = 1;
        /// <summary>
        /// Set by the Color setter, so any assignment, even of an empty color, counts as having a
        /// color.
        /// </summary>
        internal bool HasColor = false;
        internal string MiterLimit;
        internal string Cap;
        internal string Join;
        internal NumbersPattern Pattern;

        internal System.Drawing.Color Color
        {
            get => m_Color;
            set
            {
                m_Color = value;
                HasColor = true;
            }
        }
    }

    internal class NumbersStyle
    {
        internal Style style;
        internal string NumberFormat;
        internal string DateFormat;
        internal string DuFormat;
        /// <summary>
        /// -1 means not yet computed; GetXF stores the found index here, or in DateXF or DuXF for
        /// the date and duration kinds.
        /// </summary>
        internal int XF = -1;
        internal int DateXF = -1;
        internal int DuXF = -1;
    }

    internal class NumbersVectorStyle
    {
        internal NumbersStrokeProperty Stroke;
    }
}
