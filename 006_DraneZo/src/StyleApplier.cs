/*
 * Turns an SVG element's inline style and presentation attributes into fill and stroke settings on
 * a drawing path. ApplyStyle splits the style attribute and reads the element's attributes, or
 * those of its defs parent. It routes each name/value pair through ApplyProperty, which either
 * writes into one shared DrawingOptions record or sets the container's fill at once through
 * ApplyPaintServer. After all pairs are read, ApplyStyle combines the collected opacity, stroke,
 * dash, cap and join values into a PenSettings, and scales or clears the fill. ApplyPaintServer
 * resolves url() references against namedElements into linear, radial or pattern fills, while
 * RenderGradientImage, CreateRadialGradientBrush and CreateColorBlend work with GDI+ gradient
 * brushes and bitmaps.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;

internal sealed class StyleApplier
{
    /// <summary>
    /// Element names, compared with eggp, that receive an implicit black fill in ApplyStyle when
    /// nothing else gave the shape a fill.
    /// </summary>
    private List<string> defaultFillElements;

    /// <summary>
    /// Separators between declarations in a style attribute; with RemoveEmptyEntries, "a:1;;b:2\n"
    /// yields exactly two declarations.
    /// </summary>
    internal static string[] DeclarationSeparators = new string[4] { ";", "\r", "\n", "" };

    /// <summary>
    /// Lookup from reference id to element, used for url(...) fills and xlink:href inheritance;
    /// gradient entries are changed in place when their href is merged.
    /// </summary>
    private readonly Dictionary<string, ElementNode7> namedElements;

    private readonly LengthConverter2 lengthConverter;

    private readonly SvgTransformer transformer;

    private SvgRenderer renderer;

    /// <summary>
    /// Returns the live dictionary, not a copy, so entries added or changed by a caller are what
    /// ApplyPaintServer later resolves.
    /// </summary>
    public Dictionary<string, ElementNode7> GetNamedElements()
    {
        return namedElements;
    }

    /// <summary>
    /// Collects every style value into one DrawingOptions and then applies it to container. Inline
    /// style pairs are read before attribute pairs, so when both set the same DrawingOptions field
    /// the attribute wins, and for fill the later ApplyPaintServer call replaces the earlier one.
    /// Any exception ends processing silently, leaving whatever was already applied to container in
    /// place.
    /// </summary>
    internal void ApplyStyle(PathElement container, ElementNode7 svgObj, SizeF containerSize, GroupElement2 baseSvgDom)
    {
        DrawingOptions result;
        try
        {
            result = new DrawingOptions();
            if (svgObj.eggj.ContainsKey("style"))
            {
                string style = svgObj.eggj["style"];
                var declarations = style.Split(DeclarationSeparators, StringSplitOptions.RemoveEmptyEntries);
                for (int i = 0; i < declarations.Length; i++)
                {
                    string declaration = declarations[i];
                    // Only the text before the first colon and the text between the first and
                    // second colon are used; a declaration without a colon is skipped.
                    var aText = declaration.Split(':');
                    if (aText.Length < 2)
                    {
                        continue;
                    }
                    ApplyProperty(aText[0].Trim(), aText[1].Trim(), container, svgObj, containerSize, result, baseSvgDom);
                }
            }
            // When the node returned by __n0381571341fd1b84c8c08ce7 is a defs element, its
            // attributes are applied in place of svgObj's own attributes.
            if (svgObj.__n0381571341fd1b84c8c08ce7() != null && svgObj.__n0381571341fd1b84c8c08ce7().eggp == "defs")
            {
                foreach (KeyValuePair<string, string> parentAttribute in svgObj.__n0381571341fd1b84c8c08ce7().eggj)
                {
                    ApplyProperty(parentAttribute.Key.Trim(), parentAttribute.Value.Trim(), container, svgObj, containerSize, result, baseSvgDom);
                }
            }
            else
            {
                foreach (KeyValuePair<string, string> attribute in svgObj.eggj)
                {
                    ApplyProperty(attribute.Key.Trim(), attribute.Value.Trim(), container, svgObj, containerSize, result, baseSvgDom);
                }
            }
            // A fici of exactly zero clears the fill by passing null; any other value scales the
            // current fill. For a ContextBinding the first color component is multiplied, e.g. 255
            // with fici 0.5 gives 127; other fill kinds receive the factor through evpn.
            if (result.fici != 0f)
            {
                if (container.__n23568f38f78e8f4c538db4ad() != null)
                {
                    if (container.__n23568f38f78e8f4c538db4ad() is ContextBinding binding)
                    {
                        binding.SetSource(new ColorValue6((int)(binding.GetSource().gpej() * result.fici), binding.GetSource().gpek(), binding.GetSource().gpel(), binding.GetSource().gpem()));
                    }
                    else
                    {
                        container.__n23568f38f78e8f4c538db4ad().evpn(result.fici);
                    }
                }
            }
            else
            {
                container.__nd8bd08f7696c346549c81b1e(null);
            }
            // A stroke is built only when a stroke color was set and the width is nonzero; the pen
            // width is the stroke width times the absolute value of miterLimit.
            if (result.ficb && !result.ficg.Equals(0f))
            {
                ColorValue6 strokeColor = result.fica;
                if (result.fich != 0f)
                {
                    // Stroke opacity scales only the first color component, e.g. 200 with fich
                    // 0.25 gives 50.
                    strokeColor = new ColorValue6((int)(result.fica.gpej() * result.fich), result.fica.gpek(), result.fica.gpel(), result.fica.gpem());
                }
                PenSettings pen = new PenSettings(strokeColor, result.ficg * Math.Abs(result.miterLimit));
                // A dash array needs at least two entries; a single value leaves the pen solid.
                if (result.fice.Length > 1)
                {
                    pen.SetDashPattern(result.fice);
                    pen.SetCompoundEnabled(true);
                }
                // A value of -1 here, and in ficc and ficd below, skips the step and leaves the
                // pen's own setting.
                if (result.ficf != -1f)
                {
                    pen.SetStartOffset(result.ficf);
                }
                if (result.ficc != -1)
                {
                    // ParseLineCap yields 0, 1 or 2, which the casts below map to LineCap Flat,
                    // Square and Round; DashCap has no square form, so both 0 and 1 fall through
                    // to Flat.
                    switch (result.ficc)
                    {
                        case 2:
                            pen.SetDashCap(DashCap.Round);
                            break;
                        case 3:
                            pen.SetDashCap(DashCap.Triangle);
                            break;
                        default:
                            pen.SetDashCap(DashCap.Flat);
                            break;
                    }
                    pen.SetStartCap((LineCap)result.ficc);
                    pen.SetEndCap((LineCap)result.ficc);
                }
                if (result.ficd != -1)
                {
                    // An explicit switch is needed because GDI+ numbers LineJoin as Miter 0, Bevel
                    // 1, Round 2, while ParseLineJoin uses 1 for round and 2 for bevel; a plain
                    // cast would swap them.
                    switch (result.ficd)
                    {
                        case 0:
                            pen.SetLineJoin(LineJoin.Miter);
                            break;
                        case 1:
                            pen.SetLineJoin(LineJoin.Round);
                            break;
                        case 2:
                            pen.SetLineJoin(LineJoin.Bevel);
                            break;
                    }
                }
                container.__nce801cbca4026f92ad836163(pen);
            }
            // Implicit fill: when no fill was set, the element has no fill or fill-opacity
            // attribute, its name is in defaultFillElements and fici is nonzero, the shape gets
            // black with a first component of 255 × fici, e.g. 0.4 gives 102.
            if (container.__n23568f38f78e8f4c538db4ad() == null && !svgObj.eggj.ContainsKey("fill") && !svgObj.eggj.ContainsKey("fill-opacity") && defaultFillElements.Contains(svgObj.eggp) && result.fici != 0f)
            {
                container.__nd8bd08f7696c346549c81b1e(new ContextBinding(new ColorValue6((int)(255f * result.fici), 0, 0, 0)));
            }
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// Dispatches one property by exact, case-sensitive name; unknown names are ignored. Numeric
    /// values go into svgShapeProps for ApplyStyle to combine later, while fill, fill-rule and
    /// stop-color act on container at once. A value that fails to parse throws inside the try and
    /// is dropped, so the field keeps its earlier value.
    /// </summary>
    internal void ApplyProperty(string aStyleKey, string bStyleValue, PathElement container, ElementNode7 svgObj, SizeF containerSize, DrawingOptions svgShapeProps, GroupElement2 baseSvgDom)
    {
        try
        {
            switch (aStyleKey)
            {
                case "fill":
                    // fill:none sets nothing here; whatever fill container already holds is left
                    // as it is.
                    if (bStyleValue != "none")
                    {
                        ApplyPaintServer(container, svgObj, bStyleValue, containerSize, baseSvgDom);
                    }
                    break;
                case "fill-opacity":
                    svgShapeProps.fici = ParseNumber(bStyleValue);
                    break;
                case "fill-rule":
                    // Only evenodd changes the fill mode; nonzero and other values leave the
                    // container's current mode.
                    if (bStyleValue == "evenodd")
                    {
                        container.bulk(FillMode.Alternate);
                    }
                    break;
                case "opacity":
                    {
                        // opacity writes both the fill factor fici and the stroke factor fich, so
                        // a later fill-opacity or stroke-opacity pair replaces only one of them.
                        float opacity = (svgShapeProps.fici = ParseNumber(bStyleValue));
                        svgShapeProps.fich = opacity;
                        break;
                    }
                case "stroke":
                    // An empty value or none turns the stroke off, even if an earlier pair turned
                    // it on.
                    if (bStyleValue != "none" && bStyleValue != string.Empty)
                    {
                        svgShapeProps.ficb = true;
                        svgShapeProps.fica = ArgbColorMapper.FromColor(ParseColor(bStyleValue));
                    }
                    else
                    {
                        svgShapeProps.ficb = false;
                    }
                    break;
                case "stroke-dasharray":
                    svgShapeProps.fice = ParseDashArray(bStyleValue, container, containerSize);
                    break;
                case "stroke-dashoffset":
                    // The converted offset is truncated toward zero, e.g. 3.7 becomes 3 and -2.5
                    // becomes -2.
                    svgShapeProps.ficf = (float)Math.Truncate(lengthConverter.ConvertLength(bStyleValue, string.Empty, svgObj));
                    break;
                case "stroke-linecap":
                    svgShapeProps.ficc = ParseLineCap(bStyleValue);
                    break;
                case "stroke-linejoin":
                    svgShapeProps.ficd = ParseLineJoin(bStyleValue);
                    break;
                case "stroke-opacity":
                    svgShapeProps.fich = ParseNumber(bStyleValue);
                    break;
                case "stroke-width":
                    svgShapeProps.ficg = lengthConverter.ConvertLength(bStyleValue, "100%", svgObj);
                    break;
                case "stop-color":
                    container.__n514caf9e40c27081bb481658().ecas("stop-color", FluentWriter.Capitalize(bStyleValue));
                    break;
            }
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// Maps SVG stroke-linecap keywords to numbers equal to the System.Drawing.Drawing2D LineCap
    /// values Flat 0, Square 1 and Round 2, so ApplyStyle can cast them; unknown keywords fall back
    /// to butt.
    /// </summary>
    internal int ParseLineCap(string strokeLinecapValue)
    {
        switch (strokeLinecapValue)
        {
            case "butt":
                return 0;
            case "square":
                return 1;
            case "round":
                return 2;
            default:
                return 0;
        }
    }

    /// <summary>
    /// Unknown keywords fall back to miter; round is 1 and bevel is 2, an order that ApplyStyle
    /// translates with a switch rather than a cast.
    /// </summary>
    internal int ParseLineJoin(string strokeLinejoin)
    {
        switch (strokeLinejoin)
        {
            case "miter":
                return 0;
            case "round":
                return 1;
            case "bevel":
                return 2;
            default:
                return 0;
        }
    }

    /// <summary>
    /// Accepts none, rgb(r,g,b) with integer or integer-percent parts, #rrggbbaa, #rrggbb, #rgb and
    /// color names, all case-insensitively. Any parse error is swallowed and whatever result held
    /// at that point is returned, usually Transparent; hex strings of other lengths also give
    /// Transparent.
    /// </summary>
    internal Color ParseColor(string strokeColorStyle)
    {
        Color result = Color.Transparent;
        if (strokeColorStyle.ToLower() == "none")
        {
            return Color.Transparent;
        }
        try
        {
            strokeColorStyle = strokeColorStyle.ToLower();
            if (strokeColorStyle.StartsWith("rgb("))
            {
                // Replace removes every "rgb(" and every ")" in the text; Convert.ToInt32 then
                // tolerates the spaces left around each part, so "rgb(10, 20, 30)" yields 10, 20
                // and 30.
                strokeColorStyle = strokeColorStyle.Replace("rgb(", string.Empty);
                if (strokeColorStyle.EndsWith(")"))
                {
                    strokeColorStyle = strokeColorStyle.Replace(")", string.Empty);
                }
                var aText = strokeColorStyle.Split(new string[1] { "," }, StringSplitOptions.RemoveEmptyEntries);
                // Percent parts are rewritten in place first, e.g. "50%" becomes "127"; only three
                // parts are read, and fewer than three throws, which the catch turns into
                // Transparent.
                ConvertPercentComponents(aText);
                result = Color.FromArgb(255, Convert.ToInt32(aText[0]), Convert.ToInt32(aText[1]), Convert.ToInt32(aText[2]));
            }
            else if (strokeColorStyle.StartsWith("#"))
            {
                if (strokeColorStyle.Length == 9)
                {
                    // Eight hex digits are read as red, green, blue and then alpha, with alpha
                    // passed first to FromArgb; e.g. "#ff000080" gives A 128 and R 255.
                    result = Color.FromArgb(int.Parse(strokeColorStyle.Substring(7, 2), NumberStyles.AllowHexSpecifier), int.Parse(strokeColorStyle.Substring(1, 2), NumberStyles.AllowHexSpecifier), int.Parse(strokeColorStyle.Substring(3, 2), NumberStyles.AllowHexSpecifier), int.Parse(strokeColorStyle.Substring(5, 2), NumberStyles.AllowHexSpecifier));
                }
                if (strokeColorStyle.Length == 7)
                {
                    result = Color.FromArgb(255, int.Parse(strokeColorStyle.Substring(1, 2), NumberStyles.AllowHexSpecifier), int.Parse(strokeColorStyle.Substring(3, 2), NumberStyles.AllowHexSpecifier), int.Parse(strokeColorStyle.Substring(5, 2), NumberStyles.AllowHexSpecifier));
                }
                else if (strokeColorStyle.Length == 4)
                {
                    // Each shorthand digit is multiplied by 17 to repeat it, e.g. "#f80" gives
                    // 255, 136 and 0.
                    result = Color.FromArgb(255, 17 * int.Parse(strokeColorStyle.Substring(1, 1), NumberStyles.AllowHexSpecifier), 17 * int.Parse(strokeColorStyle.Substring(2, 1), NumberStyles.AllowHexSpecifier), 17 * int.Parse(strokeColorStyle.Substring(3, 1), NumberStyles.AllowHexSpecifier));
                }
            }
            else
            {
                // Color.FromName gives all-zero components for an unknown name; rebuilding from
                // three components forces alpha 255, so an unknown name becomes opaque black.
                result = Color.FromName(strokeColorStyle);
                return Color.FromArgb(result.R, result.G, result.B);
            }
        }
        catch { }
        return Color.FromArgb(result.A, result.R, result.G, result.B);
    }

    /// <summary>
    /// Each entry goes through ConvertLength with no element, e.g. "5, 3" gives two lengths; only
    /// the lone word none yields an empty array.
    /// </summary>
    internal float[] ParseDashArray(string strokeDasharrayStyle, PathElement container, SizeF containerSize)
    {
        // Commas, semicolons and spaces separate entries.
        string[] strokeDashArrayArrayArray = strokeDasharrayStyle.Split(new string[3] { ",", ";", " " }, StringSplitOptions.RemoveEmptyEntries);
        if (strokeDashArrayArrayArray.Length == 1 && strokeDashArrayArrayArray[0] == "none")
        {
            return new float[0];
        }
        var strokeDashArray = new float[strokeDashArrayArrayArray.Length];
        for (int i = 0; i < strokeDashArrayArrayArray.Length; i++)
        {
            var aIndex = i;
            strokeDashArray[aIndex] = lengthConverter.ConvertLength(strokeDashArrayArrayArray[aIndex], string.Empty, null);
        }
        return strokeDashArray;
    }

    /// <summary>
    /// Sets container's fill from a fill value. A url(#id) value resolves through namedElements to
    /// a linear gradient, radial gradient or pattern, and any other value is parsed as a plain
    /// color. An unknown id, an element of another kind, or a gradient without stops leaves the
    /// fill unchanged.
    /// </summary>
    internal void ApplyPaintServer(PathElement container, ElementNode7 svgObj, string fillColorStyle, SizeF containerSize, GroupElement2 baseSvgDom)
    {
        if (fillColorStyle.StartsWith("url"))
        {
            if (namedElements.ContainsKey(renderer.ExtractReferenceId(fillColorStyle)))
            {
                ElementNode7 aStyleSvgObj = namedElements[renderer.ExtractReferenceId(fillColorStyle)];
                if (aStyleSvgObj.eggp == "linearGradient")
                {
                    // Inheritance through xlink:href appends the referenced element's children,
                    // except textPath, and copies only those attributes this gradient lacks, so
                    // local ones win; removing the href afterwards stops a later call on the same
                    // id from appending the children again.
                    if (aStyleSvgObj.eggj.ContainsKey("xlink:href"))
                    {
                        string referenceId = renderer.ExtractReferenceId(aStyleSvgObj.eggj["xlink:href"]);
                        if (namedElements.ContainsKey(referenceId))
                        {
                            ElementNode7 referenced = namedElements[referenceId];
                            for (int i = 0; i < referenced.eghl().Count; i++)
                            {
                                if (referenced.eghl()[i].eggp != "textPath")
                                {
                                    aStyleSvgObj.eghl().Add(referenced.eghl()[i]);
                                }
                            }
                            foreach (KeyValuePair<string, string> attribute in referenced.eggj)
                            {
                                if (!aStyleSvgObj.eggj.ContainsKey(attribute.Key))
                                {
                                    aStyleSvgObj.eggj.Add(attribute.Key, attribute.Value);
                                }
                            }
                            aStyleSvgObj.eggj.Remove("xlink:href");
                        }
                    }
                    var stops = new List<FontSpec>();
                    for (int i = 0; i < aStyleSvgObj.eghl().Count; i++)
                    {
                        if (aStyleSvgObj.eghl()[i].eggp == "stop")
                        {
                            ElementNode7 stop = aStyleSvgObj.eghl()[i];
                            string stopColor;
                            // A stop without stop-color uses ColorValue6.goyz; an opacity
                            // attribute scales the first component, e.g. 255 × 0.5 gives 127.
                            ColorValue6 color = (stop.eggj.TryGetValue("stop-color", out stopColor) ? ColorValue6.gpeg(ParseColor(stopColor)) : ColorValue6.goyz);
                            if (stop.eggj.ContainsKey("opacity"))
                            {
                                color = new ColorValue6((int)(short)(color.gpej() * ParseNumber(stop.eggj["opacity"])), color.gpek(), color.gpel(), color.gpem());
                            }
                            // offset is read through the indexer, so a stop without one throws
                            // KeyNotFoundException, which ApplyProperty catches; the whole fill is
                            // then skipped.
                            float aStopOffset = ParseNumber(stop.eggj["offset"]);
                            stops.Add(new FontSpec(color, aStopOffset));
                        }
                    }
                    if (stops.Count > 0)
                    {
                        // bounds starts as the shape's bounding box and is reassigned to the
                        // gradient line's extent before being handed to cdht.
                        RectangleF bounds = renderer.GetPathBounds(container);
                        string x1Value = string.Empty;
                        string x2Value = string.Empty;
                        string y1Value = string.Empty;
                        string y2Value = string.Empty;
                        aStyleSvgObj.eggj.TryGetValue("x1", out x1Value);
                        aStyleSvgObj.eggj.TryGetValue("x2", out x2Value);
                        aStyleSvgObj.eggj.TryGetValue("y1", out y1Value);
                        aStyleSvgObj.eggj.TryGetValue("y2", out y2Value);
                        PointF startPoint;
                        PointF endPoint;
                        // Absolute coordinates are used only when x1, y1, x2 and y2 are all
                        // present and gradientUnits is userSpaceOnUse; otherwise they are read as
                        // fractions of the shape box.
                        if (!string.IsNullOrEmpty(x1Value) && !string.IsNullOrEmpty(x2Value) && !string.IsNullOrEmpty(y1Value) && !string.IsNullOrEmpty(y2Value) && aStyleSvgObj.eggj.ContainsKey("gradientUnits") && aStyleSvgObj.eggj["gradientUnits"].Equals("userSpaceOnUse"))
                        {
                            float startX = lengthConverter.ConvertLength(x1Value, "x1", aStyleSvgObj);
                            float startY = lengthConverter.ConvertLength(y1Value, "y1", aStyleSvgObj);
                            float endX = lengthConverter.ConvertLength(x2Value, "x2", aStyleSvgObj);
                            float endY = lengthConverter.ConvertLength(y2Value, "y2", aStyleSvgObj);
                            startPoint = new PointF(startX, startY);
                            endPoint = new PointF(endX, endY);
                            bounds = RectangleF.FromLTRB(startPoint.X, startPoint.Y, endPoint.X, endPoint.Y);
                        }
                        else
                        {
                            if (!string.IsNullOrEmpty(x1Value) || !string.IsNullOrEmpty(x2Value))
                            {
                                if (!string.IsNullOrEmpty(y1Value) || !string.IsNullOrEmpty(y2Value))
                                {
                                    // Each coordinate is a fraction of the box, e.g. X 10 and
                                    // Width 100 with x1 "0" and x2 "100%" give left 10 and right
                                    // 110; a missing coordinate falls back to the box's left or
                                    // top edge.
                                    float left = ((!string.IsNullOrEmpty(x1Value)) ? (bounds.X + bounds.Width * ParseNumber(x1Value)) : bounds.X);
                                    float right = ((!string.IsNullOrEmpty(x2Value)) ? (bounds.X + bounds.Width * ParseNumber(x2Value)) : bounds.X);
                                    float top = ((!string.IsNullOrEmpty(y1Value)) ? (bounds.Y + bounds.Height * ParseNumber(y1Value)) : bounds.Y);
                                    float bottom = ((!string.IsNullOrEmpty(y2Value)) ? (bounds.Y + bounds.Height * ParseNumber(y2Value)) : bounds.Y);
                                    startPoint = new PointF(left, top);
                                    endPoint = new PointF(right, bottom);
                                    bounds = RectangleF.FromLTRB(startPoint.X, startPoint.Y, endPoint.X, endPoint.Y);
                                }
                                else
                                {
                                    // Without any y value the gradient runs horizontally across
                                    // the box at y 0, and bounds collapses to zero height.
                                    startPoint = new PointF(bounds.Left, 0f);
                                    endPoint = new PointF(bounds.Right, 0f);
                                    bounds = RectangleF.FromLTRB(startPoint.X, startPoint.Y, endPoint.X, startPoint.Y);
                                }
                            }
                            else
                            {
                                startPoint = new PointF(bounds.Left, 0f);
                                endPoint = new PointF(bounds.Right, 0f);
                                bounds = RectangleF.FromLTRB(startPoint.X, startPoint.Y, endPoint.X, startPoint.Y);
                            }
                        }
                        // The first and last stops supply the end colors, the full stop array
                        // follows, and TileFlipX mirrors the gradient beyond its ends.
                        BoundsProvider gradient = new BoundsProvider(startPoint, endPoint, stops[0].GetStyle(), stops[stops.Count - 1].GetStyle());
                        gradient.cdht(bounds);
                        gradient.ccze(stops.ToArray());
                        gradient.asnu(WrapMode.TileFlipX);
                        if (aStyleSvgObj.eggj.ContainsKey("gradientTransform"))
                        {
                            gradient.asns(MatrixConverter.barr(transformer.BuildMatrix(aStyleSvgObj.eggj["gradientTransform"], containerSize)));
                        }
                        container.__nd8bd08f7696c346549c81b1e(gradient);
                    }
                }
                // This test also runs after the linear branch; for a linearGradient the else below
                // returns at once because the element is not a pattern.
                if (aStyleSvgObj.eggp == "radialGradient")
                {
                    if (aStyleSvgObj.eggj.ContainsKey("xlink:href"))
                    {
                        string referenceId = renderer.ExtractReferenceId(aStyleSvgObj.eggj["xlink:href"]);
                        if (namedElements.ContainsKey(referenceId))
                        {
                            ElementNode7 referenced = namedElements[referenceId];
                            // Unlike the linear branch, every referenced child is appended here,
                            // textPath included.
                            for (int i = 0; i < referenced.eghl().Count; i++)
                            {
                                aStyleSvgObj.eghl().Add(referenced.eghl()[i]);
                            }
                            foreach (KeyValuePair<string, string> attribute in referenced.eggj)
                            {
                                if (!aStyleSvgObj.eggj.ContainsKey(attribute.Key))
                                {
                                    aStyleSvgObj.eggj.Add(attribute.Key, attribute.Value);
                                }
                            }
                            aStyleSvgObj.eggj.Remove("xlink:href");
                        }
                    }
                    // With userSpaceOnUse the reference box is RectangleF.Empty and the last
                    // ConvertLength argument is false; otherwise lengths resolve against the
                    // shape's bounds.
                    bool userSpace = aStyleSvgObj.eggj.ContainsKey("gradientUnits") && aStyleSvgObj.eggj["gradientUnits"].Equals("userSpaceOnUse");
                    RectangleF bounds = renderer.GetPathBounds(container);
                    RectangleF referenceBounds = ((!userSpace) ? bounds : RectangleF.Empty);
                    // Focus and radius default to 50% of the reference box via PercentOfRectangle;
                    // the focal radius fr defaults to 0.
                    float focusX = lengthConverter.PercentOfRectangle(referenceBounds, 50f, false);
                    float focusY = lengthConverter.PercentOfRectangle(referenceBounds, 50f, true);
                    float radius = lengthConverter.PercentOfRectangle(referenceBounds, 50f, false);
                    float cx = 0f;
                    float cy = 0f;
                    float focalRadius = 0f;
                    string fxValue = string.Empty;
                    if (aStyleSvgObj.eggj.TryGetValue("fx", out fxValue))
                    {
                        focusX = lengthConverter.ConvertLength(fxValue, "x", svgObj, referenceBounds.Size, !userSpace);
                    }
                    string fyValue = string.Empty;
                    if (aStyleSvgObj.eggj.TryGetValue("fy", out fyValue))
                    {
                        focusY = lengthConverter.ConvertLength(fyValue, "y", svgObj, referenceBounds.Size, !userSpace);
                    }
                    string cxValue = string.Empty;
                    // cx and cy fall back to the focus values, which come from fx and fy or the
                    // 50% default, so fx and fy must be read before this line.
                    cx = (aStyleSvgObj.eggj.TryGetValue("cx", out cxValue) ? lengthConverter.ConvertLength(cxValue, "x", svgObj, referenceBounds.Size, !userSpace) : focusX);
                    string cyValue = string.Empty;
                    cy = (aStyleSvgObj.eggj.TryGetValue("cy", out cyValue) ? lengthConverter.ConvertLength(cyValue, "y", svgObj, referenceBounds.Size, !userSpace) : focusY);
                    string radiusValue = string.Empty;
                    if (aStyleSvgObj.eggj.TryGetValue("r", out radiusValue))
                    {
                        radius = lengthConverter.ConvertLength(radiusValue, "100%", svgObj, referenceBounds.Size, !userSpace);
                    }
                    string focalRadiusValue = string.Empty;
                    if (aStyleSvgObj.eggj.TryGetValue("fr", out focalRadiusValue))
                    {
                        focalRadius = lengthConverter.ConvertLength(focalRadiusValue, "100%", svgObj, referenceBounds.Size, !userSpace);
                    }
                    var stops = new List<FontSpec>();
                    RadialGradientFill gradient = new RadialGradientFill(cx, cy, focalRadius, focusX, focusY, radius);
                    gradient.dhvq(bounds);
                    gradient.dhvs(!userSpace);
                    for (int i = 0; i < aStyleSvgObj.eghl().Count; i++)
                    {
                        if (!(aStyleSvgObj.eghl()[i].eggp != "stop"))
                        {
                            ElementNode7 stop = aStyleSvgObj.eghl()[i];
                            string stopColor;
                            ColorValue6 color = (stop.eggj.TryGetValue("stop-color", out stopColor) ? ColorValue6.gpeg(ParseColor(stopColor)) : ColorValue6.goyz);
                            if (stop.eggj.ContainsKey("opacity"))
                            {
                                color = new ColorValue6((int)(short)(color.gpej() * ParseNumber(stop.eggj["opacity"])), color.gpek(), color.gpel(), color.gpem());
                            }
                            float aStopOffset = ParseNumber(stop.eggj["offset"]);
                            stops.Add(new FontSpec(color, aStopOffset));
                        }
                    }
                    // Without any stop the gradient object is dropped and container keeps its
                    // fill.
                    if (stops.Count > 0)
                    {
                        gradient.ccze(stops.ToArray());
                        // gradientTransform and then patternTransform each go through asns; when
                        // both exist, both calls are made in that order.
                        if (aStyleSvgObj.eggj.ContainsKey("gradientTransform"))
                        {
                            gradient.asns(MatrixConverter.barr(transformer.BuildMatrix(aStyleSvgObj.eggj["gradientTransform"], containerSize)));
                        }
                        if (aStyleSvgObj.eggj.ContainsKey("patternTransform"))
                        {
                            gradient.asns(MatrixConverter.barr(transformer.BuildMatrix(aStyleSvgObj.eggj["patternTransform"], containerSize)));
                        }
                        // For bounding-box units the gradient's asnr matrix is combined with a
                        // translation to the reference box's top-left corner.
                        if (!userSpace)
                        {
                            gradient.asnr().ceyc(new TransformMatrix2(1f, 0f, 0f, 1f, referenceBounds.X, referenceBounds.Y));
                        }
                        container.__nd8bd08f7696c346549c81b1e(gradient);
                        return;
                    }
                }
                else
                {
                    // Only pattern elements go on; the id lookup is repeated here.
                    if (aStyleSvgObj.eggp != "pattern" || !namedElements.ContainsKey(renderer.ExtractReferenceId(fillColorStyle)))
                    {
                        return;
                    }
                    GroupElement2 group = new GroupElement2();
                    RectangleF bounds = renderer.GetPathBounds(container);
                    // With objectBoundingBox content units the pattern group is scaled by the
                    // shape's width and height each divided by 0.75.
                    if (aStyleSvgObj.eggj.TryGetValue("patternContentUnits", out var contentUnits) && contentUnits == "objectBoundingBox")
                    {
                        group.__nc363e933b88a7a69dd0ba03f(new TransformMatrix2(bounds.Width / 0.75f, 0f, 0f, bounds.Height / 0.75f, 0f, 0f));
                    }
                    foreach (ElementNode7 child in aStyleSvgObj.eghl())
                    {
                        if (child.eggp != "textPath")
                        {
                            // Children other than textPath are drawn into the group through the
                            // source context's bqbr, using containerSize.
                            renderer.GetSourceContext().bqbr(child, group, containerSize, false, true);
                        }
                    }
                    PatternTile tile = new PatternTile(group);
                    aStyleSvgObj.eggj.TryGetValue("x", out var xValue);
                    float dPointX = ((!string.IsNullOrEmpty(xValue)) ? lengthConverter.ConvertLength(xValue, "x", aStyleSvgObj) : 0f);
                    aStyleSvgObj.eggj.TryGetValue("y", out var yValue);
                    float dPointY = ((!string.IsNullOrEmpty(yValue)) ? lengthConverter.ConvertLength(yValue, "y", aStyleSvgObj) : 0f);
                    // The tile is shifted by minus the pattern's x and y, e.g. x 5 and y 10 give
                    // offsets -5 and -10, and patternTransform is combined into the same matrix
                    // through ceyc.
                    TransformMatrix2 offsetMatrix = new TransformMatrix2(1f, 0f, 0f, 1f, 0f - dPointX, 0f - dPointY);
                    if (aStyleSvgObj.eggj.ContainsKey("patternTransform"))
                    {
                        offsetMatrix.ceyc(MatrixConverter.barr(transformer.BuildMatrix(aStyleSvgObj.eggj["patternTransform"], containerSize)));
                    }
                    tile.bqhu(offsetMatrix);
                    aStyleSvgObj.eggj.TryGetValue("patternUnits", out var patternUnits);
                    string widthValue = string.Empty;
                    string heightValue = string.Empty;
                    aStyleSvgObj.eggj.TryGetValue("width", out widthValue);
                    aStyleSvgObj.eggj.TryGetValue("height", out heightValue);
                    float rectSizeWidth = lengthConverter.ConvertLength(widthValue, "width", aStyleSvgObj, bounds.Size, false);
                    float rectSizeHeight = lengthConverter.ConvertLength(heightValue, "height", aStyleSvgObj, bounds.Size, false);
                    // The tile keeps the converted size for userSpaceOnUse or when both dimensions
                    // are percentages; otherwise the size is multiplied by the shape's size over
                    // 0.75, e.g. width 0.5 on a shape 60 wide gives 40.
                    if (patternUnits == "userSpaceOnUse" || (widthValue.Contains("%") && heightValue.Contains("%")))
                    {
                        tile.bqhs(new RectangleF(0f, 0f, rectSizeWidth, rectSizeHeight));
                    }
                    else
                    {
                        tile.bqhs(new RectangleF(0f, 0f, rectSizeWidth * bounds.Width / 0.75f, rectSizeHeight * bounds.Height / 0.75f));
                    }
                    if (patternUnits != "userSpaceOnUse")
                    {
                        // In non-user-space units a missing x or y aligns the tile with the
                        // shape's left or top edge through ceyb on the tile's matrix.
                        if (string.IsNullOrEmpty(xValue))
                        {
                            tile.bqht().ceyb(bounds.X, 0f);
                        }
                        if (string.IsNullOrEmpty(yValue))
                        {
                            tile.bqht().ceyb(0f, bounds.Y);
                        }
                    }
                    container.__nd8bd08f7696c346549c81b1e(tile);
                    return;
                }
            }
        }
        else
        {
            // Plain colors become a ContextBinding; text ParseColor cannot read yields its
            // Transparent or partial result.
            container.__nd8bd08f7696c346549c81b1e(new ContextBinding(ArgbColorMapper.FromColor(ParseColor(fillColorStyle))));
        }
    }

    /// <summary>
    /// Rasterizes a GDI+ path gradient into a bitmap the size of container's bounds, rounded up,
    /// and wraps it as a positioned PNG image. The path is moved to the bitmap origin; when
    /// aGradientUnitsAppendMatrix is true the brush receives the same shift so it stays aligned
    /// with the path. sgeB is passed to the image's evpn.
    /// </summary>
    internal static ImageAsset RenderGradientImage(bool aGradientUnitsAppendMatrix, PathElement container, PathGradientBrush linearGradientBrush, float sgeB)
    {
        BoundsCalculator3 calculator = new BoundsCalculator3();
        container.__n8d45fdb1f73ef778fcb18512(calculator);
        RectangleF bounds = calculator.gmjo().GetBounds();
        var bitmap = new Bitmap((int)Math.Ceiling(bounds.Width), (int)Math.Ceiling(bounds.Height));
        using (Graphics graphics = Graphics.FromImage(bitmap))
        using (new MemoryStream())
        {
            Matrix matrix = new Matrix(1f, 0f, 0f, 1f, 0f - bounds.X, 0f - bounds.Y);
            calculator.gmjo().Transform(matrix);
            if (aGradientUnitsAppendMatrix)
            {
                linearGradientBrush.MultiplyTransform(matrix, MatrixOrder.Append);
            }
            matrix.Dispose();
            // The bitmap is first filled with the brush's first interpolation color so pixels
            // outside the path are not left transparent.
            SolidBrush brush = new SolidBrush(linearGradientBrush.InterpolationColors.Colors[0]);
            graphics.FillRectangle(brush, 0f, 0f, bitmap.Width, bitmap.Height);
            brush.Dispose();
            graphics.FillPath(linearGradientBrush, calculator.gmjo());
            ImageAsset image = new ImageAsset(bitmap);
            image.elst(ImageFormat.Png);
            image.asnu(WrapMode.Clamp);
            image.evpn(sgeB);
            // The image is placed back at the bounds' original corner, undoing the shift applied
            // to the path.
            image.asns(new TransformMatrix2(1f, 0f, 0f, 1f, bounds.X, bounds.Y));
            return image;
        }
    }

    /// <summary>
    /// Builds an elliptical path gradient centered at (width, height) with radius fyR, e.g. 50, 40
    /// and 10 give the rectangle 40, 30, 20, 20; a zero or negative radius returns null. The center
    /// point is set apart from the ellipse, and the colors come from CreateColorBlend.
    /// </summary>
    internal PathGradientBrush CreateRadialGradientBrush(float width, float height, float fyR, float cxPercentageDimension, float cyPercentageDimension, float posStopValue, GradientStopInfo[] gdStops, float[] ggStopOffsets)
    {
        if (fyR <= 0f)
        {
            return null;
        }
        GraphicsPath graphicsPath = new GraphicsPath();
        graphicsPath.AddEllipse(width - fyR, height - fyR, fyR * 2f, fyR * 2f);
        PathGradientBrush pathGradientBrush = new PathGradientBrush(graphicsPath);
        graphicsPath.Dispose();
        pathGradientBrush.CenterPoint = new PointF(cxPercentageDimension, cyPercentageDimension);
        pathGradientBrush.InterpolationColors = CreateColorBlend(posStopValue, gdStops, ggStopOffsets);
        return pathGradientBrush;
    }

    /// <summary>
    /// Converts stops into a GDI+ ColorBlend whose positions run from 0 to 1, as
    /// InterpolationColors requires. A first offset above 0 adds an entry at 0 repeating the first
    /// color, and a last offset below 1 adds an entry at 1 repeating the last. With offsets 0.2 and
    /// 0.8, count is 4 and the loop, advancing i inside its body, writes 0, 0.2, 0.8 and 1. An
    /// empty gdStops throws, and ggStopOffsets needs at least as many entries.
    /// </summary>
    private ColorBlend CreateColorBlend(float posStopValue, GradientStopInfo[] gdStops, float[] ggStopOffsets)
    {
        ColorBlend colorBlend = new ColorBlend();
        int count = gdStops.Length;
        bool prependStart = false;
        bool appendEnd = false;
        if (ggStopOffsets[0] > 0f)
        {
            count++;
            prependStart = true;
        }
        if (ggStopOffsets[gdStops.Length - 1] < 1f)
        {
            count++;
            appendEnd = true;
        }
        colorBlend.Positions = new float[count];
        colorBlend.Colors = new Color[count];
        int stopIndex = 0;
        for (int i = 0; i < count; i++)
        {
            // Alpha is posStopValue times the stop's ggsu, scaled to 0–255; Color.FromArgb throws
            // if the product leaves the 0–1 range.
            float alpha = posStopValue * gdStops[stopIndex].ggsu;
            float offset = ggStopOffsets[stopIndex];
            Color color = Color.FromArgb((int)(alpha * 255f), gdStops[stopIndex++].ggsv);
            if (prependStart && i == 0)
            {
                colorBlend.Positions[i] = 0f;
                colorBlend.Colors[i++] = color;
            }
            colorBlend.Positions[i] = offset;
            colorBlend.Colors[i] = color;
            if (appendEnd && i == count - 2)
            {
                colorBlend.Positions[i + 1] = 1f;
                colorBlend.Colors[++i] = color;
            }
        }
        // The last position is forced to 1, so a final offset of 1.2 ends up as 1.
        if (colorBlend.Positions[colorBlend.Positions.Length - 1] != 1f)
        {
            colorBlend.Positions[colorBlend.Positions.Length - 1] = 1f;
        }
        return colorBlend;
    }

    /// <summary>
    /// Rewrites integer percentages in place as 0–255 values, e.g. "50%" gives 127 and "100%" gives
    /// 255; a fractional percentage such as "12.5%" makes int.Parse throw, which ParseColor
    /// catches.
    /// </summary>
    private static void ConvertPercentComponents(string[] cText)
    {
        for (int i = 0; i < cText.Length; i++)
        {
            if (cText[i].EndsWith("%"))
            {
                cText[i] = ((int)(255f * int.Parse(cText[i].TrimEnd('%')) / 100f)).ToString();
            }
        }
    }

    /// <summary>
    /// Reads a number with the invariant culture, so "0.5" parses the same under any locale; a
    /// trailing % divides by 100, e.g. "40%" gives 0.4. Empty or non-numeric input throws, and the
    /// callers in this class catch it.
    /// </summary>
    public static float ParseNumber(string value)
    {
        if (value.EndsWith("%"))
        {
            return Convert.ToSingle(value.TrimEnd('%'), CultureInfo.InvariantCulture) / 100f;
        }
        return Convert.ToSingle(value, CultureInfo.InvariantCulture);
    }
}
