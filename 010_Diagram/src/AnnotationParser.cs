/*
 * Turns an XML page description, given as a string or a stream, into a CanvasTransform holding
 * shape objects. Both Parse overloads hand the input to a new ContainerNode and find the PageSheet
 * element. They read page size, bounds and style into the canvas, build one shape per recognized
 * child element, pass that list to ScalePoints, and then walk the groups recursively. Child
 * elements are dispatched through a static name-to-kind dictionary that feeds eleven parse
 * methods. Group elements recurse back through ParseChildren.
 */
using System.Collections.Generic;
using System;
using System.Drawing;
using System.IO;
using System.Xml;

internal sealed class AnnotationParser
{
    /// <summary>
    /// Filled on the first ParseChildren call and shared by all instances afterwards. Keys are
    /// compared against lower-cased qualified element names.
    /// </summary>
    private static Dictionary<string, int> elementKinds;

    public AnnotationParser()
    {
    }

    /// <summary>
    /// Returns null for null or empty input, for a missing PageSheet root, or when any step throws.
    /// </summary>
    public CanvasTransform Parse(string A_0)
    {
        if (string.IsNullOrEmpty(A_0))
        {
            return null;
        }
        CanvasTransform canvas;
        try
        {
            ContainerNode document = new ContainerNode();
            document.Save(A_0);
            TreeNode2 root = this.FindRoot(document, "PageSheet");
            if (root == null)
            {
                return null;
            }
            canvas = new CanvasTransform();
            // Must run before ParseChildren, because it creates the ShapeStyle that
            // PrintSettings2() returns on the next line.
            this.ParsePageSettings(root, canvas);
            canvas.ScalePoints(this.ParseChildren(root, canvas.PrintSettings2()));
            // Runs after ScalePoints, so groups reset their child origins on the final shape list.
            this.ResolveGroups(canvas.Shapes2());
        }
        catch (Exception ex)
        {
            // Exceptions are not rethrown. The message is printed with this prefix and the caller
            // only sees null.
            Console.WriteLine("PageXmlParser: " + ex.Message);
            return null;
        }
        return canvas;
    }

    /// <summary>
    /// Same steps as the string overload, except that the input comes in through SaveToStream.
    /// </summary>
    public CanvasTransform Parse(Stream A_0)
    {
        if (A_0 == null)
        {
            return null;
        }
        CanvasTransform canvas;
        try
        {
            ContainerNode document = new ContainerNode();
            document.SaveToStream(A_0);
            TreeNode2 root = this.FindRoot(document, "PageSheet");
            if (root == null)
            {
                return null;
            }
            canvas = new CanvasTransform();
            this.ParsePageSettings(root, canvas);
            canvas.ScalePoints(this.ParseChildren(root, canvas.PrintSettings2()));
            this.ResolveGroups(canvas.Shapes2());
        }
        catch (Exception ex)
        {
            Console.WriteLine("PageXmlParser: " + ex.Message);
            return null;
        }
        return canvas;
    }

    /// <summary>
    /// Depth-first over the shape tree. Each group calls ResetChildOrigins before its own children
    /// are visited, so outer groups are handled before inner ones. Shapes that are not groups are
    /// skipped.
    /// </summary>
    private void ResolveGroups(List<IShapeInfo> A_0)
    {
        foreach (IShapeInfo current in A_0)
        {
            if (current is ShapeGroup2)
            {
                ShapeGroup2 group = (ShapeGroup2)current;
                group.ResetChildOrigins();
                this.ResolveGroups(group.Children());
            }
        }
    }

    /// <summary>
    /// Width and height come from two attributes. A third attribute is parsed as a list of numbers,
    /// and at least four are needed for x, y, width and height; extras are ignored. Scale is page
    /// size divided by bounds size: for example, page width 200 and bounds width 50 give ScaleX 4.
    /// A zero or negative bounds dimension leaves that scale untouched.
    /// </summary>
    private void ParsePageSettings(TreeNode2 A_0, CanvasTransform A_1)
    {
        A_1.PageWidth2(StyleParser.ParseLength(this.GetAttribute(A_0, StringTable.GetString2(-231430631))));
        A_1.PageHeight2(StyleParser.ParseLength(this.GetAttribute(A_0, StringTable.GetString2(-231430419))));
        string text = this.GetAttribute(A_0, StringTable.GetString2(-231458425));
        if (!string.IsNullOrEmpty(text))
        {
            float[] numbers = StyleParser.ParseNumbers(text);
            if (numbers.Length >= 4)
            {
                A_1.PageBounds2(new RectangleF(numbers[0], numbers[1], numbers[2], numbers[3]));
                if (A_1.PageBounds2().Width > 0f)
                {
                    A_1.ScaleX2(A_1.PageWidth2() / A_1.PageBounds2().Width);
                }
                if (A_1.PageBounds2().Height > 0f)
                {
                    A_1.ScaleY2(A_1.PageHeight2() / A_1.PageBounds2().Height);
                }
            }
        }
        string style = this.GetAttribute(A_0, StringTable.GetString2(-231430618));
        // A new ShapeStyle always replaces the print settings. When the style attribute is
        // missing, GetAttribute returns an empty string and that empty string is applied.
        A_1.PrintSettings2(new ShapeStyle());
        A_1.PrintSettings2().ApplyStyleString(style);
    }

    /// <summary>
    /// Returns an empty list when the node or its navigator is null. Only element children are
    /// looked at. Unknown names and null results from the parse methods are dropped, so the list
    /// can be shorter than the child count.
    /// </summary>
    private List<IShapeInfo> ParseChildren(TreeNode2 A_0, IDrawingStyle A_1)
    {
        List<IShapeInfo> shapes = new List<IShapeInfo>();
        if (A_0 == null || A_0.GetNavigator() == null)
        {
            return shapes;
        }
        foreach (TreeNode2 child in A_0.GetNavigator())
        {
            if (child.NodeKind == XmlNodeType.Element)
            {
                IShapeInfo shape = null;
                // The name is lower-cased before lookup, so matching depends on the dictionary
                // keys being lower-case.
                string name = child.GetQualifiedName().ToLower();
                if (elementKinds == null)
                {
                    Dictionary<string, int> kinds = new Dictionary<string, int>(11);
                    kinds.Add(StringTable.GetString2(-231460116), 0);
                    kinds.Add(StringTable.GetString2(-231280698), 1);
                    kinds.Add(StringTable.GetString2(-231429148), 2);
                    kinds.Add(StringTable.GetString2(-231429227), 3);
                    kinds.Add(StringTable.GetString2(-231280677), 4);
                    kinds.Add(StringTable.GetString2(-231289973), 5);
                    kinds.Add(StringTable.GetString2(-231459045), 6);
                    kinds.Add(StringTable.GetString2(-231428907), 7);
                    kinds.Add(StringTable.GetString2(-231280726), 8);
                    kinds.Add(StringTable.GetString2(-231458574), 9);
                    kinds.Add(StringTable.GetString2(-231280706), 10);
                    elementKinds = kinds;
                }
                int kind;
                if (elementKinds.TryGetValue(name, out kind))
                {
                    switch (kind)
                    {
                        case 0:
                            shape = this.ParseBounds(child, A_1);
                            break;
                        case 1:
                            shape = this.ParseCircle(child, A_1);
                            break;
                        case 2:
                            shape = this.ParseEllipse(child, A_1);
                            break;
                        case 3:
                            shape = this.ParseLine(child, A_1);
                            break;
                        case 4:
                            shape = this.ParsePolyline(child, A_1);
                            break;
                        case 5:
                            shape = this.ParsePolygon(child, A_1);
                            break;
                        case 6:
                            shape = this.ParsePath(child, A_1);
                            break;
                        case 7:
                            shape = this.ParseText(child, A_1);
                            break;
                        case 8:
                            shape = this.ParseTextSpan(child, A_1);
                            break;
                        case 9:
                            shape = this.ParseGroup(child, A_1);
                            break;
                        case 10:
                            shape = this.ParseSwitch(child, A_1);
                            break;
                    }
                    if (shape != null)
                    {
                        shapes.Add(shape);
                    }
                }
            }
        }
        return shapes;
    }

    /// <summary>
    /// Attributes are applied in order. The style string goes first, so the individual stroke,
    /// fill, width and dash values set afterwards override it. Stroke, fill and dash are skipped
    /// when their text equals one fixed table string. Stroke width is parsed whenever its node
    /// exists. Every caller assigns a new ShapeStyle before calling, because this method writes
    /// through Style().
    /// </summary>
    private void ApplyCommonAttributes(TreeNode2 A_0, IShapeInfo A_1)
    {
        A_1.Name(this.GetAttribute(A_0, StringTable.GetString2(-231419561)));
        string transform = this.GetAttribute(A_0, StringTable.GetString2(-231418539));
        if (!string.IsNullOrEmpty(transform))
        {
            A_1.Transforms(StyleParser.ParseTransforms(transform));
        }
        string style = this.GetAttribute(A_0, StringTable.GetString2(-231430618));
        if (!string.IsNullOrEmpty(style))
        {
            A_1.Style().ApplyStyleString(style);
        }
        TreeNode2 stroke = A_0.GetChildCollection().GetNamedItem(StringTable.GetString2(-231458842));
        if (stroke != null && stroke.TextValue != null && stroke.TextValue != StringTable.GetString2(-231427594))
        {
            A_1.Style().StrokeColor(ColorParser.ParseColor(stroke.TextValue));
        }
        TreeNode2 fill = A_0.GetChildCollection().GetNamedItem(StringTable.GetString2(-231460111));
        if (fill != null && fill.TextValue != null && fill.TextValue != StringTable.GetString2(-231427594))
        {
            A_1.Style().FillColor(ColorParser.ParseColor(fill.TextValue));
        }
        TreeNode2 strokeWidth = A_0.GetChildCollection().GetNamedItem(StringTable.GetString2(-231460154));
        if (strokeWidth != null)
        {
            A_1.Style().StrokeWidth(StyleParser.ParseLength(strokeWidth.TextValue));
        }
        TreeNode2 dash = A_0.GetChildCollection().GetNamedItem(StringTable.GetString2(-231460220));
        if (dash != null && dash.TextValue != null && dash.TextValue != StringTable.GetString2(-231427594))
        {
            A_1.Style().DashPattern(StyleParser.ParseNumbers(dash.TextValue));
        }
    }

    private TreeNode2 FindRoot(ContainerNode A_0, string A_1)
    {
        // The container's own element is compared against the literal "PageSheet", not against
        // A_1.
        if (A_0.AsElement() != null && StringHelper.EqualsIgnoreCase(A_0.AsElement().LocalName, "PageSheet"))
        {
            return A_0.AsElement();
        }
        // Only direct children are searched, case-insensitively. Deeper descendants are never
        // found, and null is returned if nothing matches.
        foreach (TreeNode2 child in A_0.GetNavigator())
        {
            if (StringHelper.EqualsIgnoreCase(child.LocalName, A_1))
            {
                return child;
            }
        }
        return null;
    }

    /// <summary>
    /// Gives an empty string when the node, its collection or the named item is missing. Otherwise
    /// it returns the item's TextValue, which is not checked for null.
    /// </summary>
    private string GetAttribute(TreeNode2 A_0, string A_1)
    {
        if (A_0 == null || A_0.GetChildCollection() == null || A_0.GetChildCollection().GetNamedItem(A_1) == null)
        {
            return string.Empty;
        }
        return A_0.GetChildCollection().GetNamedItem(A_1).TextValue;
    }

    private BoundsRecord ParseBounds(TreeNode2 A_0, IDrawingStyle A_1)
    {
        // The style is created first because ApplyCommonAttributes writes into it. Every parse
        // method below follows this same order.
        BoundsRecord bounds = new BoundsRecord();
        bounds.Style(new ShapeStyle());
        this.ApplyCommonAttributes(A_0, bounds);
        bounds.X(StyleParser.ParseLength(this.GetAttribute(A_0, StringTable.GetString2(-231430647))));
        bounds.Y(StyleParser.ParseLength(this.GetAttribute(A_0, StringTable.GetString2(-231430655))));
        bounds.Width(StyleParser.ParseLength(this.GetAttribute(A_0, StringTable.GetString2(-231430631))));
        bounds.Height(StyleParser.ParseLength(this.GetAttribute(A_0, StringTable.GetString2(-231430419))));
        bounds.Depth(StyleParser.ParseLength(this.GetAttribute(A_0, StringTable.GetString2(-231460121))));
        bounds.Weight(StyleParser.ParseLength(this.GetAttribute(A_0, StringTable.GetString2(-231460104))));
        return bounds;
    }

    private IShapeInfo ParseSwitch(TreeNode2 A_0, IDrawingStyle A_1)
    {
        // Accepts only a node whose lower-cased local name equals the switch key used in the
        // dispatch table.
        if (A_0.LocalName.ToLower() != StringTable.GetString2(-231280706))
        {
            return null;
        }
        IShapeInfo shape = null;
        // Only one shape is recognized: exactly two children, the second named as a text element.
        // Only that second child is parsed. Any other layout returns null, which ParseChildren
        // drops.
        if (A_0.GetNavigator().Count() == 2 && A_0.GetNavigator()[0].LocalName == StringTable.GetString2(-231280717) && A_0.GetNavigator()[1].LocalName == StringTable.GetString2(-231428907))
        {
            shape = this.ParseText(A_0.GetNavigator()[1], A_1);
        }
        return shape;
    }

    private CircleGeometry ParseCircle(TreeNode2 A_0, IDrawingStyle A_1)
    {
        CircleGeometry circle = new CircleGeometry();
        circle.Style(new ShapeStyle());
        this.ApplyCommonAttributes(A_0, circle);
        circle.CenterX(StyleParser.ParseLength(this.GetAttribute(A_0, StringTable.GetString2(-231459074))));
        circle.CenterY(StyleParser.ParseLength(this.GetAttribute(A_0, StringTable.GetString2(-231459081))));
        circle.Radius(StyleParser.ParseLength(this.GetAttribute(A_0, StringTable.GetString2(-231459128))));
        return circle;
    }

    private EllipseShape ParseEllipse(TreeNode2 A_0, IDrawingStyle A_1)
    {
        EllipseShape ellipse = new EllipseShape();
        ellipse.Style(new ShapeStyle());
        this.ApplyCommonAttributes(A_0, ellipse);
        ellipse.SetCenterX(StyleParser.ParseLength(this.GetAttribute(A_0, StringTable.GetString2(-231459074))));
        ellipse.SetCenterY(StyleParser.ParseLength(this.GetAttribute(A_0, StringTable.GetString2(-231459081))));
        // The two radii are read from the same attribute keys that ParseBounds uses for Depth and
        // Weight.
        ellipse.SetRadiusX(StyleParser.ParseLength(this.GetAttribute(A_0, StringTable.GetString2(-231460121))));
        ellipse.SetRadiusY(StyleParser.ParseLength(this.GetAttribute(A_0, StringTable.GetString2(-231460104))));
        return ellipse;
    }

    /// <summary>
    /// The two end points are stored as X1/Y1 and X2/Y2 on a CornerRectangle.
    /// </summary>
    private CornerRectangle ParseLine(TreeNode2 A_0, IDrawingStyle A_1)
    {
        CornerRectangle line = new CornerRectangle();
        line.Style(new ShapeStyle());
        this.ApplyCommonAttributes(A_0, line);
        line.X1(StyleParser.ParseLength(this.GetAttribute(A_0, StringTable.GetString2(-231458932))));
        line.Y1(StyleParser.ParseLength(this.GetAttribute(A_0, StringTable.GetString2(-231458939))));
        line.X2(StyleParser.ParseLength(this.GetAttribute(A_0, StringTable.GetString2(-231458914))));
        line.Y2(StyleParser.ParseLength(this.GetAttribute(A_0, StringTable.GetString2(-231458921))));
        return line;
    }

    private PolylineGeometry2 ParsePolyline(TreeNode2 A_0, IDrawingStyle A_1)
    {
        PolylineGeometry2 polyline = new PolylineGeometry2();
        polyline.Style(new ShapeStyle());
        this.ApplyCommonAttributes(A_0, polyline);
        // Numbers are consumed in pairs, and a trailing odd number is ignored. For example, [1, 2,
        // 3, 4, 5] gives the points (1,2) and (3,4).
        float[] numbers = StyleParser.ParseNumbers(this.GetAttribute(A_0, StringTable.GetString2(-231430513)));
        for (int i = 0; i < numbers.Length; i += 2)
        {
            if (i + 1 < numbers.Length)
            {
                polyline.GetPoints().Add(new PointF(numbers[i], numbers[i + 1]));
            }
        }
        return polyline;
    }

    private PolylineGeometry ParsePolygon(TreeNode2 A_0, IDrawingStyle A_1)
    {
        PolylineGeometry polygon = new PolylineGeometry();
        polygon.Style(new ShapeStyle());
        this.ApplyCommonAttributes(A_0, polygon);
        // Uses the same attribute key and pairing as ParsePolyline, but builds a PolylineGeometry
        // instead.
        float[] numbers = StyleParser.ParseNumbers(this.GetAttribute(A_0, StringTable.GetString2(-231430513)));
        for (int i = 0; i < numbers.Length; i += 2)
        {
            if (i + 1 < numbers.Length)
            {
                polygon.GetPoints().Add(new PointF(numbers[i], numbers[i + 1]));
            }
        }
        return polygon;
    }

    private CurvePath ParsePath(TreeNode2 A_0, IDrawingStyle A_1)
    {
        CurvePath path = new CurvePath();
        path.Style(new ShapeStyle());
        this.ApplyCommonAttributes(A_0, path);
        string data = this.GetAttribute(A_0, StringTable.GetString2(-231458834));
        path.SetPoints(StyleParser.ParsePathData(data));
        // Rebuild is called after SetPoints, so it works from the freshly parsed point list.
        path.Rebuild();
        string flag = this.GetAttribute(A_0, StringTable.GetString2(-231280737));
        // Set after ApplyCommonAttributes, so this flag wins over any value the style string
        // carried.
        path.Style().IsEnabled(StyleParser.ParseBoolFlag(flag));
        return path;
    }

    private LabelShape ParseText(TreeNode2 A_0, IDrawingStyle A_1)
    {
        LabelShape label = new LabelShape();
        label.Style(new ShapeStyle());
        this.ApplyCommonAttributes(A_0, label);
        label.SetLeft(StyleParser.ParseLength(this.GetAttribute(A_0, StringTable.GetString2(-231430647))));
        label.SetTop(StyleParser.ParseLength(this.GetAttribute(A_0, StringTable.GetString2(-231430655))));
        label.SetText(A_0.GetInnerText().Trim());
        // Only children whose lower-cased qualified name equals the span key are parsed as spans
        // and added to the label.
        foreach (TreeNode2 child in A_0.GetNavigator())
        {
            if (child.GetQualifiedName() != null && child.GetQualifiedName().ToLower() == StringTable.GetString2(-231280726))
            {
                LabelShape2 span = this.ParseTextSpan(child, A_1);
                label.GetChildren().Add(span);
            }
        }
        string fontFamily = this.GetAttribute(A_0, StringTable.GetString2(-231471238));
        if (!string.IsNullOrEmpty(fontFamily))
        {
            label.Style().FontFamily(fontFamily);
        }
        string fontSize = this.GetAttribute(A_0, StringTable.GetString2(-231471254));
        if (!string.IsNullOrEmpty(fontSize))
        {
            label.Style().FontSize(StyleParser.ParseLength(fontSize));
        }
        string kind = this.GetAttribute(A_0, StringTable.GetString2(-231280875));
        if (!string.IsNullOrEmpty(kind))
        {
            label.Style().FontKind(StyleParser.ParseStyleKind(kind));
        }
        // Weight assigns FontStyle outright, and style then ORs into it. Reversing these two steps
        // would let the weight overwrite the style flags.
        string fontWeight = this.GetAttribute(A_0, StringTable.GetString2(-231469163));
        if (!string.IsNullOrEmpty(fontWeight))
        {
            label.Style().FontStyle(StyleParser.ParseFontWeight(fontWeight));
        }
        string fontStyle = this.GetAttribute(A_0, StringTable.GetString2(-231468808));
        if (!string.IsNullOrEmpty(fontStyle))
        {
            label.Style().FontStyle(label.Style().FontStyle() | StyleParser.ParseFontStyle(fontStyle));
        }
        // A label left at (0,0) takes its first span's position if that position is non-zero. For
        // example, a text at (0,0) whose first span sits at (10,20) ends up at (10,20).
        if (label.GetLeft() == 0f && label.GetTop() == 0f && label.GetChildren().Count > 0)
        {
            LabelShape2 first = label.GetChildren()[0];
            if (first.Left() != 0f || first.Top() != 0f)
            {
                label.SetLeft(first.Left());
                label.SetTop(first.Top());
            }
        }
        return label;
    }

    /// <summary>
    /// Same attribute handling as ParseText, but there is no font-kind attribute and no nested
    /// children.
    /// </summary>
    private LabelShape2 ParseTextSpan(TreeNode2 A_0, IDrawingStyle A_1)
    {
        LabelShape2 span = new LabelShape2();
        span.Style(new ShapeStyle());
        this.ApplyCommonAttributes(A_0, span);
        span.Left(StyleParser.ParseLength(this.GetAttribute(A_0, StringTable.GetString2(-231430647))));
        span.Top(StyleParser.ParseLength(this.GetAttribute(A_0, StringTable.GetString2(-231430655))));
        span.Text(A_0.GetInnerText().Trim());
        string fontFamily = this.GetAttribute(A_0, StringTable.GetString2(-231471238));
        if (!string.IsNullOrEmpty(fontFamily))
        {
            span.Style().FontFamily(fontFamily);
        }
        string fontSize = this.GetAttribute(A_0, StringTable.GetString2(-231471254));
        if (!string.IsNullOrEmpty(fontSize))
        {
            span.Style().FontSize(StyleParser.ParseLength(fontSize));
        }
        string fontWeight = this.GetAttribute(A_0, StringTable.GetString2(-231469163));
        if (!string.IsNullOrEmpty(fontWeight))
        {
            span.Style().FontStyle(StyleParser.ParseFontWeight(fontWeight));
        }
        string fontStyle = this.GetAttribute(A_0, StringTable.GetString2(-231468808));
        if (!string.IsNullOrEmpty(fontStyle))
        {
            span.Style().FontStyle(span.Style().FontStyle() | StyleParser.ParseFontStyle(fontStyle));
        }
        return span;
    }

    private ShapeGroup2 ParseGroup(TreeNode2 A_0, IDrawingStyle A_1)
    {
        ShapeGroup2 group = new ShapeGroup2();
        group.Style(new ShapeStyle());
        this.ApplyCommonAttributes(A_0, group);
        // Children are parsed recursively, and the group's own style is passed as the parent-style
        // argument.
        group.Children(this.ParseChildren(A_0, group.Style()));
        return group;
    }
}
