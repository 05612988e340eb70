/*
 * Turns an SVG node's style declarations and presentation attributes into the brush, pen and fill
 * mode of a GarmenixPath. AddGraphInfo passes every name/value pair to ApplyStyle. ApplyStyle sets
 * the fill brush and fill mode on the path at once, but only records stroke, opacity, dash and
 * transform-scale values in a LineStyle. AddGraphInfo then adjusts a solid brush's alpha, builds
 * the pen and may add a default fill. Fills given as url references go through AddFillInfo to a
 * definition in DefinitionsTable and become a GDI+ linear or path gradient brush, or pattern
 * content drawn into the canvas.
 */
using Aspose.Cells.Internal.Rendering;
using Aspose.Cells.Svg.Core;
using Aspose.Cells.Svg.Helpers;
using Aspose.Cells.Svg.Model;
using Aspose.Cells.Rendering;
using System;
using System.Collections;
using System.Globalization;
using SDrawing = System.Drawing;
using Aspose.Cells.PdfFD;
using System.Drawing;

namespace Aspose.Cells.Svg.Garmenix
{
    /// <summary>
    /// Builds the brush and pen of an GarmenixPath from an SVG node's style declarations and
    /// presentation attributes.
    /// </summary>
    internal class GarmenixPathAttributesBuilder
    {
        /// <summary>
        /// Converts SVG length strings to floats for stroke width, dash values, dash offset, stroke
        /// opacity and gradient coordinates.
        /// </summary>
        readonly SvgSizeCalculator sizeCalculator;
        /// <summary>
        /// Parses transform lists for the stroke scale and builds matrices from gradientTransform
        /// values.
        /// </summary>
        readonly GarmenixCoordinatTransformator coordinatTransformator;
        /// <summary>
        /// Maps a key, as returned by the path builder's SvgParseUrl, to its SvgNode definition
        /// (gradient, pattern or mask). It is only read here and gets its entries through the
        /// DefinitionsTable property; a url fill whose key is absent leaves the brush as it was.
        /// </summary>
        readonly Hashtable definitionsTable = new Hashtable();
        /// <summary>
        /// Lowercase substrings to rewrite in color names before Color.FromName; filled once by the
        /// constructor.
        /// </summary>
        readonly Hashtable colorNameReplacements = new Hashtable();
        /// <summary>
        /// Supplies url parsing, bounding boxes, mask path geometry and the converter used to draw
        /// pattern content.
        /// </summary>
        GarmenixPathBuilder pathBuilder;

        internal GarmenixPathAttributesBuilder(GarmenixPathBuilder pathBuilder, SvgSizeCalculator sizeCalculator, GarmenixCoordinatTransformator coordinatTransformator)
        {
            this.sizeCalculator = sizeCalculator;
            this.coordinatTransformator = coordinatTransformator;
            this.pathBuilder = pathBuilder;
            // Runs in the constructor so the replacements exist before SvgColor resolves any named
            // color.
            this.InitColorNameReplacements();
        }

        /// <summary>
        /// Returns the live table, not a copy, so entries a caller adds are seen by later
        /// AddFillInfo calls.
        /// </summary>
        public Hashtable DefinitionsTable
        {
            get => definitionsTable;
        }

        /// <summary>
        /// Applies style declarations first and presentation attributes second, collecting stroke
        /// and opacity values in one LineStyle while fills set path.Brush immediately. Because
        /// attributes run last, when an attribute and a declaration set the same property, the
        /// attribute's value is the one left in effect.
        /// </summary>
        internal void AddGraphInfo(GarmenixPath path, SvgNode element, GarmenixCanvas canvas, ISvgToGarmenixConverter svgToGarmenixConverter)
        {
            var ls = new LineStyle();
            // Reset before any entry is applied, so a fill-rule value applied below decides the
            // final mode.
            path.FillMode = SDrawing.Drawing2D.FillMode.Winding;
            if (element.Properties.ContainsKey("style"))
            {
                var styles = element.Properties["style"].ToString();
                // Line breaks and tabs become spaces so a declaration spread over several lines
                // still trims to a plain name and value.
                styles = styles.Replace("\r", " ").Replace("\n", " ").Replace("\t", " ");
                var stylesArray = SvgCommonHelper.StringSplit(styles, ";");
                foreach (var style in stylesArray)
                {
                    // Each declaration is split at colons and only the first two pieces are used,
                    // so a value containing a colon is cut at that colon.
                    this.ApplyStyle(style.Split(':')[0].Trim(), style.Split(':')[1].Trim(), path, element, ls, canvas,
                        svgToGarmenixConverter);
                }
            }

            // Every property goes through ApplyStyle, including the style attribute itself, which
            // matches no case but still triggers the transform-scale pass.
            foreach (var attrName in element.Properties.Keys)
            {
                this.ApplyStyle(attrName.ToString()?.Trim(), element.Properties[attrName].ToString().Trim(), path,
                    element,
                    ls, canvas, svgToGarmenixConverter);
            }

            // A zero fill-opacity or opacity drops the brush entirely. Otherwise only a solid
            // brush is faded: its alpha becomes A * fillOpacity * opacity, e.g. 255 * 0.5 * 0.8 =
            // 102. Gradient brushes keep their colors.
            if (ls.fillOpacity != 0 && ls.opacity != 0)
            {
                if (path.Brush != null && path.Brush is SolidBrush solidBrush)
                {
                    solidBrush.Color = SDrawing.Color.FromArgb((int)(solidBrush.Color.A * ls.fillOpacity * ls.opacity),
                        (int)solidBrush.Color.R, (int)solidBrush.Color.G, (int)solidBrush.Color.B);
                }
            }
            else
            {
                path.Brush = null;
            }

            // A width of 0 or -1 gives no pen, even when a stroke color is set.
            if (ls.isStroked && 0 != ls.lineWidth && -1 != ls.lineWidth)
            {
                var strokeColor = SDrawing.Color.Transparent;
                // A strokeOpacity at or below 0 leaves the pen transparent. A value below 1 scales
                // the color's alpha, e.g. alpha 255 with 0.4 gives 102. A value of 1 or more keeps
                // the color unchanged.
                if (ls.strokeOpacity > 0)
                {
                    if (ls.strokeOpacity < 1)
                    {
                        strokeColor = SDrawing.Color.FromArgb((int)(ls.color.A * ls.strokeOpacity),
                            (int)ls.color.R, (int)ls.color.G, (int)ls.color.B);
                    }
                    else
                    {
                        strokeColor = ls.color;
                    }
                }

                // The pen width includes the scale taken from the element's transform; the
                // absolute value keeps a mirrored scale from giving a negative width.
                var pen = new AsposePen(strokeColor, ls.lineWidth * Math.Abs(ls.scale));

                // GDI+ measures dash lengths in multiples of the pen width, so each value is
                // divided by the stroke width: stroke-width 2 with "4,2" gives {2, 1}. The
                // division changes the LineStyle array in place. A single dash value is not
                // applied.
                if (ls.dashArray.Length > 1)
                {
                    for (int i = 0; i < ls.dashArray.Length; i++)
                    {
                        ls.dashArray[i] = ls.dashArray[i] / ls.lineWidth;
                    }

                    pen.DashPattern = ls.dashArray;
                }

                // -1 is the value treated here as no offset.
                if (ls.dashOffset != -1)
                {
                    pen.DashOffset = ls.dashOffset;
                }

                if (ls.lineCapMode != -1)
                {
                    // Square caps have no case in this switch and get a flat dash cap, while the
                    // start and end caps still take the square line cap.
                    switch (ls.lineCapMode)
                    {
                        case (int)SDrawing.Drawing2D.LineCap.Round:
                            pen.DashCap = SDrawing.Drawing2D.DashCap.Round;
                            break;
                        case (int)SDrawing.Drawing2D.LineCap.Triangle:
                            pen.DashCap = SDrawing.Drawing2D.DashCap.Triangle;
                            break;
                        default:
                            pen.DashCap = SDrawing.Drawing2D.DashCap.Flat;
                            break;
                    }

                    pen.StartCap = (SDrawing.Drawing2D.LineCap)ls.lineCapMode;
                    pen.EndCap = (SDrawing.Drawing2D.LineCap)ls.lineCapMode;
                }

                // The codes 0, 1 and 2 are the ones SvgLineJoin produces; any other value leaves
                // the pen's join as it was.
                if (ls.lineJoinMode != -1)
                {
                    switch (ls.lineJoinMode)
                    {
                        case 0:
                            pen.LineJoin = SDrawing.Drawing2D.LineJoin.Miter;
                            break;
                        case 1:
                            pen.LineJoin = SDrawing.Drawing2D.LineJoin.Round;
                            break;
                        case 2:
                            pen.LineJoin = SDrawing.Drawing2D.LineJoin.Bevel;
                            break;
                    }
                }

                path.Pen = pen;
            }

            // Shapes of these five kinds with no fill attribute and no brush get a black fill,
            // unless a zero opacity removed the brush.
            // Only the attribute key is checked, not the style declarations.
            if (!element.Properties.ContainsKey("fill") && path.Brush == null && ls.fillOpacity != 0 && ls.opacity != 0
                                                        && ((element.SvgName == "path" || element.SvgName == "circle"
                                                                                      || element.SvgName == "rect" ||
                                                                                      element.SvgName == "ellipse") ||
                                                        element.SvgName == "polygon"))
                path.Brush = new SolidBrush(System.Drawing.Color.Black);

            SvgDisplayHelper.UpdateDisplayNode(path, element);
        }

        /// <summary>
        /// Handles one name/value pair. Fill and fill-rule act on the path at once; the other names
        /// only record into the LineStyle for AddGraphInfo. Empty data and the literal string
        /// "null" are ignored entirely, including the transform pass below.
        /// </summary>
        internal void ApplyStyle(string elementName, string elementData, GarmenixPath path, SvgNode element, LineStyle style, GarmenixCanvas canvas, ISvgToGarmenixConverter svgToGarmenixConverter)
        {
            if (!string.IsNullOrEmpty(elementData) && elementData != "null")
            {
                // This is reset only by a fill-rule entry that carries data, so the fill mode
                // left on the path comes from the last fill-rule applied.
                if (elementName == "fill-rule")
                {
                    path.FillMode = SDrawing.Drawing2D.FillMode.Winding;
                }
                switch (elementName)
                {
                    case "fill":
                        if (elementData != "none")
                        {
                            // currentcolor, in any letter case, takes the element's own color
                            // property, or black when it has none.
                            if (elementData.ToLower() == "currentcolor")
                            {
                                string curColor = (string) element.Properties["color"];
                                if (curColor == null)
                                {
                                    curColor = "black";
                                }

                                elementData = curColor.Trim();
                            }

                            this.AddFillInfo(path, element, elementData, canvas, svgToGarmenixConverter);
                        }

                        break;

                    case "fill-opacity":
                        // Parsed with the invariant culture so a dot is the decimal separator
                        // whatever the current culture.
                        style.fillOpacity = Convert.ToSingle(elementData, CultureInfo.InvariantCulture);
                        break;

                    case "fill-rule":
                        // Other values, such as nonzero, keep the Winding mode set by the reset
                        // above.
                        if (elementData == "winding")
                        {
                            path.FillMode = SDrawing.Drawing2D.FillMode.Winding;
                        }
                        else if (elementData == "evenodd")
                        {
                            path.FillMode = SDrawing.Drawing2D.FillMode.Alternate;
                        }

                        break;

                    case "opacity":
                        style.opacity = Convert.ToSingle(elementData, CultureInfo.InvariantCulture);
                        break;

                    case "stroke":
                        // Any value other than none turns stroking on; a later stroke of none
                        // turns it off again.
                        if (elementData != "none" && elementData != "")
                        {
                            style.isStroked = true;
                            style.color = this.SvgColor(elementData);
                        }
                        else
                        {
                            style.isStroked = false;
                        }

                        break;

                    case "stroke-dasharray":
                        // A lone none or null yields an empty array, which AddGraphInfo does not
                        // apply.
                        style.dashArray = this.AppendDashArrayInfo(elementData, path);
                        break;

                    case "stroke-dashoffset":
                        // Math.Truncate drops the fraction toward zero, so 2.7 becomes 2 and -2.7
                        // becomes -2.
                        style.dashOffset = (float)Math.Truncate(this.sizeCalculator.SvgSize(elementData, string.Empty, element));
                        break;

                    case "stroke-linecap":
                        style.lineCapMode = this.SvgLineCap(elementData);
                        break;

                    case "stroke-linejoin":
                        style.lineJoinMode = this.SvgLineJoin(elementData);
                        break;

                    case "stroke-opacity":
                        if (!string.IsNullOrEmpty(elementData) && elementData != "null")
                        {
                            // The opacity is read through the size calculator with no dimension
                            // rather than by a plain number parse.
                            style.strokeOpacity = this.sizeCalculator.SvgSize(elementData, string.Empty, element);
                        }

                        break;

                    case "stroke-width":
                        style.lineWidth = this.sizeCalculator.SvgSize(elementData, "xy", element);
                        break;
                }

                // This pass runs after every applied pair, whatever its name, so style.scale is
                // recomputed each time from the element's transform attribute. A transform string
                // without "scale" leaves style.scale untouched.
                if (element.Properties.ContainsKey("transform"))
                {
                    if (element.Properties["transform"].ToString().Contains("scale"))
                    {
                        Hashtable transforms = this.coordinatTransformator.Transforms(element.Properties["transform"].ToString());

                        float scale = 1;

                        // Commands are read from the last index back to the first. Each scale
                        // contributes the smaller of its two factors, and the contributions
                        // multiply: scale(2,3) and scale(4,5) give 2 * 4 = 8. Other commands are
                        // ignored, and the result stays 1 if the list holds no scale.
                        for (int i = transforms.Count - 1; i >= 0; i--)
                        {
                            var t = (TransformCommand) transforms[i];

                            string transformName = t.Name;
                            float[] v = t.Values;
                            switch (transformName)
                            {
                                case "scale":
                                    float tscale = v[0];
                                    if (v[1] < tscale)
                                    {
                                        tscale = v[1];
                                    }

                                    // Replacing a value of 1 gives the same result as multiplying
                                    // by it.
                                    if (scale == 1)
                                    {
                                        scale = tscale;
                                    }
                                    else
                                    {
                                        scale *= tscale;
                                    }

                                    break;
                            }
                        }

                        style.scale = scale;
                    }
                }
            }
        }

        /// <summary>
        /// Maps SVG stroke-linecap keywords to LineCap values stored as ints. Any other keyword
        /// gives 0, which is LineCap.Flat, the same result as butt.
        /// </summary>
        internal int SvgLineCap(string styleData)
        {
            int result = 0;
            switch (styleData)
            {
                case "butt":
                    result = (int)SDrawing.Drawing2D.LineCap.Flat;
                    break;

                case "round":
                    result = (int)SDrawing.Drawing2D.LineCap.Round;
                    break;

                case "square":
                    result = (int)SDrawing.Drawing2D.LineCap.Square;
                    break;
            }

            return result;
        }

        /// <summary>
        /// Returns the join codes AddGraphInfo expects: 0 miter, 1 round, 2 bevel. Unknown keywords
        /// such as miter-clip fall back to 0, miter.
        /// </summary>
        internal int SvgLineJoin(string styleData)
        {
            int result = 0;
            switch (styleData)
            {
                case "miter":
                    result = 0;
                    break;

                case "round":
                    result = 1;
                    break;

                case "bevel":
                    result = 2;
                    break;
            }

            return result;
        }

        /// <summary>
        /// Tries none, rgb(), rgba(), #rrggbb and #rgb in that order. Anything else, including #
        /// forms of other lengths, is looked up as a color name.
        /// </summary>
        internal SDrawing.Color SvgColor(string cssColor)
        {
            var res = SDrawing.Color.Transparent;
            if (cssColor.ToLower() == "none")
            {
                return SDrawing.Color.Transparent;
            }

            if (cssColor.ToLower().StartsWith("rgb("))
            {
                // Removing "rgb(" and ")" leaves comma-separated integer channels such as "255, 0,
                // 128".
                cssColor = cssColor.Replace("rgb(", string.Empty);
                if (cssColor.ToLower().EndsWith(")"))
                {
                    cssColor = cssColor.Replace(")", string.Empty);
                }

                string[] data = SvgCommonHelper.StringSplit(cssColor, new string[] { "," });

                res = SDrawing.Color.FromArgb(255, Convert.ToInt32(data[0]), Convert.ToInt32(data[1]), Convert.ToInt32(data[2]));
            }
            else if (cssColor.ToLower().StartsWith("rgba("))
            {
                cssColor = cssColor.Replace("rgba(", string.Empty);
                if (cssColor.ToLower().EndsWith(")"))
                {
                    cssColor = cssColor.Replace(")", string.Empty);
                }

                string[] data = SvgCommonHelper.StringSplit(cssColor, new string[] { "," });

                // The fourth value is an alpha fraction; alpha * 255 is truncated, so 0.5 gives
                // 127.
                float alpha = Convert.ToSingle(data[3], CultureInfo.InvariantCulture);
                res = SDrawing.Color.FromArgb((int)(alpha * 255), Convert.ToInt32(data[0]), Convert.ToInt32(data[1]), Convert.ToInt32(data[2]));
            }
            else if (cssColor.ToLower().StartsWith("#") && (cssColor.Length == 7))
            {
                // Each pair of hex digits is one channel: #ff8000 gives 255, 128, 0.
                cssColor = cssColor.Replace("#", string.Empty);
                string[] d = new string[3];
                d[0] = cssColor.Substring(0, 2);
                d[1] = cssColor.Substring(2, 2);
                d[2] = cssColor.Substring(4, 2);

                res = SDrawing.Color.FromArgb(255, int.Parse(d[0], System.Globalization.NumberStyles.AllowHexSpecifier), int.Parse(d[1], System.Globalization.NumberStyles.AllowHexSpecifier), int.Parse(d[2], System.Globalization.NumberStyles.AllowHexSpecifier));
            }
            else if (cssColor.ToLower().StartsWith("#") && (cssColor.Length == 4))
            {
                cssColor = cssColor.Replace("#", string.Empty);
                string[] d = new string[3];
                d[0] = cssColor.Substring(0, 1);
                d[1] = cssColor.Substring(1, 1);
                d[2] = cssColor.Substring(2, 1);

                // Multiplying a single hex digit by 17 repeats it, so f becomes ff (255) and 8
                // becomes 88 (136). #f80 therefore gives 255, 136, 0.
                res = SDrawing.Color.FromArgb(255, 17 * int.Parse(d[0], System.Globalization.NumberStyles.AllowHexSpecifier), 17 * int.Parse(d[1], System.Globalization.NumberStyles.AllowHexSpecifier), 17 * int.Parse(d[2], System.Globalization.NumberStyles.AllowHexSpecifier));
            }
            else
            {
                // Color.FromName returns a color with every component 0 for a name it does not
                // know, so unknown names come out as transparent black.
                res = SDrawing.Color.FromName(this.CorrectColorName(cssColor));
            }

            // Rebuilding from the components yields a plain ARGB color that carries only component
            // values, not a known-color name.
            return SDrawing.Color.FromArgb(res.A, res.R, res.G, res.B);
        }

        /// <summary>
        /// Splits on spaces and commas and converts each piece with the size calculator, passing no
        /// element. Only a lone none or null gives an empty array.
        /// </summary>
        internal float[] AppendDashArrayInfo(string svgInfo, GarmenixPath graphElement)
        {
            string[] dashes = SvgCommonHelper.StringSplit(svgInfo, new string[] { " ", "," });
            if (((dashes.Length == 1) && (dashes[0] == "null")) || (dashes.Length == 1) && dashes[0] == "none")
            {
                return new float[0];
            }

            float[] dashesArray = new float[dashes.Length];
            for (int i = 0; i < dashes.Length; i++)
            {
                dashesArray[i] = this.sizeCalculator.SvgSize(dashes[i], string.Empty, null);
            }

            return dashesArray;
        }

        /// <summary>
        /// A url reference is looked up in the definitions table and becomes a linear gradient
        /// brush, a radial path gradient brush, or pattern content drawn onto the canvas. Anything
        /// else is parsed as a color into a solid brush. A url whose key is absent, or a definition
        /// of another kind, leaves the brush unchanged.
        /// </summary>
        internal void AddFillInfo(GarmenixPath path, SvgNode element, string elementData, GarmenixCanvas canvas, ISvgToGarmenixConverter svgToGarmenixConverter)
        {
            if (this.pathBuilder.CanSvgParseUrl(elementData))
            {
                string url = this.pathBuilder.SvgParseUrl(elementData);
                if (this.definitionsTable.ContainsKey(url))
                {
                    SvgNode definition = (SvgNode)this.definitionsTable[url];

                    if (definition.SvgName == "linearGradient")
                    {
                        // A gradient with an xlink:href and no children of its own copies the
                        // referenced node's children into this definition node. The table holds
                        // the node itself, so the copy persists and later fills find the stops
                        // already present.
                        if (definition.Properties.ContainsKey("xlink:href"))
                        {
                            string itemUrl = this.pathBuilder.SvgParseUrl((string)definition.Properties["xlink:href"]);
                            if (this.definitionsTable.ContainsKey(itemUrl) && definition.Children.Count == 0)
                            {
                                SvgNode node = (SvgNode)this.definitionsTable[itemUrl];

                                for (int i = 0; i < node.Children.Count; i++)
                                {
                                    definition.Children.Add(i, (SvgNode)node.Children[i]);
                                }
                            }
                        }

                        ArrayList colors = new ArrayList();
                        ArrayList offsets = new ArrayList();

                        for (int i = 0; i < definition.Children.Count; i++)
                        {
                            if (((SvgNode)definition.Children[i]).SvgName == "stop")
                            {
                                SvgNode stopItem = (SvgNode)definition.Children[i];

                                SDrawing.Color color = this.SvgColor((string)stopItem.Properties["stop-color"]);
                                if (stopItem.Properties.ContainsKey("stop-opacity"))
                                {
                                    // stop-opacity scales the alpha already taken from stop-color:
                                    // rgba alpha 0.5 gives 127, and stop-opacity 0.5 then gives
                                    // 63.
                                    color = SDrawing.Color.FromArgb((short)(color.A * Convert.ToSingle((string)stopItem.Properties["stop-opacity"], CultureInfo.InvariantCulture)), color.R, color.G, color.B);
                                }

                                // A percentage is divided by 100, so 40% and 0.4 both give 0.4.
                                float offset = ((string)stopItem.Properties["offset"]).Contains("%") ? (Convert.ToSingle(((string)stopItem.Properties["offset"]).Replace("%", string.Empty), CultureInfo.InvariantCulture)) / 100 : (Convert.ToSingle((string)stopItem.Properties["offset"], CultureInfo.InvariantCulture));

                                colors.Add(color);
                                offsets.Add(offset);
                            }
                        }

                        // With no stop, no brush is set.
                        if (offsets.Count > 0)
                        {
                            // GDI+ blend positions must start at 0 and end at 1, so the first and
                            // last offsets are forced there while middle offsets stay: 0.1, 0.5,
                            // 0.9 becomes 0, 0.5, 1.
                            if ((float)(offsets[0]) != (float)(0))
                            {
                                offsets[0] = 0.0f;
                            }

                            int pos = offsets.Count;

                            if ((pos > 1) && (float)(offsets[pos - 1]) != (float)(1))
                            {
                                offsets[pos - 1] = 1.0f;
                            }

                            SDrawing.PointF p1;
                            SDrawing.PointF p2;

                            SDrawing.RectangleF nodeBounds = this.pathBuilder.GetGarmenixNodeBoundingBox(path, true);

                            // The stored coordinates are used only when all four are present.
                            // Otherwise the gradient runs horizontally from the left to the right
                            // edge of the path's bounds.
                            if (definition.Properties.ContainsKey("x1") && definition.Properties.ContainsKey("x2") && definition.Properties.ContainsKey("y1") && definition.Properties.ContainsKey("y2"))
                            {
                                float x1 = this.sizeCalculator.SvgSize((string)definition.Properties["x1"], "x1", definition);
                                float y1 = this.sizeCalculator.SvgSize((string)definition.Properties["y1"], "y1", definition);
                                float x2 = this.sizeCalculator.SvgSize((string)definition.Properties["x2"], "x2", definition);
                                float y2 = this.sizeCalculator.SvgSize((string)definition.Properties["y2"], "y2", definition);
                                p1 = new SDrawing.PointF(x1, y1);
                                p2 = new SDrawing.PointF(x2, y2);
                            }
                            else
                            {
                                p1 = new SDrawing.PointF(nodeBounds.Left, 0);
                                p2 = new SDrawing.PointF(nodeBounds.Right, 0);
                            }

                            // The two end colors given here are replaced by InterpolationColors
                            // below.
                            var brush = new SDrawing.Drawing2D.LinearGradientBrush(p1, p2, (SDrawing.Color)colors[0], (SDrawing.Color)colors[colors.Count - 1]);

                            var colorBlend = new SDrawing.Drawing2D.ColorBlend();

                            SDrawing.Color[] colorsArray = new SDrawing.Color[colors.Count];
                            colors.CopyTo(colorsArray);
                            colorBlend.Colors = colorsArray;

                            float[] offsetsArray = new float[offsets.Count];
                            offsets.CopyTo(offsetsArray);
                            colorBlend.Positions = offsetsArray;

                            brush.InterpolationColors = colorBlend;
                            // TileFlipX mirrors the gradient beyond its end points.
                            brush.WrapMode = SDrawing.Drawing2D.WrapMode.TileFlipX;

                            if (definition.Properties.ContainsKey("gradientTransform"))
                            {
                                SDrawing.Drawing2D.Matrix matrix = this.coordinatTransformator.TransformArea((string)definition.Properties["gradientTransform"]);
                                brush.Transform = new SDrawing.Drawing2D.Matrix(matrix.Elements[0], matrix.Elements[1], matrix.Elements[2], matrix.Elements[3], matrix.Elements[4], matrix.Elements[5]);
                            }

                            path.Brush = brush;
                        }
                    }

                    // This test follows the linear branch rather than chaining with else, so its
                    // else clause, which handles patterns, also runs for linear gradients and then
                    // does nothing.
                    if (definition.SvgName == "radialGradient")
                    {
                        if (definition.Properties.ContainsKey("xlink:href"))
                        {
                            string itemUrl = this.pathBuilder.SvgParseUrl((string)definition.Properties["xlink:href"]);
                            if (this.definitionsTable.ContainsKey(itemUrl) && definition.Children.Count == 0)
                            {
                                SvgNode node = (SvgNode)this.definitionsTable[itemUrl];

                                for (int i = 0; i < node.Children.Count; i++)
                                {
                                    definition.Children.Add(i, (SvgNode)node.Children[i]);
                                }
                            }
                        }

                        SDrawing.RectangleF nodeBounds = this.pathBuilder.GetGarmenixNodeBoundingBox(path, true);

                        // Without cx, cy and r, the center is the middle of the path's bounds and
                        // the radius comes from the same 50 percent measure of the bounds. fx and
                        // fy default to 0.
                        float cx = nodeBounds.X + this.sizeCalculator.GetValueFromPercent(nodeBounds, 50, false);
                        float cy = nodeBounds.Y + this.sizeCalculator.GetValueFromPercent(nodeBounds, 50, true);
                        float r = this.sizeCalculator.GetValueFromPercent(nodeBounds, 50, false);
                        float fx = 0; float fy = 0;

                        if (definition.Properties.ContainsKey("cx"))
                        {
                            // Lengths here are resolved against the size of the path's bounds.
                            cx = this.sizeCalculator.SvgSize((string)definition.Properties["cx"], "x", element, nodeBounds.Size);
                        }

                        if (definition.Properties.ContainsKey("cy"))
                        {
                            cy = this.sizeCalculator.SvgSize((string)definition.Properties["cy"], "y", element, nodeBounds.Size);
                        }

                        if (definition.Properties.ContainsKey("fx"))
                        {
                            fx = this.sizeCalculator.SvgSize((string)definition.Properties["fx"], "x", element, nodeBounds.Size);
                        }

                        if (definition.Properties.ContainsKey("fy"))
                        {
                            fy = this.sizeCalculator.SvgSize((string)definition.Properties["fy"], "y", element, nodeBounds.Size);
                        }

                        if (definition.Properties.ContainsKey("r"))
                        {
                            r = this.sizeCalculator.SvgSize((string)definition.Properties["r"], "xy", element, nodeBounds.Size);
                        }

                        // A stop without an offset gets offset 0. GetPathBrush pairs
                        // offsets with stops by index, so every stop needs an offset.
                        ArrayList stopsArray = new ArrayList();
                        ArrayList offsetsArray = new ArrayList();

                        for (int i = 0; i < definition.Children.Count; i++)
                        {
                            if (((SvgNode)definition.Children[i]).SvgName == "stop")
                            {
                                var stop = new Stop();
                                SvgNode node = (SvgNode)definition.Children[i];
                                if (node.Properties.ContainsKey("offset"))
                                {
                                    if (((string)node.Properties["offset"]).Contains("%"))
                                    {
                                        offsetsArray.Add((Convert.ToSingle(((string)node.Properties["offset"]).Replace("%", string.Empty), CultureInfo.InvariantCulture) / 100));
                                    }
                                    else
                                    {
                                        offsetsArray.Add(Convert.ToSingle((string)node.Properties["offset"], CultureInfo.InvariantCulture));
                                    }
                                }
                                else
                                {
                                    offsetsArray.Add(0f);
                                }

                                if (node.Properties.ContainsKey("stop-color"))
                                {
                                    // A missing stop-color or stop-opacity leaves the Stop's own
                                    // default.
                                    stop.Color = this.SvgColor((string)node.Properties["stop-color"]);
                                }

                                if (node.Properties.ContainsKey("stop-opacity"))
                                {
                                    stop.Opacity = Convert.ToSingle((string)node.Properties["stop-opacity"], CultureInfo.InvariantCulture);
                                }

                                stopsArray.Add(stop);
                            }
                        }

                        // Only the stops are reversed; the offsets stay in document order and are
                        // matched by index in GetPathBrush. PathGradientBrush positions run from
                        // the outline (0) toward the center (1), so with stops A at 0 and B at 1
                        // the outline gets B and the center gets A.
                        stopsArray.Reverse();

                        bool isUnits = definition.Properties.Contains("gradientUnits") && definition.Properties["gradientUnits"].Equals("userSpaceOnUse");

                        GarmenixPath graphMask = null;
                        // If the element has a mask whose definition holds a path child, that path
                        // shapes the gradient instead of the default circle.
                        if (element.Properties.ContainsKey("mask"))
                        {
                            string maskUrl = this.pathBuilder.SvgParseUrl((string)element.Properties["mask"]);
                            if (this.definitionsTable.ContainsKey(maskUrl))
                            {
                                SvgNode mask = (SvgNode)this.definitionsTable[maskUrl];
                                graphMask = this.ParseMask(mask);
                            }
                        }

                        SDrawing.Drawing2D.Matrix transformationMatrix = null;

                        if (definition.Properties.ContainsKey("gradientTransform"))
                        {
                            SDrawing.Drawing2D.Matrix matrix = this.coordinatTransformator.TransformArea((string)definition.Properties["gradientTransform"]);
                            transformationMatrix = new SDrawing.Drawing2D.Matrix(matrix.Elements[0], matrix.Elements[1], matrix.Elements[2], matrix.Elements[3], matrix.Elements[4], matrix.Elements[5]);
                        }

                        if (graphMask == null)
                        {
                            GarmenixPathFigure fg = new GarmenixPathFigure();
                            GarmenixArcSegment ag = new GarmenixArcSegment();
                            // The default outline is a closed full circle of radius r around (cx,
                            // cy): its bounding box starts at (cx - r, cy - r) with side 2r.
                            ag.Point = new SDrawing.PointF(cx - r, cy - r);
                            ag.Size = new SDrawing.SizeF(r * 2, r * 2);
                            ag.StartAngle = 0;
                            ag.SweepAngle = 360;

                            fg.AddArc(ag);
                            fg.IsClosed = true;

                            graphMask = new GarmenixPath();
                            graphMask.Add(fg);
                        }

                        Stop[] stops = new Stop[stopsArray.Count];
                        stopsArray.CopyTo(stops);

                        float[] offsets = new float[offsetsArray.Count];
                        offsetsArray.CopyTo(offsets);
                        path.Brush = this.GetPathBrush(cx, cy, fx, fy, stops, offsets, graphMask, transformationMatrix);
                    }
                    else
                    {
                        // Pattern children are converted into a separate canvas that is appended
                        // to the target canvas; path.Brush is not set for a pattern.
                        if (definition.SvgName == "pattern")
                        {
                            if (this.definitionsTable.ContainsKey(url))
                            {
                                var c = new GarmenixCanvas();
                                // The same rectangle is passed by reference to each AddNode call.
                                RectangleF n = default(RectangleF);

                                foreach (var item in definition.Children.Keys)
                                {
                                    this.pathBuilder.GarmenixConverter.AddNode((SvgNode)definition.Children[item], c, ref n,false,true,svgToGarmenixConverter);
                                }
                                
                                canvas.Add(c);
                            }
                        }
                    }
                }
            }
            else
            {
                path.Brush = new SolidBrush(this.SvgColor(elementData));
            }

            return;
        }

        /// <summary>
        /// The mask path is drawn through a GdiRenderer to get a GraphicsPath, which becomes the
        /// outline of a PathGradientBrush centered at (centerX, centerY). offsets must hold at
        /// least as many entries as stops.
        /// </summary>
        internal SDrawing.Brush GetPathBrush(float centerX, float centerY, float focalX, float focalY, Stop[] stops, float[] offsets, GarmenixPath maskPath, SDrawing.Drawing2D.Matrix gradientTransform)
        {
            var point = new SDrawing.PointF(centerX, centerY);
            var renderer = new GdiRenderer(new CellsTextHandler());
            maskPath.Accept(renderer);
            var brush = new SDrawing.Drawing2D.PathGradientBrush(renderer.GraphicsPath);
            brush.CenterPoint = point;
            // The focal values are passed as FocusScales; at their default of 0 the focus is the
            // single center point.
            brush.FocusScales = new SDrawing.PointF(focalX, focalY);
            var colorBlend = new SDrawing.Drawing2D.ColorBlend(stops.Length);
            // Clamp keeps the gradient from repeating outside the outline.
            brush.WrapMode = SDrawing.Drawing2D.WrapMode.Clamp;
            if (gradientTransform != null)
            {
                brush.Transform = gradientTransform;
            }

            for (int i = 0; i < stops.Length; i++)
            {
                var s = stops[i];
                // Alpha comes only from the stop's Opacity, rounded: 0.5 * 255 = 127.5 rounds to
                // 128. The alpha of the parsed stop-color is not used.
                colorBlend.Colors[i] = SDrawing.Color.FromArgb((int)Math.Round(s.Opacity * 255), s.Color.R, s.Color.G, s.Color.B);
                colorBlend.Positions[i] = offsets[i];
            }

            brush.InterpolationColors = colorBlend;

            return brush;
        }

        /// <summary>
        /// Returns the geometry of the first child named path in Keys order, skipping null entries
        /// and other elements, or null when there is none. Other mask content is not considered.
        /// </summary>
        private GarmenixPath ParseMask(SvgNode maskElement)
        {
            foreach (var item in maskElement.Children.Keys)
            {
                var node = (SvgNode)maskElement.Children[item];
                if (node == null || node.SvgName != "path")
                {
                    continue;
                }

                return this.pathBuilder.GetPath(node);
            }

            return null;
        }

        void InitColorNameReplacements()
        {
            this.colorNameReplacements.Add("grey", "gray");
        }

        /// <summary>
        /// Lowercases the name and rewrites every listed substring, so DarkGrey becomes darkgray, a
        /// name Color.FromName knows.
        /// </summary>
        string CorrectColorName(string colorName)
        {
            colorName = colorName.ToLower();
            foreach (var replacement in this.colorNameReplacements.Keys)
            {
                colorName = colorName.Replace(replacement.ToString(), (string)this.colorNameReplacements[replacement]);
            }

            return colorName;
        }
    }
}
