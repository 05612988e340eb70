/*
 * Builds hyperlink image-map data for diagram pages as node trees, and writes HTML text for a
 * diagram through a UTF-8 StreamWriter. The static side assembles ContainerNode trees:
 * CreatePackage lays out a fixed element skeleton and, when the page has shapes, hands each
 * top-level shape to WriteShape, which emits one element per hyperlink with its target and area
 * coordinates. WriteShape resets the static coordinate fields and calls visit, which fills them
 * with a rectangle and, for text shapes, also stores per-line rectangles on the shape itself. The
 * instance side writes fixed table strings, encoded page names and the diagram version to Output,
 * which the constructor opens.
 */
using System;
using Aspose.Diagram;
using Aspose.Diagram.Saving;
using System.Drawing;
using System.Text;
using System.IO;
using System.Globalization;

internal sealed class HtmlWriter
{
    /// <summary>
    /// Target of every instance write method; opened by the constructor and closed by CloseWriter.
    /// </summary>
    internal StreamWriter Output;

    /// <summary>
    /// Diagram whose pages and Version supply the instance output.
    /// </summary>
    private Diagram doc;

    internal HtmlWriter(Stream os, Diagram doc)
    {
        this.doc = doc;
        // The caller's stream is wrapped here and is closed along with Output in CloseWriter.
        Output = createDocStreamWriter(os, doc);
    }

    /// <summary>
    /// Working rectangle shared by visit and WriteShape: the left and top edges go here and the
    /// right and bottom edges go in width and height. WriteShape zeroes them before each hyperlink.
    /// Being static, they are shared by every caller.
    /// </summary>
    private static double coordX = 0;
    private static double coordY = 0;
    private static double width = 0;
    private static double height = 0;
    /// <summary>
    /// Set once visit steps from a child to its parent, so the top-level branch adds the parent's
    /// offset instead of computing a fresh rectangle.
    /// </summary>
    private static Boolean isShape = false;
    private static RectangleF bound = new RectangleF();

    /// <summary>
    /// create a node "Mapping" with text node inside it
    /// </summary>
    public static ContainerNode CreatePackage(string name, Aspose.Diagram.Page page, bool isPageMapping, int dpi)
    {
        // Result: a root element with file and group sections, plus a second mapping section
        // holding hyperlink elements when the page has shapes.
        ContainerNode doc = new ContainerNode();

        // Every element in these trees comes from textElement and every attribute from
        // attributeElement.
        TreeNode2 mapping = textElement(doc, null, StringTable.GetString2(-231430876));
        TreeNode2 file = textElement(doc, mapping, StringTable.GetString2(-231472197));
        TreeNode2 filename = textElement(doc, file, StringTable.GetString2(-231439739));
        filename.SetText(name);

        TreeNode2 shape = textElement(doc, file, StringTable.GetString2(-231472394));
        attributeElement(doc, shape, StringTable.GetString2(-231289713), StringTable.GetString2(-231443045));
        attributeElement(doc, shape, StringTable.GetString2(-231469508), StringTable.GetString2(-231289704));

        TreeNode2 group = textElement(doc, mapping, StringTable.GetString2(-231431537));
        attributeElement(doc, group, StringTable.GetString2(-231419561), StringTable.GetString2(-231289985));
        TreeNode2 shape1 = textElement(doc, group, StringTable.GetString2(-231472535));
        attributeElement(doc, shape1, StringTable.GetString2(-231419561), StringTable.GetString2(-231290033));
        attributeElement(doc, shape1, StringTable.GetString2(-231469134), name);
        attributeElement(doc, shape1, StringTable.GetString2(-231290028), string.Empty);

        // The extra attribute is added only for a positive dpi other than 96: dpi 0, a negative
        // dpi or 96 skip it, and 120 adds it.
        if (dpi != 96 && dpi > 0)
        {
            attributeElement(doc, shape1, StringTable.GetString2(-231430618), StringTable.GetString2(-231290066));
        }

        // A null page, or one without shapes, yields only the skeleton. Otherwise WriteShapes
        // appends hyperlink areas under mapping2, passing isPageMapping on as visit's isChild
        // flag.
        if (page != null && page.HasShapes())
        {
            attributeElement(doc, shape1, StringTable.GetString2(-231290056), StringTable.GetString2(-231290099));
            TreeNode2 mapping2 = textElement(doc, mapping, StringTable.GetString2(-231290088));
            attributeElement(doc, mapping2, StringTable.GetString2(-231423706), StringTable.GetString2(-231290094));
            WriteShapes(doc, mapping2, page, isPageMapping);
        }

        return doc;
    }

    /// <summary>
    /// calculate the area of a shape
    /// </summary>
    private static void visit(Shape shape, Aspose.Diagram.Page page, bool isChild)
    {

        // Three cases: a child climbs to its parent summing offsets, a child with isChild set gets
        // a rectangle relative to its parent, and a top-level shape gets page coordinates with y
        // flipped against the page height.
        if (shape.ParentShape != null)
        {
            if (!isChild)
            {
                // Adds this shape's lower-left corner (pin minus half size) to the running
                // offsets, then recurses to the parent with the same flag, so offsets sum along
                // the parent chain.
                coordX += shape.XForm.PinX.Value - shape.XForm.Width.Value / 2;
                coordY += shape.XForm.PinY.Value - shape.XForm.Height.Value / 2;
                width += coordX + shape.XForm.Width.Value;
                height += coordY + shape.XForm.Height.Value;
                isShape = true;
                // delegate to parent
                visit(shape.ParentShape, page, isChild);
            }
            else
            {
                // Overwrites rather than adds: the rectangle is measured inside the parent, with y
                // flipped against the parent's height and both edges clamped at zero. Example:
                // PinX 2, Width 1, PinY 1, Height 1 and parent height 5 give left 1.5, top 3.5,
                // right 2.5 and bottom 4.5.
                coordX = shape.XForm.PinX.Value - shape.XForm.Width.Value / 2;
                coordX = coordX > 0d ? coordX : 0;
                coordY = shape.ParentShape.XForm.Height.Value - shape.XForm.Height.Value / 2 - shape.XForm.PinY.Value;
                coordY = coordY > 0d ? coordY : 0;
                width = coordX + shape.XForm.Width.Value;
                height = coordY + shape.XForm.Height.Value;
            }

        }
        else
        {
            // isShape is false when the top-level shape was passed in directly rather than reached
            // from a child.
            if (!isShape)
            {
                if (shape.Text != null && shape.HasText() && shape.Text.Value.Count > 0)
                {
                    ShapeView shapeView = new ShapeView(shape, shape.Page, false);
                    TransformMatrix transform = shapeView.GetLocalTransform();
                    // Returns with all coordinates still zero when the view has no text.
                    if (shapeView.GetText() == null)
                        return;
                    // Renders the text at 96 DPI so its line boxes can be measured.
                    TextShapeRenderer textRenderer = new TextShapeRenderer(shapeView, 96f, 1d, null, null);
                    textRenderer.BuildDrawing(shapeView.GetText());
                    // One slot per text line plus a final slot for the whole text block. Unfilled
                    // slots keep zero width, and WriteShape skips them.
                    shape.SetCharRecLocations(new System.Drawing.RectangleF[textRenderer.runBuilder.GetLines().Count + 1]);

                    // Per-line rectangles are filled only for quick style variation 3, or for an
                    // explicit text pin Y at or below zero. Otherwise only the last slot is set.
                    if (shape.GetShapeFill() != null && shape.GetShapeFill().QuickStyleVariation.Value == 3
                        || (!shape.TextXForm.TxtLocPinY.IsDefault && shape.TextXForm.TxtLocPinY.Value <= 0) )
                    {
                        for (int i = 0; i < textRenderer.runBuilder.GetLines().Count; i++)
                        {
                            TextShape textLine = textRenderer.runBuilder.GetLines()[i];
                            System.Drawing.RectangleF charRecLocation = textLine.GetBounds();
                            System.Drawing.PointF point = charRecLocation.Location;
                            // Line bounds are multiplied by 72 before the text and shape
                            // transforms are applied, and divided by 72 afterwards.
                            System.Drawing.RectangleF rectangle = new System.Drawing.RectangleF(
                                point.X * 72,
                                charRecLocation.Location.Y * 72,
                                charRecLocation.Width * 72,
                                charRecLocation.Height * 72);
                            System.Drawing.RectangleF f2 = textLine.GetDocument().TransformRectangle(rectangle);
                            System.Drawing.RectangleF f3 = transform.TransformRectangle(f2);

                            coordX = f3.Left / 72;
                            // y is flipped against the page height, so the bottom edge gives the
                            // top coordinate. Example: page height 11 and a bottom of 720 give 11
                            // - 10 = 1.
                            coordY = page.PageSheet.PageProps.PageHeight.Value - f3.Bottom / 72;
                            width = f3.Right / 72;
                            height = page.PageSheet.PageProps.PageHeight.Value - f3.Top / 72;
                            System.Drawing.RectangleF rectangleF = new System.Drawing.RectangleF(
                               (float)coordX,
                               (float)coordY,
                               (float)(width - coordX),
                               (float)(height - coordY));

                            // Writes through a ref into the shape's own array, so the stored slot
                            // itself changes.
                            ref RectangleF record = ref shape.GetCharRecLocations()[i];
                            record = rectangleF;
                        }
                    }
                    // The full text rectangle gets the same conversion and goes in the last slot,
                    // whose index equals the line count.
                    System.Drawing.RectangleF rec = shape.GetCharRecFullLocation();
                    coordX = rec.Left/72 ;
                    coordY = page.PageSheet.PageProps.PageHeight.Value - rec.Bottom / 72;
                    width = rec.Right / 72;
                    height = page.PageSheet.PageProps.PageHeight.Value - rec.Top / 72;
                    ref RectangleF record1 = ref shape.GetCharRecLocations()[textRenderer.runBuilder.GetLines().Count];
                    record1 = new System.Drawing.RectangleF(
                               (float)coordX,
                               (float)coordY,
                               (float)(width - coordX),
                               (float)(height - coordY));

                    // Applies only to shapes with neither a line pattern nor a fill pattern. If
                    // the text overlaps another shape's text rectangle and the last line slot has
                    // a width, the whole-block slot is cleared, so only the line areas are
                    // emitted.
                    if (shapeView.GetLineStyle().GetLinePattern() == 0 && shapeView.GetFillStyle().GetFillPattern() == 0)
                    {
                        foreach (Shape childShape in shape.Page.Shapes)
                        {
                            if (shape.GetCharRecFullLocation().IntersectsWith(childShape.GetCharRecFullLocation()) && childShape.ID != shape.ID)
                            {
                                if (shape.GetCharRecLocations().Length > 1 && shape.GetCharRecLocations()[shape.GetCharRecLocations().Length - 2].Width != 0 )
                                {
                                    shape.GetCharRecLocations()[shape.GetCharRecLocations().Length - 1] = new System.Drawing.RectangleF();
                                }
                            }
                        }
                    }
                }
                else
                {
                    // Shape without text: the top-left corner plus right and bottom edges in page
                    // coordinates. After WriteShape's reset, PinX 2, Width 2, PinY 9 and Height 2
                    // on an 11-high page give left 1, top 1, right 3 and bottom 3.
                    coordX += (shape.XForm.PinX.Value - shape.XForm.Width.Value / 2);
                    coordY += (page.PageSheet.PageProps.PageHeight.Value - shape.XForm.PinY.Value - shape.XForm.Height.Value / 2);
                    width += coordX + shape.XForm.Width.Value;
                    height += coordY + shape.XForm.Height.Value;
                    return;
                }
            }
            else
            { 
                // Reached through the parent chain: adds the top-level parent's left edge and
                // flipped pin Y to the offsets already summed from the child.
                coordX += (shape.XForm.PinX.Value - shape.XForm.Width.Value / 2);
                coordY += (page.PageSheet.PageProps.PageHeight.Value - shape.XForm.PinY.Value);
                width += (shape.XForm.PinX.Value - shape.XForm.Width.Value / 2);
                height += (page.PageSheet.PageProps.PageHeight.Value - shape.XForm.PinY.Value);
            }
        }

    }

    /// <summary>
    /// Converts through UnitConverter2 at the screen DPI and formats with the invariant culture, so
    /// the text does not depend on the current culture.
    /// </summary>
    private static string toPixel(double value)
    {
        return UnitConverter2.PointsRoundTripAtDpi(value, ImageFormatDetector.GetScreenDpi()).ToString(CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// visit hyperlink
    /// </summary>
    public static void WriteShape(ContainerNode doc, TreeNode2 mappingNode, Page page, Shape shape, Boolean mouseOver)
    {

        // A shape with hyperlinks emits one element per hyperlink and its children are not
        // visited. Only a shape without hyperlinks recurses into its children.
        if(shape.Hyperlinks != null && shape.Hyperlinks.Count > 0)
        {
         
            foreach (Hyperlink hyperlink in shape.Hyperlinks)
            {
                TreeNode2 anchor = textElement(doc, mappingNode, StringTable.GetString2(-231289860));

                string href = hyperlink.Address.Value;
                // Extra info, when present, is appended to the address after a fixed separator.
                if (hyperlink.ExtraInfo.Value != null && hyperlink.ExtraInfo.Value.Length > 0)
                {
                    href = hyperlink.Address.Value + StringTable.GetString2(-231469282) + hyperlink.ExtraInfo.Value;
                }

                // These attributes get href as built so far. The sub-address branch below can
                // replace href, and only the later attribute sees that change.
                attributeElement(doc, anchor, StringTable.GetString2(-231289865), href);
                attributeElement(doc, anchor, StringTable.GetString2(-231289911), href);
                attributeElement(doc, anchor, StringTable.GetString2(-231465157), hyperlink.Description.Value);
                // An empty address with a sub-address is a link inside the document: the
                // sub-address names a page and, after a separator, a shape.
                if (href.Length == 0 && hyperlink.SubAddress.Value != null) 
                {
                    string subAddress = hyperlink.SubAddress.Value.Replace(StringTable.GetString2(-231467864), StringTable.GetString2(-231421870));
                    string shapeId  = string.Empty;

                    // Splits at the first separator match: the part before it is the page name,
                    // and the text from one character after the match is the shape id.
                    int index = subAddress.IndexOf(StringTable.GetString2(-231419428));
                    if (index != -1)
                    {
                        shapeId = subAddress.Substring(index + 1);
                        subAddress = subAddress.Substring(0, index);
                    }

                    if(page.GetDocument() != null)
                    {
                        // If the page is not found, or the page has no document, href stays empty.
                        Page target = page.GetDocument().Pages.GetPage(subAddress);
                        if(target != null)
                        {
                            Shape child = target.Shapes.GetShape(shapeId);
                            // href becomes a reference built from the target page's array index.
                            href = string.Concat(StringTable.GetString2(-231289895), target.GetArrayIndex(), StringTable.GetString2(-231454506));
                            attributeElement(doc, anchor, StringTable.GetString2(-231430575), StringTable.GetString2(-231289940));
                        }
                    }
                } 
                else if (hyperlink.NewWindow.Value == Aspose.Diagram.BOOL.True) 
                {
                    // An external link that asks for a new window gets its own target value; other
                    // links get the value in the else branch.
                    attributeElement(doc, anchor, StringTable.GetString2(-231430575), StringTable.GetString2(-231459170));
                }
                else 
                {
                    attributeElement(doc, anchor, StringTable.GetString2(-231430575), StringTable.GetString2(-231289923));
                }
                // Written after the branches, so it carries the rewritten href for in-document
                // links.
                attributeElement(doc, anchor, StringTable.GetString2(-231289936), href);

                string left = string.Empty;
                string top = string.Empty;
                string right = string.Empty;
                string bottom = string.Empty;
                // Resets the shared static rectangle so values from a previous shape or hyperlink
                // do not carry into this one.
                coordX = 0;
                coordY = 0;
                width = 0;
                height = 0;
                isShape = false;
                // Any non-negative width or height passes this test, so the master-shape branch
                // runs only when both are negative and HasBounds is false.
                if (shape.XForm.Width.Value >= 0 || shape.XForm.Height.Value >= 0 || shape.HasBounds())
                {
                    // mouseOver becomes visit's isChild, which selects parent-relative coordinates
                    // for child shapes.
                    visit(shape, page, mouseOver);
                    left = toPixel(coordX);
                    top = toPixel(coordY);
                    right = toPixel(width);
                    bottom = toPixel(height);
                }
                else if (shape.MasterShape != null)
                {
                    // The fallback sizes the area from the master's width and height around this
                    // shape's pin. If the master's sizes are also negative, the four values stay
                    // empty.
                    if (shape.MasterShape.XForm.Width.Value >= 0 || shape.MasterShape.XForm.Height.Value >= 0)
                    {
                        left = toPixel(shape.XForm.PinX.Value - shape.MasterShape.XForm.Width.Value / 2);
                        top = toPixel(page.PageSheet.PageProps.PageHeight.Value - shape.XForm.PinY.Value - shape.MasterShape.XForm.Height.Value / 2);
                        right = toPixel(shape.XForm.PinX.Value + shape.MasterShape.XForm.Width.Value / 2);
                        bottom = toPixel(page.PageSheet.PageProps.PageHeight.Value - shape.XForm.PinY.Value + shape.MasterShape.XForm.Height.Value / 2);
                    }
                }

                string coords = string.Concat(left, StringTable.GetString2(-231421945),
                    top, StringTable.GetString2(-231421945),
                    right, StringTable.GetString2(-231421945),
                    bottom);
                // Once visit has stored per-line rectangles on the shape, they replace the
                // four-value rectangle with a polygon listing.
                if(shape.GetCharRecLocations() != null)
                {
                    coords = string.Empty;
                    // Each rectangle with a width adds eight values for the corners left-bottom,
                    // right-bottom, right-top and left-top, each followed by the separator, so the
                    // result ends with one. Two slots where one has zero width give eight values.
                    foreach (System.Drawing.RectangleF location in shape.GetCharRecLocations())
                    {
                        if (location.Width != 0)
                        {
                            coords = coords
                                    + toPixel(location.Left) + StringTable.GetString2(-231421945)
                                    + toPixel(location.Bottom) + StringTable.GetString2(-231421945)
                                    + toPixel(location.Right) + StringTable.GetString2(-231421945)
                                    + toPixel(location.Bottom) + StringTable.GetString2(-231421945)
                                    + toPixel(location.Right) + StringTable.GetString2(-231421945)
                                    + toPixel(location.Top) + StringTable.GetString2(-231421945)
                                    + toPixel(location.Left) + StringTable.GetString2(-231421945)
                                    + toPixel(location.Top) + StringTable.GetString2(-231421945);
                        }
                    }
                    // The shape-kind attribute differs between the polygon form and the rectangle
                    // form.
                    attributeElement(doc, anchor, StringTable.GetString2(-231428200), StringTable.GetString2(-231289973));
                }
                else
                {
                    attributeElement(doc, anchor, StringTable.GetString2(-231428200), StringTable.GetString2(-231460116));
                    
                }
                attributeElement(doc, anchor, StringTable.GetString2(-231289959), coords);
            }

        } else if (shape.Shapes != null) {
            foreach (Shape child in shape.Shapes)
            {
                // Recurses with the same page and flag, so nested hyperlinks land under the same
                // mapping node.
                WriteShape(doc, mappingNode, page, child, mouseOver);
            }
        }

    }

    /// <summary>
    /// visit shape for page mapping
    /// </summary>
    public static void WriteShapes(ContainerNode doc, TreeNode2 parent, Page page, bool isPageMapping) 
    {
        // Only the page's own shape collection is walked here; nested shapes are reached through
        // WriteShape's recursion.
        foreach (Shape shape in page.Shapes)
        {
            WriteShape(doc, parent, page, shape, isPageMapping);
        }
    }

    /// <summary>
    /// create a hyperlink element
    /// </summary>
    /// <param name="fileName"></param>
    /// <param name="pathNames"></param>
    /// <param name="sep"></param>
    public static ContainerNode CreateItemsPackage(string fileName, string[] pathNames, string[] sep)
    {
        // Same file skeleton as CreatePackage, plus a zoom element with fixed text, a link element
        // holding the file name, and a list with one item per path name.
        ContainerNode doc = new ContainerNode();

        TreeNode2 mapping = textElement(doc, null, StringTable.GetString2(-231430876));
        TreeNode2 file = textElement(doc, mapping, StringTable.GetString2(-231472197));
        TreeNode2 filename = textElement(doc, file, StringTable.GetString2(-231439739));
        filename.SetText(fileName);

        TreeNode2 shape = textElement(doc, file, StringTable.GetString2(-231472394));
        attributeElement(doc, shape, StringTable.GetString2(-231289713), StringTable.GetString2(-231443045));
        attributeElement(doc, shape, StringTable.GetString2(-231469508), StringTable.GetString2(-231289704));

        TreeNode2 zoom = textElement(doc, file, StringTable.GetString2(-231430618));
        attributeElement(doc, zoom, StringTable.GetString2(-231458647), StringTable.GetString2(-231458628));
        zoom.SetText(StringTable.GetString2(-231290258));

        TreeNode2 link = textElement(doc, mapping, StringTable.GetString2(-231472161));
        link.SetText(fileName);
        attributeElement(doc, link, StringTable.GetString2(-231471647), StringTable.GetString2(-231290294));

        TreeNode2 linklist = textElement(doc, mapping, StringTable.GetString2(-231473064));
        // Items follow pathNames order. A non-empty sep is indexed in step with pathNames, so it
        // must be at least as long; an empty sep leaves the items without text.
        for (int i = 0; i < pathNames.Length; i++)
        {
            TreeNode2 li = textElement(doc, linklist, StringTable.GetString2(-231472581));
            TreeNode2 li_link = textElement(doc, li, StringTable.GetString2(-231471656));
            attributeElement(doc, li_link, StringTable.GetString2(-231424251), pathNames[i]);
            attributeElement(doc, li_link, StringTable.GetString2(-231430575), StringTable.GetString2(-231289940));

            if (sep.Length > 0)
            {
                li_link.SetText(sep[i]);
            }
        }

        return doc;
    }

    /// <summary>
    /// create a map for hyperlinks dialog
    /// </summary>
    /// <returns></returns>
    public static ContainerNode CreateHtmlPackage(string fileName, string pathName, string mainPage, 
        int left, int top, HTMLSaveOptions options, string[] pathNames, string[] sep)
    {
        // Layout constants for the zoom text: it carries left + dWidth + margin, top + margin,
        // dWidth, and top + margin again. For left 10 and top 20 these are 310, 70, 250 and 70.
        int margin = 50;
        int dWidth = 250;

        ContainerNode doc = new ContainerNode();

        TreeNode2 mapping = textElement(doc, null, StringTable.GetString2(-231430876));
        TreeNode2 file = textElement(doc, mapping, StringTable.GetString2(-231472197));
        TreeNode2 filename = textElement(doc, file, StringTable.GetString2(-231439739));
        filename.SetText(fileName);

        TreeNode2 shape = textElement(doc, file, StringTable.GetString2(-231472394));
        attributeElement(doc, shape, StringTable.GetString2(-231289713), StringTable.GetString2(-231443045));
        attributeElement(doc, shape, StringTable.GetString2(-231469508), StringTable.GetString2(-231289704));

        TreeNode2 zoom = textElement(doc, file, StringTable.GetString2(-231430618));
        attributeElement(doc, zoom, StringTable.GetString2(-231458647), StringTable.GetString2(-231458628));

        string leftPart = string.Concat(new string[]{StringTable.GetString2(-231290279), (left + dWidth + margin).ToString(),
            StringTable.GetString2(-231290310), (top + margin).ToString(), StringTable.GetString2(-231290364)});
        string middlePart = StringTable.GetString2(-231290337);
        string widthPart = StringTable.GetString2(-231290123) + dWidth.ToString() + StringTable.GetString2(-231290364);
        string topPart = StringTable.GetString2(-231290154) + (top + margin).ToString() + StringTable.GetString2(-231290364);
        zoom.SetText(string.Concat(new string[]{leftPart, middlePart, widthPart, topPart, StringTable.GetString2(-231290225)}));

        TreeNode2 links = textElement(doc, mapping, StringTable.GetString2(-231471341));

        TreeNode2 center = textElement(doc, links, StringTable.GetString2(-231429005));
        attributeElement(doc, center, StringTable.GetString2(-231419561), StringTable.GetString2(-231290513));
        attributeElement(doc, center, StringTable.GetString2(-231419561), StringTable.GetString2(-231290513));
        attributeElement(doc, center, StringTable.GetString2(-231471647), StringTable.GetString2(-231290500));

        // The toolbar entry built from pathName is added only when options.SaveToolBar is set; the
        // navigation entry for mainPage is always added after it.
        TreeNode2 imp = textElement(doc, center, StringTable.GetString2(-231469585));
        if(options.SaveToolBar)
        {
            TreeNode2 divider = textElement(doc, imp, StringTable.GetString2(-231468213));
            attributeElement(doc, divider, StringTable.GetString2(-231471647), StringTable.GetString2(-231290546));
            TreeNode2 key = textElement(doc, divider, StringTable.GetString2(-231472236));
            attributeElement(doc, key, StringTable.GetString2(-231469134), pathName);
            attributeElement(doc, key, StringTable.GetString2(-231423706), StringTable.GetString2(-231290539));
            attributeElement(doc, key, StringTable.GetString2(-231419561), StringTable.GetString2(-231290539));
            attributeElement(doc, key, StringTable.GetString2(-231471647), StringTable.GetString2(-231290586));
            key.SetText(string.Empty);
        }
        //nav
        TreeNode2 nav = textElement(doc, imp, StringTable.GetString2(-231468213));
        TreeNode2 key1 = textElement(doc, nav, StringTable.GetString2(-231472236));
        attributeElement(doc, key1, StringTable.GetString2(-231469134), mainPage);
        attributeElement(doc, key1, StringTable.GetString2(-231423706), StringTable.GetString2(-231289940));
        attributeElement(doc, key1, StringTable.GetString2(-231419561), StringTable.GetString2(-231289940));
        attributeElement(doc, key1, StringTable.GetString2(-231471647), StringTable.GetString2(-231290586));
        key1.SetText(string.Empty);

        // Built like the list in CreateItemsPackage, with the same length rule for sep.
        TreeNode2 list = textElement(doc, mapping, StringTable.GetString2(-231473064));
        for (int i = 0; i < pathNames.Length; i++)
        {
            TreeNode2 li = textElement(doc, list, StringTable.GetString2(-231472581));
            TreeNode2 li_link = textElement(doc, li, StringTable.GetString2(-231471656));
            attributeElement(doc, li_link, StringTable.GetString2(-231424251), pathNames[i]);
            attributeElement(doc, li_link, StringTable.GetString2(-231430575), StringTable.GetString2(-231289940));
            if(sep.Length > 0)
            {
                li_link.SetText(sep[i]);
            }
        }

        return doc;

    }

    /// <summary>
    /// save 
    /// </summary>
    /// <param name="stream"></param>
    public static void WriteHeaderToStream(Stream stream)
    {
        // The writer is flushed but not disposed, so the caller's stream stays open.
        StreamWriter sw = new StreamWriter(stream);
        WriteText(sw, StringTable.GetString2(-231290576));
        sw.Flush();
    }

    public static void CreateFileWithHeader(string filename)
    {
        // File.Create creates or truncates the file, and the handle is closed before the header is
        // appended.
        using (FileStream fs = File.Create(filename))
        {
            ProcessingGuard.ReportStreamSize(fs);
        }
        // Same header text that WriteHeaderToStream writes.
        AppendTextToFile(filename, StringTable.GetString2(-231290576));   
    }

    public static void AppendTextToFile(string fileName, string text)
    {
        StreamWriter sw = new System.IO.StreamWriter(fileName, true);

        // The finally block disposes the writer, which flushes and closes the file even if Write
        // throws.
        try
        {
            sw.Write(text);
        }
        finally
        {
            sw.Dispose();
        }
    }

    public static void WriteStreamText(Stream stream, String text)
    {
        StreamWriter sw = new StreamWriter(stream);
        sw.Write(text);
        // Setting AutoFlush to true after the write flushes the buffered text. The writer is not
        // disposed, so the stream stays open.
        sw.AutoFlush = true;
    }

    public static void WriteText(StreamWriter sw, String text)
    {
        // Writes without flushing; the caller flushes sw.
        sw.Write(text);
    }

    /// <summary>
    /// create an element and append it to the parent, or to the document when there is no parent
    /// </summary>
    /// <param name="doc"></param>
    /// <param name="parent"></param>
    /// <param name="tagName"></param>
    /// <returns></returns>
    private static TreeNode2 textElement(ContainerNode doc, TreeNode2 parent, string tagName)
    {
        TreeNode2 node = doc.CreateChild(XmlNodeType.Element, tagName, string.Empty);
        // A null parent appends the node to the document itself, making it a top-level node.
        if (parent == null)
        {
            doc.AppendChild(node);
        }
        else
        {
            parent.AppendChild(node);
        }
        return node;
    }

    private static void attributeElement(ContainerNode doc, TreeNode2 node, string name, string value)
    {

        // The document creates the attribute node, which gets its value and is then attached to
        // the node's child collection by name.
        PropertyNode attribute = doc.CreateCharacter(name);
        attribute.TextValue = value;
        attribute.nameIsDefault = false; 

        node.GetChildCollection().SetNamedItem(attribute);
    }

    internal void WriteRaw(string s)
    {
        // Writes the text as given, without the prefix that WriteLine adds.
        Output.Write(s);
    }
    internal void WriteNamedElement(string name)
    {
        // The table string st ends the third line, and name is written raw right after it.
        string st = StringTable.GetString2(-231459615);
        WriteLine(StringTable.GetString2(-231290594));
        WriteLine(StringTable.GetString2(-231290377));
        WriteLine(StringTable.GetString2(-231290427) + st);
        WriteRaw(name);
        WriteRaw(StringTable.GetString2(-231430752));
        WriteLine(StringTable.GetString2(-231290410));
    }
    private void addPageCell(int i)
    {
        // Writes one cell per page. The index i goes into the markup, and the page name is
        // HTML-encoded so characters such as < and & appear as entities.
        Page page = doc.Pages[i];
        WriteRaw(StringTable.GetString2(-231290459));
        WriteRaw(StringTable.GetString2(-231290470));
        WriteRaw(string.Concat(StringTable.GetString2(-231290759), i, StringTable.GetString2(-231290845)));
        WriteRaw(StringTable.GetString2(-231290826) + System.Net.WebUtility.HtmlEncode(page.Name) + StringTable.GetString2(-231290648));
    }

    internal void WriteDocumentBody()
    {
        WriteLine(StringTable.GetString2(-231290663));
        WriteLine(StringTable.GetString2(-231290723));
        WriteLine(StringTable.GetString2(-231291018));
        // Cells are written in page order from 0 to Count - 1. An empty page collection writes
        // only the surrounding lines.
        for (int i = 0; i < doc.Pages.Count; i++)
        {
            addPageCell(i);
        }
        WriteIndent();
        WriteLine(StringTable.GetString2(-231291062));
        WriteLine(StringTable.GetString2(-231290410));
        WriteLine(StringTable.GetString2(-231291041));
        
    }

    internal void WriteSectionEnd()
    {
        WriteLine(StringTable.GetString2(-231291091));
        WriteLine(StringTable.GetString2(-231290983));
    }

    internal void WriteOptionalBlock(Boolean remoteMode, Boolean flag)
    {
        // remoteMode selects between a four-part block and a single line. flag adds one more
        // string, and the closing string is written in every case.
        if (remoteMode)
        {
            WriteRaw(StringTable.GetString2(-231291386));
            WriteLine(StringTable.GetString2(-231291150));
            WriteLine(StringTable.GetString2(-231291206));
            WriteLine(StringTable.GetString2(-231291551));
        }
        else
        {
            WriteLine(StringTable.GetString2(-231442968));
        }
        if (flag)
        {
            Output.Write(StringTable.GetString2(-231291561));
        }
        Output.Write(StringTable.GetString2(-231431333));
    }

    internal void WriteStartSection()
    {
        WriteLine(StringTable.GetString2(-231471853));
    }

    internal void WriteBreak()
    {
        WriteLine(StringTable.GetString2(-231291609));
    }

    internal void WriteEndLine()
    {
        WriteLine(StringTable.GetString2(-231291596));
    }

    internal void CloseWriter()
    {
        // StreamWriter.Close also closes the stream passed to the constructor.
        Output.Close();
    }

    internal void WriteLine(string tag)
    {
        // Writes the fixed prefix string before the tag, not a terminator after it; WriteIndent
        // writes the prefix alone.
        Output.Write(StringTable.GetString2(-231431227) + tag);
    }
    internal void WriteIndent()
    {
        Output.Write(StringTable.GetString2(-231431227));
    }
    internal void FlushWriter()
    {
        Output.Flush();
    }

    internal void WriteVersionInfo(Boolean flag)
    {
        // The diagram's Version value is inserted between fixed strings on the last line; flag
        // adds one leading line.
        string path = doc.Version;

        if (flag)
        {
            WriteLine(StringTable.GetString2(-231291638));
        }
        WriteLine(StringTable.GetString2(-231291419));
        WriteLine(StringTable.GetString2(-231291479));
        WriteLine(StringTable.GetString2(-231291495) + path + StringTable.GetString2(-231430752));
    }

    private StreamWriter createDocStreamWriter(Stream stream, Diagram doc)
    {
        // Encoding.UTF8 carries a byte order mark, which StreamWriter writes when the stream is at
        // its start.
        return new StreamWriter(stream, Encoding.UTF8);
    }
}
