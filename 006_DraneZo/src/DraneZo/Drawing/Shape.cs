/*
 * Turns a shape into drawing operators and saves or loads its style as XML. Each subclass supplies
 * a path through AppendOperators and an area through GetBoundingBox. GenerateDrawOperators builds
 * that path once, adds transparency states, fills it with a plain color or sets up an axial
 * gradient (letting the subclass clip it through ClipShading), and then strokes it. Any text is
 * laid out in the bounding box and drawn last. WriteXml and ReadXml store GraphInfo as one
 * optional child element.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;
using DraneZo.Operators;
using DraneZo.Text;
namespace DraneZo.Drawing;
/// <summary>
/// Represents a shape on a page.
/// </summary>
public abstract class Shape : IBoundsCheckableItem
{
    /// <summary>
    /// The graphic info of a shape.
    /// </summary>
    private GraphInfo graphInfo = new GraphInfo();
    /// <summary>
    /// The text info of a shape.
    /// </summary>
    private TextFragment text;
    /// <summary>
    /// Subclasses add only path operators here. GenerateDrawOperators appends the same list once
    /// before Fill and again before Stroke, so the path is replayed for each painting step.
    /// </summary>
    internal abstract void AppendOperators(List<Operator> operators);
    internal abstract DraneZo.Rectangle GetBoundingBox();
    /// <summary>
    /// Gets or sets the graphic info.
    /// </summary>
    /// <value>The graphic info.</value>
    public GraphInfo GraphInfo
    {
        get
        {
            return graphInfo;
        }
        set
        {
            graphInfo = value;
        }
    }
    /// <summary>
    /// Gets or sets the text info.
    /// </summary>
    /// <value>The text info.</value>
    public TextFragment Text
    {
        get
        {
            return text;
        }
        set
        {
            text = value;
        }
    }
    /// <summary>
    /// Convert to operator.
    /// </summary>
    internal List<Operator> BuildTextOperators(Page page)
    {
        OperatorList operators = new OperatorList();
        TextBuilder textBuilder = new TextBuilder(page, operators);
        // A null box gives an empty list, so a shape with text but no area draws no text.
        if (GetBoundingBox() == null)
        {
            return operators.GetOperators();
        }
        // The text is centered both horizontally and vertically inside the shape's bounding box.
        TextParagraph paragraph = ParagraphLayout2.BuildParagraph(this.Text, GetBoundingBox(), page, true, HorizontalAlignment.Center, VerticalAlignment.Center, true);
        textBuilder.AppendParagraph(paragraph);
        return operators.GetOperators();
    }
    /// <summary>
    /// Appends PDF graphic element with given alpha value.
    /// </summary>
    /// <param name="key">Alpha key.</param>
    /// <param name="page">Page.</param>
    /// <param name="color">Color that holds the alpha value.</param>
    /// <param name="operators">Operators.</param>
    private static void AddAlphaState(string key, Page page, Color color, List<Operator> operators)
    {
        // The new graphics-state dictionary holds the color's A under the given key, plus a false
        // boolean entry.
        INamedValueMap extGState = new DictionaryNode((DocumentContext)page.InternalDocument.Engine.GetContext());
        extGState.SetChild(key, new NumericValue4(color.A));
        extGState.SetChild(MessageLookup.GetString(1581159538), new PdfBoolean(false));
        INamedValueMap pdfResources = null;
        // The page's resource subdictionary is reused if present and created on first use, so
        // later calls add to the same one.
        if (page.Resources.GetDictionary().ContainsKey(MessageLookup.GetString(1580250524)))
        {
            pdfResources = page.Resources.GetDictionary()[MessageLookup.GetString(1580250524)].AsDictionary();
        }
        if (pdfResources == null)
        {
            pdfResources = new DictionaryNode((DocumentContext)page.InternalDocument.Engine.GetContext());
            page.Resources.GetDictionary().SetChild(MessageLookup.GetString(1580250524), pdfResources);
        }
        // The name is a prefix plus the current key count. With three entries already present, the
        // new state is the prefix followed by "3", and the GS operator selects it by that name.
        string text = MessageLookup.GetString(1581159429) + pdfResources.GetKeys().Count;
        pdfResources.SetChild(text, extGState);
        operators.Add(new GS(text));
    }
    /// <summary>
    /// Execute shape transparency commands.
    /// </summary>
    internal static void AddTransparency(Page page, Color fillColor, Color borderColor, List<Operator> operators)
    {
        // A color whose A is exactly 1.0 adds no state. Fill and border are checked separately, so
        // a translucent fill and a translucent border add two GS operators.
        if (fillColor.A != 1.0)
        {
            AddAlphaState(MessageLookup.GetString(1580644808), page, fillColor, operators);
        }
        if (borderColor.A != 1.0)
        {
            AddAlphaState(MessageLookup.GetString(1580205998), page, borderColor, operators);
        }
    }
    /// <summary>
    /// Cliping for gradient shape inside this shape bbox.
    /// </summary>
    /// <param name="start"></param>
    /// <param name="end"></param>
    protected internal virtual void ClipShading(Point start, Point end)
    {
    }
    internal void GenerateDrawOperators(List<Operator> operators, Page page, double deltaX, double deltaY)
    {
        // A zero line width returns before anything is emitted, so the fill and the text are
        // skipped too, not just the outline.
        if (this.GraphInfo.LineWidth == 0f)
        {
            return;
        }
        List<Operator> list = new List<Operator>();
        AppendOperators(list);
        // The transparency states come before any color or path operators, so they apply to both
        // the fill and the stroke.
        AddTransparency(page, this.GraphInfo.FillColor, this.GraphInfo.Color, operators);
        // In the plain fill branch, Fill uses up the current path, which is why the list is
        // appended again before Stroke.
        if (this.GraphInfo.FillColor.PatternColorSpace == null && this.GraphInfo.FillColor != Color.Empty)
        {
            this.GraphInfo.FillColor.AddFillColorOperators(operators);
            operators.AddRange(list);
            operators.Add(new Fill());
        }
        else if (this.GraphInfo.FillColor.PatternColorSpace is GradientAxialShading gradientAxialShading)
        {
            // In the gradient branch, the path list is not filled. The shading is written through
            // the page context structure, not into the operators list.
            IPageContext context = page.PageContext;
            IDocumentNodeMap nodeMap = context.GetResources().GetNodeMap();
            IImageProcessor patternSpace = PdfObjectFactory.CreateColorSpaceByKind(ColorSpaceKind.Pattern, nodeMap, Array.Empty<object>());
            double[] colors = new double[]
            {
                gradientAxialShading.StartColor.Data[0],
                gradientAxialShading.StartColor.Data[1],
                gradientAxialShading.StartColor.Data[2]
            };
            double[] colors2 = new double[]
            {
                gradientAxialShading.EndColor.Data[0],
                gradientAxialShading.EndColor.Data[1],
                gradientAxialShading.EndColor.Data[2]
            };
            // The exponential function has domain 0 to 1 and exponent 1. It runs from the start
            // color's first three components to the end color's first three.
            IDoubleSeries function = PdfObjectFactory.CreateExponentialFunction((DocumentContext)context, new double[]
            {
                0.0,
                1.0
            }, 1.0, colors, colors2, null);
            IImageProcessor deviceRgb = PdfObjectFactory.CreateColorSpaceByKind(ColorSpaceKind.DeviceRGB);
            // The gradient axis is the shading's start and end points, shifted by deltaX and
            // deltaY.
            Point point = new Point(deltaX + gradientAxialShading.Start.X, deltaY + gradientAxialShading.Start.Y);
            Point point2 = new Point(deltaX + gradientAxialShading.End.X, deltaY + gradientAxialShading.End.Y);
            // The shifted points go to the subclass hook before they are used. Rectangle's
            // override limits the end point to the start plus its width and height.
            ClipShading(point, point2);
            ArrayProcessor axialShading = new ArrayProcessor(context, deviceRgb, (IDataSource2)new RgbColor3(255.0, 0.0, 0.0), function, new double[]
            {
                point.X,
                point.Y,
                point2.X,
                point2.Y
            });
            IDataSource2 pattern = new ArrayProcessor(context, axialShading.GetReference());
            // The clip rectangle spans the two points. For example, start (10,20) and end (110,70)
            // give a rectangle at 10,20 with width 100 and height 50.
            context.GetStructure().Patterns().AddKey(patternSpace).AddPattern(pattern).AddShadingKey(patternSpace).AddShading(pattern)
                .GetStructure().Content().AppendRectangle(point.X, point.Y, point2.X - point.X, point2.Y - point.Y).AppendClip()
                .GetStructure().ShadingCommands().Finish(true);
        }
        this.GraphInfo.Color.AddStrokeColorOperators(operators);
        // A width of 1 is left implicit, so SetLineWidth appears only for other widths.
        if (this.GraphInfo.LineWidth != 1f)
        {
            operators.Add(new SetLineWidth(this.GraphInfo.LineWidth));
        }
        // A dash is set when there is a dash array or a nonzero phase.
        if (this.GraphInfo.DashArray != null || this.GraphInfo.DashPhase != 0)
        {
            operators.Add(new SetDash(this.GraphInfo.DashArray, this.GraphInfo.DashPhase));
        }
        operators.AddRange(list);
        operators.Add(new Stroke());
        // Text operators come after the stroke, so the text is drawn over the shape.
        if (this.Text != null)
        {
            operators.AddRange(BuildTextOperators(page));
        }
    }
    internal virtual void WriteXml(XmlTextWriter writer)
    {
        // A default style writes no child element. ReadXml then leaves GraphInfo as it is.
        if (!GraphInfo.HasDefaultStyle())
        {
            writer.WriteStartElement(MessageLookup.GetString(1581159496));
            GraphInfo.WriteAttributes(writer);
            writer.WriteEndElement();
        }
    }
    internal virtual void ReadXml(XmlReader reader)
    {
        // Reading moves forward. A graphic-info element is loaded and the loop goes on; any other
        // element, or an end element, stops reading.
        while (reader.Read())
        {
            switch (reader.NodeType)
            {
                case XmlNodeType.Element:
                    if (reader.Name == MessageLookup.GetString(1581159496))
                    {
                        GraphInfo.ReadAttributes(reader);
                        break;
                    }
                    return;
                case XmlNodeType.EndElement:
                    return;
                default:
                    continue;
            }
        }
    }
    internal string JoinFloats(float[] value)
    {
        // Each value is written with the invariant culture, so the output does not depend on the
        // machine's locale.
        string[] array = new string[value.Length];
        for (int num = 0; num < value.Length; num++)
        {
            array[num] = value[num].ToString(CultureInfo.InvariantCulture);
        }
        return string.Join(MessageLookup.GetString(1580709144), array);
    }
    internal float[] ParseFloats(string value)
    {
        string[] array = value.Split(',', StringSplitOptions.None);
        float[] array2 = new float[array.Length];
        for (int i = 0; i < array2.Length; i++)
        {
            // A value that fails the invariant parse is tried again in the current culture. A
            // value that parses in neither, including an empty piece from an empty input string,
            // throws a FormatException.
            array2[i] = float.TryParse(array[i], NumberStyles.Float, CultureInfo.InvariantCulture, out float number) ? number : Convert.ToSingle(array[i]);
        }
        return array2;
    }
    /// <summary>
    /// Checks if drawn content may be fully placed within container.
    /// </summary>
    /// <param name="containerWidth">Container width.</param>
    /// <param name="containerHeight">Container height.</param>
    /// <exception cref="T:System.NotSupportedException"></exception>
    public virtual bool CheckBounds(double containerWidth, double containerHeight)
    {
        // The base version always throws NotSupportedException. Shapes that support bounds checks
        // override it, as Rectangle does by testing all four corners.
        throw new NotSupportedException(MessageLookup.GetString(1581159452));
    }
}
