/*
 * Turns a loaded record into a drawing tree of point markers and fits that tree into a target
 * size. ConvertFromBytes loads the bytes and passes the record to ConvertToShape, which calls
 * BuildGraphics to add the markers and work out their overall bounds. ConvertToShape then shifts
 * the tree so those bounds start at the origin, and scales it when a non-negative render size is
 * given. BuildGraphics uses ParsePointList, TokenizePathData and ApplyCoordinateToken to turn each
 * path's text into points. It reads marker size, colour, shape kind and unit scaling through
 * GetScaleFactor, GetColorWithOpacity, GetTextValue and GetScaleAndFactor. The three string fields
 * are the only instance state, and the methods here only read them.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Text.RegularExpressions;

internal sealed class ShapeConverter
{
    /// <summary>
    /// BuildValueTable stores each unit scale in its table under this key.
    /// </summary>
    private string scaleKey = "mm";
    /// <summary>
    /// Key that GetScaleAndFactor uses to look up the X entries in the unit and style tables.
    /// </summary>
    private string xKey = "X";
    /// <summary>
    /// Key for the matching Y entries.
    /// </summary>
    private string yKey = "Y";

    #region public Method

    public ShapeConverter()
    {
    }

    /// <summary>
    /// Gives back whatever ConvertToShape returns for the loaded record; rcOut receives the marker
    /// bounds, in output coordinates once scaling applies.
    /// </summary>
    internal SizedElement ConvertFromBytes(byte[] byteptArr, Size renderSize, ref RectangleF rcOut)
    {
        RecordWriter3 record = GraphLoader.Load(byteptArr);
        return this.ConvertToShape(record, renderSize, ref rcOut);
    }

    /// <summary>
    /// Returns null when the record is null or when the markers' bounds have zero width or height.
    /// Otherwise it returns a SizedElement that wraps the drawing.
    /// </summary>
    internal SizedElement ConvertToShape(RecordWriter3 record, Size renderSize, ref RectangleF rcOut)
    {
        if (record == null)
        {
            return null;
        }

        DrawingElement svgDom = new DrawingElement();
        // BuildGraphics overwrites rcOut with the union of every marker's box, in the path's own
        // coordinate space.
        this.BuildGraphics(record, svgDom, ref rcOut, true);
        if (rcOut.Width == 0 || rcOut.Height == 0)
        {
            return null;
        }

        SizedElement svgImg = null;
        // A matrix must exist here, because the Translate and Scale calls below change the one
        // returned by GetTransform in place.
        if (svgDom.GetTransform() == null)
        {
            svgDom.SetTransform(new Matrix());
        }
        // A negative render size keeps the natural size: the image is as large as the bounds, and
        // the content moves so that the bounds' top-left corner sits at the origin.
        if (renderSize.Width < 0 || renderSize.Height < 0)
        {
            svgImg = new SizedElement(rcOut.Width, rcOut.Height);
            svgDom.GetTransform().Translate(-rcOut.X, -rcOut.Y, MatrixOrder.Append);
        }
        else
        {
            // The render size arrives in pixels and is turned into points. Example: bounds of
            // 200×100 and a target of 100×50 points give xScale 0.5 and yScale 0.5.
            float width = (float)UnitConverter2.PixelsToPoints((double)renderSize.Width);
            float height = (float)UnitConverter2.PixelsToPoints((double)renderSize.Height);
            svgImg = new SizedElement(width, height);
            float xScale = width / rcOut.Width;
            float yScale = height / rcOut.Height;
            // With Append, the translation runs before the scale, so (rcOut.X, rcOut.Y) maps to
            // (0,0) and the bottom-right corner maps to (width, height).
            svgDom.GetTransform().Translate(-rcOut.X, -rcOut.Y, MatrixOrder.Append);
            svgDom.GetTransform().Scale(xScale, yScale, MatrixOrder.Append);
            // Passing the old rectangle through the final matrix gives the caller its bounds in
            // output coordinates.
            GraphicsPath boundsPath = new GraphicsPath();
            boundsPath.AddRectangle(rcOut);
            boundsPath.Transform(svgDom.GetTransform());
            rcOut = boundsPath.GetBounds();
            boundsPath.Dispose();
        }
        svgImg.Add(svgDom);
        return svgImg;
    }

    /// <summary>
    /// Flattens the record and then, for each flattened path, reads its style, parses its points
    /// and adds one marker per point. The four corners of every marker box go into pageAs, and
    /// rcOut is set from all of them at the end.
    /// </summary>
    internal void BuildGraphics(RecordWriter3 record, DrawingElement svgDom, ref RectangleF rcOut, bool rectAndSetCliped)
    {
        record.Flatten();
        ArrayList vlist = record.Flattened;
        ArrayList pageAs = new ArrayList();
        for (int i = 0; i < vlist.Count; i++)
        {
            FormulaCompiler2 viewpath = (FormulaCompiler2)vlist[i];
            ChartFormat3 viewatt = viewpath.compiledFormula;
            NodeMergeRecord viewdatas = viewatt.MarkerFormat;
            // A path without marker data stops the whole build with an exception.
            if (viewdatas == null)
            {
                throw new InvalidOperationException("Creating ");
            }
            Hashtable hd = null;
            Hashtable hdstyle = null;
            // Without a DataLabelFormat both tables stay null, so each factor pair below is [1, 1]
            // and coordinates pass through unchanged.
            if (viewatt.DataLabelFormat != null)
            {
                hd = viewdatas.primaryIndex;
                hdstyle = viewatt.DataLabelFormat.Properties;
            }
            // Each pair is [points per unit, divisor], and a coordinate becomes value / divisor ×
            // points per unit. Example: X = 50 with Value "100" and a unit that resolves to mm
            // gives 50 / 100 × 2.8346457 ≈ 1.42 points.
            float[] xFactors = this.GetScaleAndFactor(this.xKey, hd, hdstyle);
            float wIn = xFactors[0];
            float wIn2 = xFactors[1];
            // Holds the same pair for the Y key, kept in xIn and xIn2.
            float[] yFactors = this.GetScaleAndFactor(this.yKey, hd, hdstyle);
            float xIn = yFactors[0];
            float xIn2 = yFactors[1];

            ArrayList xxset = new ArrayList();
            this.ParsePointList(viewpath.separatorText, viewdatas.primaryNodes, xxset);
            // Marker width and height in points, read from the "w" and "h" entries; each defaults
            // to 1 when missing.
            float width = this.GetScaleFactor(viewatt.ErrorBarFormat, "w");
            float height = this.GetScaleFactor(viewatt.ErrorBarFormat, "h");
            // The fill rule picks the marker shape. "nonzero", which is also the default, draws
            // rectangles joined by edge quads; "evenodd" draws nothing for this path; any other
            // value draws ellipses joined by lines.
            Color fbrush = this.GetColorWithOpacity(viewatt.ErrorBarFormat, "fill");
            string setfill = this.GetTextValue(viewatt.ErrorBarFormat, "fill-rule");
            // Every shape of this path shares this one brush.
            Brush brush = new SolidBrush(fbrush);
            if (setfill == "nonzero")
            {
                RectangleF detapoint = default(RectangleF);
                bool bSetted = false;
                // Each rectangle is centred on its scaled point.
                foreach (PointF detalpage in xxset)
                {
                    float pagew = detalpage.X / wIn2 * wIn;
                    float pageh = detalpage.Y / xIn2 * xIn;
                    RectangleF res = new RectangleF(pagew - width / 2, pageh - height / 2, width, height);
                    FilledShape fil = FilledShape.CreateRectangle(res);
                    fil.SetFill(brush);
                    svgDom.Add(fil);
                    // From the second point onward, four quads join each edge of the previous
                    // rectangle to the same edge of this one, filling the gap between neighbouring
                    // markers.
                    if (bSetted)
                    {
                        AddEdgeQuad(svgDom, brush, detapoint, res, 0);
                        AddEdgeQuad(svgDom, brush, detapoint, res, 1);
                        AddEdgeQuad(svgDom, brush, detapoint, res, 2);
                        AddEdgeQuad(svgDom, brush, detapoint, res, 3);
                    }
                    else
                    {
                        bSetted = true;
                    }
                    // The corners feed the overall bounds, and detapoint keeps this rectangle for
                    // the next point's quads.
                    pageAs.Add(new PointF(res.X, res.Y));
                    pageAs.Add(new PointF(res.Right, res.Y));
                    pageAs.Add(new PointF(res.Right, res.Bottom));
                    pageAs.Add(new PointF(res.X, res.Bottom));
                    detapoint = res;
                }
            }
            else if (setfill != "evenodd")
            {
                PointF detadep = new PointF();
                bool bCheck = false;
                foreach (PointF point in xxset)
                {
                    float width1 = point.X / wIn2 * wIn;
                    float height2 = point.Y / xIn2 * xIn;
                    RectangleF resize = new RectangleF(width1 - width / 2, height2 - height / 2, width, height);
                    // The ellipse fits inside the width×height box centred on the point.
                    FilledShape frush = FilledShape.CreateEllipse(resize);
                    frush.SetFill(brush);
                    svgDom.Add(frush);
                    PointF pthis = new PointF(width1, height2);
                    // From the second point onward, a line joins the previous centre to this one.
                    // It is stroked in the same colour with a pen as wide as the marker.
                    if (bCheck)
                    {
                        frush = new FilledShape();
                        frush.SetFill(new StrokePen(fbrush, width));
                        ShapePath2 gpath = new ShapePath2();
                        gpath.AddLine(detadep, pthis);
                        frush.Add(gpath);
                        svgDom.Add(frush);
                    }
                    else
                    {
                        bCheck = true;
                    }
                    // Only the ellipse box adds to the bounds; the connecting line does not.
                    pageAs.Add(new PointF(resize.X, resize.Y));
                    pageAs.Add(new PointF(resize.Right, resize.Y));
                    pageAs.Add(new PointF(resize.Right, resize.Bottom));
                    pageAs.Add(new PointF(resize.X, resize.Bottom));
                    detadep = pthis;
                }
            }
        }
        // The bounds cover the markers of every path, not just the last one.
        rcOut = ArcMath.GetBounds(pageAs);
    }

    /// <summary>
    /// Collapses all whitespace, splits the text at commas and adds one PointF per group. Token j
    /// in a group is applied by position to tagList[j], and only tags named "X" or "Y" are used.
    /// Example: "10 20, …" with tags [X, Y] gives a first point of (10, 20).
    /// </summary>
    internal void ParsePointList(string stream, ArrayList tagList, ArrayList algList)
    {
        // A null tag list, or text that is empty after trimming, adds no points.
        if (tagList == null)
        {
            return;
        }

        Regex rx = new Regex("\\s+");
        string s8 = rx.Replace(stream, " ").Trim();
        if (s8 == string.Empty)
        {
            return;
        }

        string strat;
        ArrayList sepUnit;
        string tagName;
        float fX;
        float fY;
        // float.MinValue stands for "no offset yet", which ApplyCoordinateToken checks for. These
        // offsets and fX/fY live across groups, so later groups build on the state left by earlier
        // ones.
        float offsetX = float.MinValue;
        float offsetY = float.MinValue;
        fX = 0;
        fY = 0;
        string unitT = string.Empty;
        string[] sList = s8.Split(new char[] { ',' });
        for (int i = 0; i < sList.Length; i++)
        {
            PointF pF = new PointF();
            sepUnit = TokenizePathData(sList[i]);
            for (int j = 0; j < tagList.Count; j++)
            {
                StyleRecord2 svgset = (StyleRecord2)tagList[j];
                // Tokens beyond the tag count are ignored. A coordinate with no token stays 0,
                // because each group starts from a new PointF.
                if (j < sepUnit.Count)
                {
                    strat = (string)sepUnit[j];
                    tagName = svgset.Name;
                    switch (tagName)
                    {
                        case "X":
                            this.ApplyCoordinateToken(strat, false, ref fX, ref unitT, ref offsetX);
                            pF.X = fX;
                            break;

                        case "Y":
                            this.ApplyCoordinateToken(strat, false, ref fY, ref unitT, ref offsetY);
                            pF.Y = fY;
                            break;

                        default:
                            break;
                    }
                }
            }
            algList.Add(pF);
        }
    }

    /// <summary>
    /// Splits one group into tokens; the trailing space added below flushes the last one. A space
    /// separates tokens, and a second '.' starts a new one, so "1.5.5" becomes "1.5" and ".5". A
    /// '-' starts a new token unless it comes first or follows e/E, so "3-4" becomes "3" and "-4"
    /// while "1e-5" stays whole. '*' and '?' each become a one-character token. '!', '"' and '\''
    /// start a prefixed token, and a space straight after the prefix is skipped, so "! 5" becomes
    /// "!5".
    /// </summary>
    internal static ArrayList TokenizePathData(string s)
    {
        string s1 = s.Trim() + " ";
        ArrayList list = new ArrayList();
        bool b1 = false;
        bool b2 = false;
        string sv = string.Empty;
        foreach (char c in s1)
        {
            switch (c)
            {
                case ' ':
                    if (sv == string.Empty)
                    {
                        break;
                    }

                    if (b2 && sv.Length > 1)
                    {
                        b1 = false;
                        b2 = false;
                        list.Add(sv);
                        sv = string.Empty;
                    }
                    else if (b2 && sv.Length == 1)
                    {
                    }
                    else
                    {
                        b1 = false;
                        list.Add(sv);
                        sv = string.Empty;
                    }

                    break;

                case '.':
                    if (b1)
                    {
                        b1 = true;
                        list.Add(sv);
                        sv = c.ToString();
                    }
                    else
                    {
                        b1 = true;
                        sv += c.ToString();
                    }

                    break;

                case '-':
                    if (sv != string.Empty && !b2 && ((sv[sv.Length - 1] != 'e') && (sv[sv.Length - 1] != 'E')))
                    {
                        b1 = false;
                        list.Add(sv);
                        sv = c.ToString();
                    }
                    else
                    {
                        sv += c.ToString();
                    }

                    break;

                case '*':
                case '?':
                    if (sv != string.Empty)
                    {
                        b1 = false;
                        b2 = false;
                        list.Add(sv);
                    }

                    sv = c.ToString();
                    list.Add(sv);
                    sv = string.Empty;
                    break;

                case '!':
                case '"':
                case '\'':
                    if (sv != string.Empty)
                    {
                        b1 = false;
                        list.Add(sv);
                    }

                    b2 = true;
                    sv = c.ToString();
                    break;

                default:
                    sv += c.ToString();
                    break;
            }
        }
        return list;
    }

    /// <summary>
    /// With isNumber set, only outS changes: it takes the token, minus a leading '!'. Otherwise the
    /// token's number updates outN, and outT carries the running offset.
    /// </summary>
    internal void ApplyCoordinateToken(string str_value, bool isNumber, ref float outN, ref string outS, ref float outT)
    {
        char c = str_value[0];
        if (isNumber)
        {
            switch (c)
            {
                case '*':
                    return;

                case '？':
                    return;
                case '!':
                    outS = str_value.Substring(1);
                    return;
                default:
                    outS = str_value;
                    return;
            }
        }

        // Tries the whole token, then the token without its first character, so "12" gives 12 and
        // "!5" gives 5. If neither is numeric, it returns and leaves every output unchanged.
        float value = 0.0f;
        string v1 = str_value;
        for (int j = 0; j < 2; j++)
        {
            if (j > 0)
            {
                v1 = str_value.Substring(j);
            }
            if (DoubleFormatter.IsNumeric(v1))
            {
                value = float.Parse(v1);
                break;
            }
            else
            {
                if (j > 0)
                    return;
            }
        }
        // '!' sets an absolute value and resets the offset to 0. '"' or '\'' add the value to the
        // offset (starting from 0 if none is set) and then add the offset to outN. Example: outN =
        // 10 and outT = 0, token "\"5" gives outT = 5 and outN = 15; then "\"2" gives outT = 7 and
        // outN = 22.
        switch (c)
        {
            case '!':
                outN = value;
                outT = 0;
                return;
            case '"':
            case '\'':
                if (outT == float.MinValue)
                {
                    outT = 0;
                }
                outT += value;
                outN += outT;
                return;

            case '*':
            case '？':
                break;

            // A plain number counts as relative once an offset exists. The first one sets outN
            // absolutely and starts the offset at 0.
            default:
                if (outT != float.MinValue)
                {
                    outT += value;
                    outN += outT;
                    return;
                }
                outN = value;
                outT = 0;
                break;
        }
    }

    /// <summary>
    /// Parses value as a double whatever sUnit is, so callers check IsNumeric first to avoid a
    /// FormatException.
    /// </summary>
    internal double ParseIntValue(string sUnit, string value)
    {
        double value1 = 0.0;
        if (sUnit == "%")
        {
            value1 = double.Parse(value);
        }
        else
        {
            value1 = double.Parse(value);
        }

        return value1;
    }

    /// <summary>
    /// Collects the nodes whose Name equals key ("X" or "Y"). For each one it stores the name under
    /// itself, the unit scale under scaleKey, and each numeric Label or Caption times that scale,
    /// keyed by its own text. Example: Unit "cm" with Label "3" stores 10 under "mm" and 30 under
    /// "3". A later match overwrites earlier entries; other keys, or no match, leave the table
    /// empty.
    /// </summary>
    internal Hashtable BuildValueTable(string key, NodeMergeRecord svgstype)
    {
        Hashtable sizeHash = new Hashtable();
        StyleRecord2 pstyle;
        for (int i = 0; i < svgstype.primaryNodes.Count; i++)
        {
            pstyle = (StyleRecord2)svgstype.primaryNodes[i];
            if (key != pstyle.Name || key == null)
            {
                continue;
            }

            switch (key)
            {
                case "X":
                    {
                        sizeHash[pstyle.Name] = pstyle.Name;
                        float a = this.GetUnitScale(pstyle.Unit);
                        sizeHash[this.scaleKey] = a;
                        if (DoubleFormatter.IsNumeric(pstyle.Label) && pstyle.Label != "auto")
                        {
                            sizeHash[pstyle.Label] = a * this.ParseIntValue(pstyle.DefaultFormat, pstyle.Label);
                        }

                        if (DoubleFormatter.IsNumeric(pstyle.Caption) && pstyle.Caption != "auto")
                        {
                            sizeHash[pstyle.Caption] = a * this.ParseIntValue(pstyle.DefaultFormat, pstyle.Caption);
                        }
                    }
                    break;

                case "Y":
                    {
                        sizeHash[pstyle.Name] = pstyle.Name;
                        float c = this.GetUnitScale(pstyle.Unit);
                        sizeHash[this.scaleKey] = c;
                        if (DoubleFormatter.IsNumeric(pstyle.Label) && pstyle.Label != "auto")
                        {
                            sizeHash[pstyle.Label] = c * this.ParseIntValue(pstyle.DefaultFormat, pstyle.Label);
                        }

                        if (DoubleFormatter.IsNumeric(pstyle.Caption) && pstyle.Caption != "auto")
                        {
                            sizeHash[pstyle.Caption] = c * this.ParseIntValue(pstyle.DefaultFormat, pstyle.Caption);
                        }
                    }
                    break;
            }
        }
        return sizeHash;
    }

    /// <summary>
    /// Returns 1 for a null style, empty properties or a missing key. Otherwise it multiplies a
    /// numeric Description by the points per unit of Label. Example: "4" in mm gives ≈11.34. A
    /// non-numeric Description keeps 1, so it returns just the unit factor, for example 72 for
    /// "in".
    /// </summary>
    internal float GetScaleFactor(Operator style, string key)
    {
        float opc = 1;
        if (style != null)
        {
            if (style.Properties.Count != 0)
            {
                Hashtable hs = style.Properties;
                if (hs[key] != null)
                {
                    ListItem2 stvar = (ListItem2)hs[key];
                    float unitFactor = this.GetPointsPerUnit(stvar.Label);
                    string value = stvar.Description;
                    if (value != string.Empty && DoubleFormatter.IsNumeric(value))
                    {
                        opc = float.Parse(value);
                    }
                    opc *= unitFactor;
                }
            }
        }
        return opc;
    }

    /// <summary>
    /// Starts from black and reads a "#" fill as the text after '#'. fill-opacity is a transparency
    /// percentage: it is cut to an int and clamped to 0–100, and alpha = (100 − p) × 255 / 100.
    /// Example: p = 40 gives 153; with no entry, alpha is 255. A null style or empty properties
    /// give opaque black.
    /// </summary>
    internal Color GetColorWithOpacity(Operator style, string key)
    {
        Color color = Color.Black;
        if (style != null)
        {
            if (style.Properties.Count != 0)
            {
                Hashtable hs = style.Properties;
                if (hs["fill"] != null)
                {
                    ListItem2 stvar = (ListItem2)hs["fill"];

                    if (stvar.Description[0] == '#')
                    {
                        color = EnumStringConverter.ParseColor(stvar.Description.Substring(1));
                    }
                }
                int fillColorCoe = 0;
                if (hs["fill-opacity"] != null)
                {
                    ListItem2 stvar = (ListItem2)hs["fill-opacity"];
                    if (DoubleFormatter.IsNumeric(stvar.Description))
                    {
                        fillColorCoe = (int)double.Parse(stvar.Description);
                    }
                }

                if (fillColorCoe > 100)
                {
                    fillColorCoe = 100;
                }

                if (fillColorCoe < 0)
                {
                    fillColorCoe = 0;
                }

                color = Color.FromArgb((100 - fillColorCoe) * 255 / 100, (int)color.R, (int)color.G, (int)color.B);
            }
        }
        return color;
    }

    /// <summary>
    /// Returns the "fill-rule" entry's text, or "nonzero" when the style, its properties or that
    /// entry is missing.
    /// </summary>
    internal string GetTextValue(Operator style, string key)
    {
        string fillRule = "nonzero";
        if (style != null)
        {
            if (style.Properties.Count != 0)
            {
                Hashtable hs = style.Properties;
                if (hs["fill-rule"] != null)
                {
                    fillRule = ((ListItem2)hs["fill-rule"]).Description;
                }
            }
        }

        return fillRule;
    }

    /// <summary>
    /// Returns [points per unit, divisor]. The unit comes from the StyleRecord2 in hdstyle, and a
    /// matching Item in pathStyle replaces it with its normalized unit. The divisor is the Item's
    /// Value when numeric, otherwise 1.
    /// </summary>
    internal float[] GetScaleAndFactor(string wfact, Hashtable hdstyle, Hashtable pathStyle)
    {
        float scale = 1;
        string unit = hdstyle == null ? null : ((StyleRecord2)hdstyle[wfact]).Unit;
        Item constat;
        if (pathStyle != null && pathStyle.Count > 0)
        {
            constat = (Item)pathStyle[wfact];
            if (constat != null)
            {
                unit = NormalizeUnitName(constat.Unit);
                if (DoubleFormatter.IsNumeric(constat.Value))
                {
                    scale = float.Parse(constat.Value);
                }
            }
        }
        float mulfactor = this.GetPointsPerUnit(unit);
        return new float[] { mulfactor, scale };
    }

    /// <summary>
    /// Maps a unit code to a multiplier; null or any code not listed gives 1.
    /// </summary>
    internal float GetUnitScale(string length)
    {
        float scale = 1f;
        switch (length)
        {
            case "cm":
                scale = 10f;
                break;
            case "pxin":
                scale = 0.03937008f;
                break;
            case "pctj":
                scale = 0.1f;
                break;
            case "relibetip":
                scale = 0f;
                break;
            case "xrelex":
                scale = 0.1f;
                break;
        }
        return scale;
    }

    /// <summary>
    /// Uses the current DPI from UnitConverter3.
    /// </summary>
    internal float ConvertUnitToDefault(string unit)
    {
        return this.ConvertFromPoints(unit, (float)UnitConverter3.GetDpi());
    }

    /// <summary>
    /// Multiplier per unit: sDpi for pt and px, sDpi / 2.54 for cm, sDpi / 25.4 for mm, and 1
    /// otherwise. Example: 96 DPI with mm gives ≈3.78.
    /// </summary>
    internal float ConvertFromPoints(string unit, float sDpi)
    {
        float mulfactor = 1f;
        if (unit == "pt" || unit == "px")
        {
            mulfactor = sDpi;
        }
        else if (unit == "cm")
        {
            mulfactor = sDpi / 2.54f;
        }
        else if (unit == "mm")
        {
            mulfactor = sDpi / 25.4f;
        }

        return mulfactor;
    }

    /// <summary>
    /// These are points per unit: 72 for in and px, 72 / 2.54 for cm, and 72 / 25.4 for mm. Any
    /// other unit gives 1.
    /// </summary>
    internal float GetPointsPerUnit(string unit)
    {
        float outf = 1;
        if (unit == "in" || unit == "px")
        {
            outf = 72;
        }
        else if (unit == "cm")
        {
            outf = 28.346457f;
        }
        else if (unit == "mm")
        {
            outf = 2.8346457f;
        }

        return outf;
    }

    /// <summary>
    /// Maps unit codes to unit names; null or any code not listed becomes "mm". GetPointsPerUnit
    /// only knows in, px, cm and mm, so results such as "prnt" or "xm" give a factor of 1.
    /// </summary>
    internal string NormalizeUnitName(string vstring)
    {
        string res = "mm";
        switch (vstring)
        {
            case "pxin":
                res = "px";
                break;
            case "pctj":
                res = "cm";
                break;
            case "pxmm":
                res = "mm";
                break;
            case "xemx":
                res = "exmx";
                break;
            case "print":
                res = "prnt";
                break;
            case "xmidi":
                res = "xm";
                break;
            case "xmask":
                res = "xm";
                break;
            case "inmax":
                res = "in";
                break;
            case "pxs":
                res = "px";
                break;
            case "NAN":
                res = "in";
                break;
            case "pxscle":
                res = "px";
                break;
        }
        return res;
    }

    /// <summary>
    /// Builds the quad that joins one edge of the previous rectangle to the same edge of the
    /// current one: type 0 is the top edge, 1 the right, 2 the bottom and 3 the left. Any other
    /// type leaves all four points at (0,0).
    /// </summary>
    internal static void AddEdgeQuad(DrawingElement svgImage, Brush brush, RectangleF detapoint, RectangleF res,
        int type)
    {
        PointF[] points = new PointF[4];
        switch (type)
        {
            case 0:
                points[0] = new PointF(detapoint.X, detapoint.Y);
                points[1] = new PointF(detapoint.Right, detapoint.Y);
                points[2] = new PointF(res.Right, res.Y);
                points[3] = new PointF(res.X, res.Y);
                break;
            case 1:
                points[0] = new PointF(detapoint.Right, detapoint.Y);
                points[1] = new PointF(detapoint.Right, detapoint.Bottom);
                points[2] = new PointF(res.Right, res.Bottom);
                points[3] = new PointF(res.Right, res.Y);
                break;
            case 2:
                points[0] = new PointF(detapoint.Right, detapoint.Bottom);
                points[1] = new PointF(detapoint.X, detapoint.Bottom);
                points[2] = new PointF(res.X, res.Bottom);
                points[3] = new PointF(res.Right, res.Bottom);
                break;
            case 3:
                points[0] = new PointF(detapoint.X, detapoint.Bottom);
                points[1] = new PointF(detapoint.X, detapoint.Y);
                points[2] = new PointF(res.X, res.Y);
                points[3] = new PointF(res.X, res.Bottom);
                break;
        }

        // Each quad becomes its own filled shape with the shared brush and is appended to
        // svgImage.
        FilledShape fill = new FilledShape();
        fill.SetFill(brush);
        BoundsGeometry relpath = new BoundsGeometry(points);
        ShapePath2 phpath = new ShapePath2();
        phpath.Add(relpath);
        fill.Add(phpath);
        svgImage.Add(fill);
    }

    #endregion
}
