/*
 * Turns a serialized document tree into a tree of ElementGroup objects plus an overall size. Each
 * public entry point resets spanRatio and parses the text with DocumentParser.evye. It then
 * gathers style text with CollectStyles, pushes attributes down the node tree with
 * ApplyInheritedAttributes and loads style sheets. Finally LayoutChildren walks the tree and hands
 * each drawable node to RenderElement, and from there to handlers, contentBuilder and the geometry
 * helpers. The definitions, templateAttributes and deferredElements tables are filled during the
 * walk and never cleared, so they carry over between calls on one instance. contentBuilder and
 * documentUri are assigned only in RenderDocument, so code paths that use them depend on that
 * entry point having run.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.IO;

using Aspose.Foundation.UriResolver;

internal sealed class DocumentLayoutBuilder
{
    /// <summary>
    /// RenderUse increments this once per drawn definition, and the second branch there stamps its
    /// current value on the node; it is never reset.
    /// </summary>
    private int useCounter;
    private LengthParser lengthParser;
    private GeometryFactory geometryFactory;
    /// <summary>
    /// Filled by ProcessDefinitions and keyed by an attribute value; a later node with the same key
    /// replaces the earlier one. RenderUse reads it.
    /// </summary>
    private Dictionary<string, DocumentNode3> definitions = new Dictionary<string, DocumentNode3>();
    private ElementHandlers handlers;
    private ContentBuilder contentBuilder;
    private TextSink textSink;
    /// <summary>
    /// Set only in RenderDocument. LoadStyleSheets and RenderImage resolve resource locations
    /// against it.
    /// </summary>
    private Uri documentUri;
    /// <summary>
    /// CollectStyles feeds it the style text, and ApplyInheritedAttributes later passes each node's
    /// style attribute through its ccbl.
    /// </summary>
    private TextAccumulator textAccumulator = new TextAccumulator();
    private SizeF defaultSize = SizeF.Empty;
    private Aspose.Foundation.UriResolver.UriResolver uriResolver;
    /// <summary>
    /// Keyed by template id without its first character. The value is the template node's own
    /// attribute map, not a copy, so later edits to that node are seen by every node that copies
    /// from it.
    /// </summary>
    private Dictionary<string, Dictionary<string, string>> templateAttributes = new Dictionary<string, Dictionary<string, string>>();
    /// <summary>
    /// Keyed by label and filled only by BuildDeferredItem, so each label is laid out once per
    /// instance.
    /// </summary>
    private Dictionary<string, DeferredElement> deferredElements = new Dictionary<string, DeferredElement>();

    /// <summary>
    /// lengthParser is created first because geometryFactory and handlers both receive it; handlers
    /// also receives this builder.
    /// </summary>
    public DocumentLayoutBuilder(Aspose.Foundation.UriResolver.UriResolver resolver)
    {
        textSink = new TextSink();
        lengthParser = new LengthParser();
        geometryFactory = new GeometryFactory(lengthParser);
        handlers = new ElementHandlers(this, lengthParser, geometryFactory);
        uriResolver = resolver;
    }

    internal static float BaseLength = 10f;
    /// <summary>
    /// Kept per thread and reset to 1.0 by each entry point, so a ratio from one document does not
    /// carry over. 1.0 means no ratio has been taken yet, which gates the height branch in
    /// ApplyInheritedAttributes.
    /// </summary>
    [ThreadStatic]
    private static double spanRatio = 1.0;
    /// <summary>
    /// Names treated as inherited. Both call sites wrap a name on each side in
    /// StringTable2.ezih(936665246) before testing it against this text with StringMatcher.akgy.
    /// </summary>
    private static string inheritedProperties = StringTable2.ezih(937007365);

    /// <summary>
    /// Depth-first walk that gathers the text of each matching node's children and passes it to
    /// textAccumulator.ccbk.
    /// </summary>
    private void CollectStyles(DocumentNode3 node, bool flag)
    {
        if (node.crad == StringTable2.ezih(936663466))
        {
            var text = new System.Text.StringBuilder();
            foreach (var child in node.craz())
            {
                text.Append(child.crae);
            }

            textAccumulator.ccbk(text.ToString());
        }

        // Unlike LoadStyleSheets, the walk also descends into a matching node, so nodes below it
        // are visited too.
        foreach (var child in node.craz())
        {
            CollectStyles(child, flag);
        }
    }

    /// <summary>
    /// Sends inline style text and linked style sheets to textSink.ctox. A node of either kind ends
    /// the recursion; any other node is searched through its non-null children.
    /// </summary>
    private void LoadStyleSheets(DocumentNode3 node)
    {
        if (node.crad == StringTable2.ezih(936663466))
        {
            var text = new System.Text.StringBuilder();
            foreach (var child in node.craz())
            {
                text.Append(child.crae);
            }

            textSink.ctox(text.ToString());
        }
        else if (node.crad == StringTable2.ezih(936694694))
        {
            // A link is fetched only when all three conditions hold: two attributes with fixed
            // values and a third attribute giving the location, resolved against documentUri.
            if (node.cqzx.ContainsKey(StringTable2.ezih(936663409)) && node.cqzx[StringTable2.ezih(936663409)] == StringTable2.ezih(936663310) && node.cqzx.ContainsKey(StringTable2.ezih(936391647)) && node.cqzx[StringTable2.ezih(936391647)] == StringTable2.ezih(936650464) && node.cqzx.ContainsKey(StringTable2.ezih(936692077)))
            {
                var response = this.uriResolver.GetResource(this.documentUri, node.cqzx[StringTable2.ezih(936692077)], new RequestHeaderCollection());
                // A failed fetch rethrows the resolver's exception. Nothing between here and the
                // entry point catches it, so the whole call fails.
                if (response.Exception != null)
                    throw response.Exception;
                else
                    textSink.ctox(System.Text.Encoding.UTF8.GetString(response.Data));
            }
        }
        else
        {
            foreach (var child in node.craz())
            {
                if (child != null)
                {
                    LoadStyleSheets(child);
                }
            }
        }
    }

    /// <summary>
    /// Rewrites attributes in place before layout: it records and applies templates, rewrites width
    /// and height, merges style declarations and copies inherited names to children. Entry points
    /// call it with a zero size and overwrite false, so the ratio and size rewrites below only fire
    /// when LayoutChildren re-runs it on a cloned reference node with the real parent size and
    /// overwrite true.
    /// </summary>
    private void ApplyInheritedAttributes(DocumentNode3 node, SizeF size, bool overwrite)
    {
        // A node of this tag is not processed itself. Only its children of tag 936651253 are
        // walked, and the method then returns, so other children get nothing from this pass.
        if (node.crad == StringTable2.ezih(936897539))
        {
            foreach (var child in node.craz())
            {
                if (child.crad == StringTable2.ezih(936651253))
                {
                    ApplyInheritedAttributes(child, size, overwrite);
                }
            }

            return;
        }

        // Templates, the width and height rewrites, and the x and y hand-down in
        // PropagateAttribute all test against these tags.
        var templateTags = new List<string>(new string[] {StringTable2.ezih(936650637), StringTable2.ezih(936671919), StringTable2.ezih(936462642)});
        if (node.cqzx.ContainsKey(StringTable2.ezih(936505049)))
        {
            var id = node.cqzx[StringTable2.ezih(936505049)].ToString();
            if (templateTags.Contains(node.crad))
            {
                // Only ids that begin with the prefix are recorded, and they are stored without
                // their first character.
                if (id.StartsWith(StringTable2.ezih(936667692)))
                {
                    templateAttributes[id.Remove(0, 1)] = node.cqzx;
                }
            }
        }

        // A node naming a stored template fills in only the attributes it lacks, so its own values
        // win.
        if (node.cqzx.ContainsKey(StringTable2.ezih(936641215)))
        {
            var templateKey = node.cqzx[StringTable2.ezih(936641215)].ToString();
            if (templateAttributes.ContainsKey(templateKey))
            {
                var attribs = templateAttributes[templateKey];
                foreach (var attrib in attribs)
                {
                    if (!node.cqzx.ContainsKey(attrib.Key))
                    {
                        node.cqzx[attrib.Key] = attrib.Value;
                    }
                }
            }
        }

        // Example: with size.Width 200 and an attribute of "50", spanRatio becomes 4 and the
        // attribute is rewritten to "200". A value such as "50px" fails TryParse and leaves the
        // ratio alone, but is still rewritten. Once inside this branch, the final value is always
        // copied to key 937006936, which PropagateAttribute hands on.
        if (node.cqzx.ContainsKey(StringTable2.ezih(936649812)) && templateTags.Contains(node.crad))
        {
            if (size.Width > 0f)
            {
                if (Int32.TryParse(node.cqzx[StringTable2.ezih(936649812)].ToString(), out int num))
                {
                    spanRatio = size.Width / num;
                }

                node.cqzx[StringTable2.ezih(936649812)] = size.Width.ToString(CultureInfo.InvariantCulture);
            }

            node.cqzx[StringTable2.ezih(937006936)] = node.cqzx[StringTable2.ezih(936649812)].ToString();
        }

        if (node.cqzx.ContainsKey(StringTable2.ezih(936649220)) && templateTags.Contains(node.crad))
        {
            if (size.Height > 0f)
            {
                // The height sets the ratio only when it is still 1.0, so a width ratio takes
                // precedence. A width ratio that happens to equal exactly 1.0 is treated as unset.
                if (spanRatio == 1.0 && Int32.TryParse(node.cqzx[StringTable2.ezih(936649220)].ToString(), out int num))
                {
                    spanRatio = size.Height / num;
                }

                node.cqzx[StringTable2.ezih(936649220)] = size.Height.ToString(CultureInfo.InvariantCulture);
            }

            node.cqzx[StringTable2.ezih(937006951)] = node.cqzx[StringTable2.ezih(936649220)].ToString();
        }

        string name = string.Empty;
        string value = string.Empty;
        // Style text first passes through textAccumulator.ccbl with the node's tag, then is split
        // into declarations and each declaration into parts. Declarations with fewer than two
        // parts are dropped, and only the first two parts are used.
        if (node.cqzx.ContainsKey(StringTable2.ezih(936471256)))
        {
            var style = textAccumulator.ccbl(node.crad, node.cqzx[StringTable2.ezih(936471256)]);
            foreach (string declaration in style.Split(
                new string[] {StringTable2.ezih(936661032)}, StringSplitOptions.RemoveEmptyEntries))
            {
                var parts = declaration.Split(new string[] {StringTable2.ezih(936673026)}, StringSplitOptions.RemoveEmptyEntries);
                if (parts.Length >= 2)
                {
                    name = parts[0].Trim();
                    value = parts[1].Trim();
                    // For this one name, an existing attribute is multiplied by the declared value
                    // instead of replaced: existing 0.5 and declared 0.8 store 0.4. The name now
                    // exists, so the check below treats it as already present.
                    if (name == StringTable2.ezih(936474475))
                    {
                        var existing = String.Empty;
                        if (node.cqzx.TryGetValue(name, out existing))
                        {
                            value = (SvgRenderer.ParseNumber(value) * SvgRenderer.ParseNumber(existing)).ToString(CultureInfo.InvariantCulture);
                            node.cqzx[name] = value;
                        }
                    }

                    // A declaration only adds names the node lacks, so an explicit attribute beats
                    // style. When the name exists and is listed in inheritedProperties, the
                    // declared value is pushed to the children instead.
                    if (!node.cqzx.ContainsKey(name))
                    {
                        node.cqzx.Add(name, value);
                    }
                    else if (StringMatcher.akgy(inheritedProperties, string.Concat(StringTable2.ezih(936665246), name, StringTable2.ezih(936665246)), true))
                    {
                        PropagateAttribute(node, name, value, size, overwrite);
                    }
                }
            }
        }

        // Nodes of this tag that have none of the three keys get a default value for key
        // 936704765.
        if (node.crad == StringTable2.ezih(936693092) && !node.cqzx.ContainsKey(StringTable2.ezih(936641215)) && !node.cqzx.ContainsKey(StringTable2.ezih(936704765)) &&
            !node.cqzx.ContainsKey(StringTable2.ezih(936385803)))
        {
            node.cqzx.Add(StringTable2.ezih(936704765), StringTable2.ezih(936486581));
        }

        // Every attribute named in inheritedProperties, except key 936663466, is copied one level
        // down. The recursion below carries it further, because each child then propagates its own
        // copy.
        foreach (var attribute in node.cqzx)
        {
            name = attribute.Key.ToString();
            value = attribute.Value.ToString();
            if (attribute.Key.ToString() != StringTable2.ezih(936663466) &&
                StringMatcher.akgy(inheritedProperties, string.Concat(StringTable2.ezih(936665246), attribute.Key, StringTable2.ezih(936665246)), true))
            {
                PropagateAttribute(node, name, value, size, overwrite);
            }
        }

        foreach (var child in node.craz())
        {
            ApplyInheritedAttributes(child, size, overwrite);
        }
    }

    /// <summary>
    /// Copies one attribute from node to each direct child. Some names are joined, some are
    /// restricted and one is never copied.
    /// </summary>
    private static void PropagateAttribute(DocumentNode3 node, string name, string value, SizeF size, bool overwrite)
    {
        foreach (var child in node.craz())
        {
            // The parent's value goes in front, joined by a separator: parent "A" and child "B"
            // give "A", separator, "B".
            if (name == StringTable2.ezih(936671989))
            {
                if (child.cqzx.ContainsKey(StringTable2.ezih(936671989)))
                {
                    child.cqzx[name] = value + StringTable2.ezih(936672945) + child.cqzx[StringTable2.ezih(936671989)].ToString();
                }
                else
                {
                    child.cqzx[name] = value;
                }
            }
            else if (name == StringTable2.ezih(936643491) || name == StringTable2.ezih(936643510))
            {
                // The keys RenderImage reads into x and y are handed down only from these four
                // parent tags, and never replace a child's own value.
                if ((node.crad == StringTable2.ezih(936671919) || node.crad == StringTable2.ezih(936650637) || node.crad == StringTable2.ezih(936697442) || node.crad == StringTable2.ezih(936878076)) &&
                    !child.cqzx.ContainsKey(name))
                {
                    child.cqzx.Add(name, value);
                }
            }
            else if (name != StringTable2.ezih(936472735))
            {
                // Key 936472735 is never propagated. Other names fill a gap, or replace the
                // child's value when overwrite is set; Remove before Add keeps Add from throwing
                // on an existing key.
                if (!child.cqzx.ContainsKey(name) || overwrite)
                {
                    if (overwrite && child.cqzx.ContainsKey(name))
                    {
                        child.cqzx.Remove(name);
                    }

                    child.cqzx.Add(name, value);
                }
            }

            // These two keys are written even when overwrite is false, so the latest parent value
            // always reaches the child.
            if (name == StringTable2.ezih(937006936))
            {
                child.cqzx[StringTable2.ezih(937006936)] = value;
            }

            if (name == StringTable2.ezih(937006951))
            {
                child.cqzx[StringTable2.ezih(937006951)] = value;
            }
        }
    }

    /// <summary>
    /// Fills lookup tables from the direct children of node, so later references can find their
    /// targets. Any exception stops registration of the remaining children silently.
    /// </summary>
    private void RegisterDefinitions(DocumentNode3 node)
    {
        string targetId = null;
        try
        {
            foreach (DocumentNode3 item in node.craz())
            {
                // contentBuilder is created only in RenderDocument. While it is null this call
                // throws and the catch below ends the loop.
                if (item.crad == StringTable2.ezih(936661961))
                {
                    contentBuilder.eqgl(item);
                    continue;
                }

                // A node of this tag that carries key 936641215 maps that key in
                // contentBuilder.eqfu() to the id of a child of tag 936514024. The id loses its
                // first character when it starts with the prefix. A key already in the table keeps
                // its first target.
                if (item.cqzx.ContainsKey(StringTable2.ezih(936641215)) && item.crad == StringTable2.ezih(936521321))
                {
                    foreach (DocumentNode3 child in item.craz())
                    {
                        if (child.crad != StringTable2.ezih(936514024) || !child.cqzx.ContainsKey(StringTable2.ezih(936505049)))
                        {
                            continue;
                        }

                        targetId = child.cqzx[StringTable2.ezih(936505049)].ToString();
                        if (targetId.StartsWith(StringTable2.ezih(936667692)))
                        {
                            targetId = targetId.Remove(0, 1);
                        }

                        if (child.cqzx.ContainsKey(StringTable2.ezih(936505049)) && !contentBuilder.eqfu().ContainsKey(item.cqzx[StringTable2.ezih(936641215)].ToString()))
                        {
                            contentBuilder.eqfu().Add(item.cqzx[StringTable2.ezih(936641215)].ToString(), targetId);
                        }
                    }

                    continue;
                }

                // These two tags are treated as containers: they are searched recursively instead
                // of registered.
                if (item.crad == StringTable2.ezih(936671919) || item.crad == StringTable2.ezih(936897539))
                {
                    RegisterDefinitions(item);
                }
                else if (item.cqzx.ContainsKey(StringTable2.ezih(936641215)))
                {
                    string key = item.cqzx[StringTable2.ezih(936641215)].ToString();
                    // Tag 936462204 goes to handlers.exwn() and any other keyed node goes to the
                    // element-by-id table; in both, the first node with a key is kept. A 936462204
                    // node whose key is already in exwn falls through to the id table.
                    if (item.crad == StringTable2.ezih(936462204) && !handlers.exwn().ContainsKey(key))
                    {
                        handlers.exwn().Add(key, item);
                    }
                    else if (!handlers.exwl().GetElementsById().ContainsKey(key))
                    {
                        handlers.exwl().GetElementsById().Add(key, item);
                    }
                }
            }
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// Returns the document size without creating contentBuilder. The root's width and height,
    /// grown by LayoutChildren, are used; a side left at zero falls back to the laid-out bounds.
    /// </summary>
    public SizeF MeasureDocument(string tree)
    {
        spanRatio = 1.0;
        ParsedDocument ast = DocumentParser.evye(tree);
        CollectStyles(ast.giot, false);
        var globalXGroup = new ElementGroup();
        var @default = new SizeF(0f, 0f);
        ApplyInheritedAttributes(ast.giot, @default, false);
        LoadStyleSheets(ast.giot);
        LayoutChildren(ast.giot, globalXGroup, ref @default);
        if (@default.Width.Equals(0f) || @default.Height.Equals(0f))
        {
            // Right and Bottom are used rather than Width and Height, so space before the content
            // counts: bounds starting at x 10 with width 90 give a width of 100.
            var rectangle = new BoundsCalculator().eqib(globalXGroup);
            if (@default.Width.Equals(0f))
            {
                @default.Width = rectangle.Right;
            }

            if (@default.Height.Equals(0f))
            {
                @default.Height = rectangle.Bottom;
            }
        }

        return @default;
    }

    /// <summary>
    /// Lays the document out and fits it to box. Box values are divided by 1000, and the scale is
    /// box size over measured size: box.Width 5000 and a measured width of 250 give 5 / 250 = 0.02.
    /// There is no bounds fallback here, so a measured side of zero makes the float division yield
    /// infinity.
    /// </summary>
    public ElementGroup BuildPlacedDocument(string tree, RectangleF box, float offset)
    {
        spanRatio = 1.0;
        ParsedDocument ast = DocumentParser.evye(tree);
        CollectStyles(ast.giot, false);
        var globalXGroup = new ElementGroup();
        var @default = new SizeF(0f, 0f);
        ApplyInheritedAttributes(ast.giot, @default, false);
        LoadStyleSheets(ast.giot);
        LayoutChildren(ast.giot, globalXGroup, ref @default);
        // A group for which __n3309bfb0f20b9852848f0142 returns null gets a fresh AffineMatrix, so
        // djsw and djsv below have one to act on.
        if (globalXGroup.__n3309bfb0f20b9852848f0142() == null)
        {
            globalXGroup.__nc363e933b88a7a69dd0ba03f(new AffineMatrix());
        }

        globalXGroup.__n3309bfb0f20b9852848f0142().djsw((box.X + offset) / 1000f, box.Y / 1000f);
        globalXGroup.__n3309bfb0f20b9852848f0142().djsv(box.Width / 1000f / @default.Width,
            box.Height / 1000f / @default.Height);
        return globalXGroup;
    }

    /// <summary>
    /// The full pipeline. It records baseUri for resource lookups and creates contentBuilder before
    /// any walk, which the other entry points do not, and it registers definitions before layout.
    /// </summary>
    public ChildItem RenderDocument(string tree, Uri baseUri)
    {
        spanRatio = 1.0;
        documentUri = baseUri;
        contentBuilder = new ContentBuilder(handlers, lengthParser, geometryFactory, this.uriResolver, textSink, baseUri);
        ParsedDocument ast = DocumentParser.evye(tree);
        CollectStyles(ast.giot, false);
        var globalXGroup = new ElementGroup();
        var boxRef = new SizeF(0f, 0f);
        ApplyInheritedAttributes(ast.giot, boxRef, false);
        LoadStyleSheets(ast.giot);
        // Definitions under every top-level child are registered before layout, so a reference can
        // resolve to an element that appears later in the document.
        foreach (var item in ast.giot.craz())
        {
            RegisterDefinitions(item);
        }

        LayoutChildren(ast.giot, globalXGroup, ref boxRef);
        if (boxRef.Width.Equals(0f) || boxRef.Height.Equals(0f))
        {
            var rectangle = new BoundsCalculator().eqib(globalXGroup);
            if (boxRef.Width.Equals(0f))
            {
                boxRef.Width = rectangle.Right;
            }

            if (boxRef.Height.Equals(0f))
            {
                boxRef.Height = rectangle.Bottom;
            }
        }

        // Uses the same zero-side fallback as MeasureDocument. The resulting size goes to the
        // ChildItem, and the group is attached only after it is sure to have a matrix.
        var result = new ChildItem(boxRef.Width, boxRef.Height);
        if (globalXGroup.__n3309bfb0f20b9852848f0142() == null)
        {
            globalXGroup.__nc363e933b88a7a69dd0ba03f(new AffineMatrix());
        }

        result.__n015ae0946d4d309b01699e0f(globalXGroup);
        return result;
    }

    public SizeF GetDefaultSize() => defaultSize;

    /// <summary>
    /// Read only by LayoutChildren, as the fallback for a root-tag node with no positive width or
    /// height. It stays set for later calls, and a zero side falls back to ParsedDocument.giop or
    /// gioo instead.
    /// </summary>
    public void SetDefaultSize(SizeF size)
    {
        defaultSize = size;
    }

    /// <summary>
    /// Recursive layout walk. parent is passed by ref, so sizes set while handling a root-tag node
    /// stay visible to later siblings and to the caller. Any exception ends the walk of this node
    /// silently at the catch below, and output already added to group stays.
    /// </summary>
    private void LayoutChildren(DocumentNode3 node, ElementGroup group, ref SizeF parent)
    {
        try
        {
            // A node with this attribute value is skipped together with its whole subtree.
            if (node.cqzx.ContainsKey(StringTable2.ezih(936649367)) && node.cqzx[StringTable2.ezih(936649367)].ToString() == StringTable2.ezih(936663617))
            {
                return;
            }

            if (node.crad == StringTable2.ezih(936650637))
            {
                var widthFromDefault = false;
                var heightFromDefault = false;
                // The root's width only ever grows parent.Width, so parent.Width ends as the
                // largest value seen.
                if (node.cqzx.ContainsKey(StringTable2.ezih(936649812)))
                {
                    float width = lengthParser.gimi(node.cqzx[StringTable2.ezih(936649812)].ToString(), StringTable2.ezih(936649812), node);
                    if (width > parent.Width)
                    {
                        parent.Width = width;
                    }
                }

                // With no positive width, defaultSize is used when it is set. The side is then
                // marked as coming from it unless the attribute ends with suffix 936667323.
                // Otherwise ParsedDocument.giop applies. Height below follows the same rules with
                // gioo.
                if (parent.Width <= 0)
                {
                    var defaultWidth = defaultSize.Width;
                    if (!defaultWidth.Equals(0f))
                    {
                        if (!node.cqzx.ContainsKey(StringTable2.ezih(936649812)) ||
                            !node.cqzx[StringTable2.ezih(936649812)].ToString().EndsWith(StringTable2.ezih(936667323)))
                        {
                            widthFromDefault = true;
                        }

                        parent.Width = defaultSize.Width;
                    }
                    else
                    {
                        parent.Width = ParsedDocument.giop;
                    }
                }

                if (node.cqzx.ContainsKey(StringTable2.ezih(936649220)) && lengthParser.gimi(node.cqzx[StringTable2.ezih(936649220)].ToString(), StringTable2.ezih(936649220), node) > parent.Height)
                {
                    parent.Height = lengthParser.gimi(node.cqzx[StringTable2.ezih(936649220)].ToString(), StringTable2.ezih(936649220), node);
                }

                if (parent.Height <= 0f)
                {
                    var defaultHeight = defaultSize.Height;
                    if (!defaultHeight.Equals(0f))
                    {
                        if (!node.cqzx.ContainsKey(StringTable2.ezih(936649220)) ||
                            !node.cqzx[StringTable2.ezih(936649220)].ToString().EndsWith(StringTable2.ezih(936667323)))
                        {
                            heightFromDefault = true;
                        }

                        parent.Height = defaultSize.Height;
                    }
                    else
                    {
                        parent.Height = ParsedDocument.gioo;
                    }
                }

                // The four-number attribute is split on two separators; any other count is
                // ignored.
                if (node.cqzx.ContainsKey(StringTable2.ezih(936446350)))
                {
                    string attributeText = StringTable2.ezih(936504818);
                    if (node.cqzx.ContainsKey(StringTable2.ezih(936444517)))
                    {
                        attributeText = node.cqzx[StringTable2.ezih(936444517)];
                    }

                    string[] s = node.cqzx[StringTable2.ezih(936446350)].ToString().Split(new string[] {StringTable2.ezih(936672945), StringTable2.ezih(936665246)}, StringSplitOptions.RemoveEmptyEntries);
                    if (s.Length == 4)
                    {
                        float x1 = lengthParser.gimi(s[0], string.Empty, node);
                        float y1 = lengthParser.gimi(s[1], string.Empty, node);
                        // The values given to gimf and gimh depend on which side came from
                        // defaultSize. With "0 0 100 50": neither side from default gives gimf 100
                        // and gimh 50; only width from default gives 50 and 50; only height, or
                        // both, gives 100 and 100.
                        if (widthFromDefault && !heightFromDefault)
                        {
                            lengthParser.gimf(lengthParser.gimi(s[3], StringTable2.ezih(936446350), node));
                        }
                        else
                        {
                            lengthParser.gimf(lengthParser.gimi(s[2], StringTable2.ezih(936446350), node));
                        }

                        if (heightFromDefault)
                        {
                            lengthParser.gimh(lengthParser.gimi(s[2], StringTable2.ezih(936446350), node));
                        }
                        else
                        {
                            lengthParser.gimh(lengthParser.gimi(s[3], StringTable2.ezih(936446350), node));
                        }

                        // x1 and y1 come from the attribute; the other two entries are whatever
                        // gime and gimg return after the gimf and gimh calls above.
                        float[] value = new float[4]
                        {
                            x1,
                            y1,
                            lengthParser.gime(),
                            lengthParser.gimg(),
                        };
                        // cpno maps the array into the parent size using the key 936444517 text or
                        // a default. The result is appended to the group's matrix, which is
                        // created first if absent.
                        AffineMatrix backgroundRt = geometryFactory.cpno(value, parent.Width, parent.Height, attributeText);
                        if (group.__n3309bfb0f20b9852848f0142() == null)
                            group.__nc363e933b88a7a69dd0ba03f(new AffineMatrix());
                        group.__n3309bfb0f20b9852848f0142().djsx(backgroundRt, MatrixOrder.Append);
                    }
                }

                // craa is filled from this attribute only while it is empty, so the parse runs
                // once per node. A name that appears twice keeps its first value.
                if (node.cqzx.ContainsKey(StringTable2.ezih(936663466)) && node.craa.Count == 0)
                {
                    string str2 = ContentBuilder.eqgj(node.cqzx[StringTable2.ezih(936663466)].ToString(), true);
                    string[] styles = str2.Split(
                        new string[] {StringTable2.ezih(936661032)}, StringSplitOptions.RemoveEmptyEntries);
                    foreach (string text in styles)
                    {
                        string[] array = text.Split(':');
                        if (array.Length >= 2 && !node.craa.ContainsKey(array[0].Trim()))
                        {
                            node.craa.Add(array[0].Trim(), array[1].Trim());
                        }
                    }

                    // Only the gimi calls happen here; their return values are not kept.
                    if (node.craa.ContainsKey(StringTable2.ezih(936649956)) &&
                        node.craa[StringTable2.ezih(936649956)].ToString() == StringTable2.ezih(936663551))
                    {
                        if (node.craa.ContainsKey(StringTable2.ezih(936649239)))
                        {
                            lengthParser.gimi(node.craa[StringTable2.ezih(936649239)].ToString(), StringTable2.ezih(936649239), node);
                        }

                        if (node.craa.ContainsKey(StringTable2.ezih(936664294)))
                        {
                            lengthParser.gimi(node.craa[StringTable2.ezih(936664294)].ToString(), StringTable2.ezih(936664294), node);
                        }
                    }
                }
            }

            bool replaced = false;
            // Count is read on every pass. The reference branch adds the clone to item's own child
            // list, not to node's.
            for (int m = 0; m < node.craz().Count; m++)
            {
                replaced = false;
                var item = node.craz()[m];
                // Skipped here: the node itself, root-tag children unless this node has tag
                // 936696132, nodes of tag 936651253, and nodes whose attribute 936649797 has
                // either of two values.
                if (!ReferenceEquals(item, node) &&
                    (item.crad != StringTable2.ezih(936650637) || node.crad == StringTable2.ezih(936696132)) &&
                    item.crad != StringTable2.ezih(936651253) &&
                    (!item.cqzx.ContainsKey(StringTable2.ezih(936649797)) ||
                     Convert.ToString(item.cqzx[StringTable2.ezih(936649797)]) != StringTable2.ezih(936694592) &&
                     Convert.ToString(item.cqzx[StringTable2.ezih(936649797)]) != StringTable2.ezih(936677407)))
                {
                    // A reference node whose id names a registered element is expanded into a
                    // clone of that element. Replace removes every prefix character from the id,
                    // whereas RegisterDefinitions removes only a leading one.
                    if (item.crad == StringTable2.ezih(936462642) && item.cqzx.ContainsKey(StringTable2.ezih(936505049)) &&
                        handlers.exwl().GetElementsById().ContainsKey(item.cqzx[StringTable2.ezih(936505049)].ToString().Replace(StringTable2.ezih(936667692), string.Empty)))
                    {
                        string referenceId = item.cqzx[StringTable2.ezih(936505049)].ToString().Replace(StringTable2.ezih(936667692), string.Empty);
                        DocumentNode3 source = handlers.exwl().GetElementsById()[referenceId];
                        // The clone goes through crav, and a clone of tag 936378589 gets a default
                        // value for each x or y key it lacks.
                        DocumentNode3 child = (DocumentNode3) source.__n001c53663032c88e4ac617cc();
                        child.crav();
                        if (child.crad == StringTable2.ezih(936378589) && !child.cqzx.ContainsKey(StringTable2.ezih(936643491)))
                        {
                            child.cqzx.Add(StringTable2.ezih(936643491), StringTable2.ezih(936671024));
                        }

                        if (child.crad == StringTable2.ezih(936378589) && !child.cqzx.ContainsKey(StringTable2.ezih(936643510)))
                        {
                            child.cqzx.Add(StringTable2.ezih(936643510), StringTable2.ezih(936671024));
                        }

                        // The clone becomes a child of the reference node. The reference's width
                        // and height are also stored under the two copy keys when those are
                        // absent.
                        item.craz().Add(child);
                        if (item.cqzx.ContainsKey(StringTable2.ezih(936649812)) && !item.cqzx.ContainsKey(StringTable2.ezih(937006936)))
                        {
                            item.cqzx.Add(StringTable2.ezih(937006936), item.cqzx[StringTable2.ezih(936649812)].ToString());
                        }

                        if (item.cqzx.ContainsKey(StringTable2.ezih(936649220)) && !item.cqzx.ContainsKey(StringTable2.ezih(937006951)))
                        {
                            item.cqzx.Add(StringTable2.ezih(937006951), item.cqzx[StringTable2.ezih(936649220)].ToString());
                        }

                        // The reference's x and y are removed from it. If either is nonzero, both
                        // are written as text between two fixed pieces and appended to key
                        // 936671989: x 5 and y 0 give the opening piece, "5", a separator, "0",
                        // then the closing piece.
                        float offsetX = 0f;
                        float offsetY = 0f;
                        if (item.cqzx.ContainsKey(StringTable2.ezih(936643491)))
                        {
                            // float.Parse uses the invariant culture and throws on a non-numeric
                            // value. The outer catch then abandons the rest of this walk.
                            offsetX = float.Parse(item.cqzx[StringTable2.ezih(936643491)].ToString(), CultureInfo.InvariantCulture);
                            item.cqzx.Remove(StringTable2.ezih(936643491));
                        }

                        if (item.cqzx.ContainsKey(StringTable2.ezih(936643510)))
                        {
                            offsetY = float.Parse(item.cqzx[StringTable2.ezih(936643510)].ToString(), CultureInfo.InvariantCulture);
                            item.cqzx.Remove(StringTable2.ezih(936643510));
                        }

                        if (offsetX != 0f || offsetY != 0f)
                        {
                            string offset = StringTable2.ezih(937007319) + offsetX.ToString(CultureInfo.InvariantCulture) + StringTable2.ezih(936672945) +
                                            offsetY.ToString(CultureInfo.InvariantCulture) + StringTable2.ezih(936670932);
                            if (item.cqzx.ContainsKey(StringTable2.ezih(936671989)))
                            {
                                item.cqzx[StringTable2.ezih(936671989)] += offset;
                            }
                            else
                            {
                                item.cqzx.Add(StringTable2.ezih(936671989), offset);
                            }
                        }

                        // The reference's remaining attributes merge into the clone. Keys
                        // 936704765 and 936385803 replace the clone's values, 936671989 is put in
                        // front of the clone's own value, and every other key only fills a gap.
                        foreach (var attribute in item.cqzx)
                        {
                            if (attribute.Key.ToString() != StringTable2.ezih(936643491) &&
                                attribute.Key.ToString() != StringTable2.ezih(936643510))
                            {
                                if (attribute.Key.ToString() == StringTable2.ezih(936704765) && child.cqzx.ContainsKey(attribute.Key.ToString()))
                                {
                                    child.cqzx.Remove(attribute.Key.ToString());
                                }

                                if (attribute.Key.ToString() == StringTable2.ezih(936671989) &&
                                    child.cqzx.ContainsKey(attribute.Key.ToString()))
                                {
                                    child.cqzx[StringTable2.ezih(936671989)] = attribute.Value + StringTable2.ezih(936672945) +
                                                                              child.cqzx[StringTable2.ezih(936671989)];
                                }

                                if (attribute.Key.ToString() == StringTable2.ezih(936385803) && child.cqzx.ContainsKey(attribute.Key.ToString()))
                                {
                                    child.cqzx.Remove(attribute.Key.ToString());
                                }

                                if (!child.cqzx.ContainsKey(attribute.Key.ToString()))
                                {
                                    child.cqzx.Add(attribute.Key.ToString(), attribute.Value.ToString());
                                }
                            }
                        }

                        // Layout continues on the clone. It is re-run through
                        // ApplyInheritedAttributes with the real parent size and overwrite true,
                        // which is when the width and height rewrite and spanRatio take effect.
                        item = child;
                        replaced = true;
                        ApplyInheritedAttributes(item, parent, true);
                    }

                    // This returns from the whole method, so siblings after such a node are not
                    // laid out.
                    if (item.crad == StringTable2.ezih(936570669) && item.cqzx.ContainsKey(StringTable2.ezih(936505049)) &&
                        handlers.exwl().GetElementsById().ContainsKey(item.cqzx[StringTable2.ezih(936505049)].ToString().Replace(StringTable2.ezih(936667692), string.Empty)))
                    {
                        return;
                    }

                    // The key is read with the indexer, so a node of this tag without it throws
                    // and ends the walk. Nodes handled here, under the next tag, or of tag
                    // 936663466 are not descended into.
                    if (item.crad == StringTable2.ezih(936462204) || item.crad == StringTable2.ezih(936462204).ToLower())
                    {
                        if (!handlers.exwn().ContainsKey(item.cqzx[StringTable2.ezih(936641215)]))
                        {
                            handlers.exwn().Add(item.cqzx[StringTable2.ezih(936641215)], item);
                        }
                    }
                    else if (item.crad == StringTable2.ezih(936897539))
                    {
                        RegisterDefinitions(item);
                    }
                    else if (item.crad != StringTable2.ezih(936663466))
                    {
                        // gXGroup saves the current group, so groups opened for a container only
                        // receive that container's subtree; it is restored after the recursive
                        // call.
                        var gXGroup = group;
                        if (item.crad == StringTable2.ezih(936671919))
                        {
                            // A container with key 936472735 gets its own group built from
                            // handlers.exxa. When key 936671989 is present and
                            // __n383168152aaaa157098fa8da returns non-null, the key is converted
                            // by cpnm and ImageHelper.flrh and passed to that object through
                            // __nc363e933b88a7a69dd0ba03f.
                            if (item.cqzx.ContainsKey(StringTable2.ezih(936472735)))
                            {
                                var gXImg = new ElementGroup();
                                gXImg.__n04ab8e344d538dcd767bed23(handlers.exxa(parent, item));
                                group.__n015ae0946d4d309b01699e0f(gXImg);
                                if (gXImg.__n383168152aaaa157098fa8da() != null && item.cqzx.ContainsKey(StringTable2.ezih(936671989)))
                                {
                                    gXImg.__n383168152aaaa157098fa8da().__nc363e933b88a7a69dd0ba03f(ImageHelper.flrh(geometryFactory.cpnm(item.cqzx[StringTable2.ezih(936671989)].ToString(), parent)));
                                }

                                group = gXImg;
                            }

                            string attribute2 = string.Empty;
                            string attribute3 = string.Empty;
                            // The || short-circuits: when key 937203797 exists, the second lookup
                            // never runs and attribute3 stays empty, so key 937203832 is used only
                            // when the first is absent. Only attribute2 passes through
                            // Formatter.ewbc.
                            if (item.cqzx.TryGetValue(StringTable2.ezih(937203797), out attribute2) ||
                                item.cqzx.TryGetValue(StringTable2.ezih(937203832), out attribute3))
                            {
                                var gXImg2 = new ElementGroup();
                                if (!string.IsNullOrEmpty(attribute2))
                                {
                                    gXImg2.GetScope().bwdu(StringTable2.ezih(937203797), Formatter.ewbc(attribute2));
                                }

                                if (!string.IsNullOrEmpty(attribute3))
                                {
                                    gXImg2.GetScope().bwdu(StringTable2.ezih(937203832), attribute3);
                                }

                                group.__n015ae0946d4d309b01699e0f(gXImg2);
                                group = gXImg2;
                            }
                        }
                        else
                        {
                            // This tag is built once per label into deferredElements and is not
                            // drawn in place. continue also skips the recursive walk, since
                            // BuildDeferredItem lays out the subtree itself.
                            if (item.crad == StringTable2.ezih(936692964))
                            {
                                if (!item.cqzx.TryGetValue(StringTable2.ezih(936641215), out string label) || !deferredElements.ContainsKey(label))
                                {
                                    BuildDeferredItem(item, parent);
                                }

                                continue;
                            }

                            // replaced tells RenderElement whether item is a clone made above; it
                            // arrives there as skip.
                            RenderElement(item, group, parent, replaced, true);
                        }

                        LayoutChildren(item, group, ref parent);
                        group = gXGroup;
                    }
                }
            }
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// Lays out node's subtree into a fresh group, wraps it in a DeferredElement labelled by key
    /// 936641215 and caches it. size is a copy, so changes made through ref inside stay local.
    /// Dictionary.Add throws on a repeated label; both callers check deferredElements before
    /// calling.
    /// </summary>
    private DeferredElement BuildDeferredItem(DocumentNode3 node, SizeF size)
    {
        var content = new ElementGroup();
        LayoutChildren(node, content, ref size);
        string text = node.cqzx[StringTable2.ezih(936641215)];
        var gXGroup = new DeferredElement(Array.Empty<DocumentNode4>());
        gXGroup.dgsk(default(TextDirection));
        gXGroup.SetLabel(text);
        gXGroup.__n015ae0946d4d309b01699e0f(content);
        this.deferredElements.Add(text, gXGroup);
        return gXGroup;
    }

    /// <summary>
    /// Returns false at the first declaration in attribute 936663466 whose name is 936395117 and
    /// whose value contains none of three strings. No attribute, or no such declaration, means
    /// visible. A declaration made only of separator text splits to nothing, and array[0] then
    /// throws into the caller's catch.
    /// </summary>
    private bool IsVisible(DocumentNode3 node)
    {
        if (!node.cqzx.ContainsKey(StringTable2.ezih(936663466)))
        {
            return true;
        }

        string text2;
        foreach (string text in node.cqzx[StringTable2.ezih(936663466)].ToString().Split(
                     new string[] {StringTable2.ezih(936661032)}, StringSplitOptions.RemoveEmptyEntries))
        {
            string[] array = text.Split(
                new string[] {StringTable2.ezih(936673026)}, StringSplitOptions.RemoveEmptyEntries);
            string text3 = array[0].Trim();
            text2 = string.Empty;
            if (array.Length > 1)
            {
                text2 = array[1].Trim();
            }

            if (text3 == StringTable2.ezih(936395117) && !text2.Contains(StringTable2.ezih(936897874)) && !text2.Contains(StringTable2.ezih(936643205)) &&
                !text2.Contains(StringTable2.ezih(936390071)))
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// Draws one node into parentXGroup. Every exception is swallowed here, so a failing node draws
    /// nothing further while LayoutChildren goes on with its siblings.
    /// </summary>
    internal void RenderElement(DocumentNode3 cwd, ElementGroup parentXGroup, SizeF con, bool skip, bool isbackground)
    {
        try
        {
            // The node is registered by key before the visibility check, so hidden nodes can still
            // be looked up; the first node with a key is kept.
            if (cwd.cqzx.ContainsKey(StringTable2.ezih(936641215)))
            {
                string key = cwd.cqzx[StringTable2.ezih(936641215)].ToString().Replace(StringTable2.ezih(936667692), string.Empty);
                if (!handlers.exwl().GetElementsById().ContainsKey(key))
                {
                    handlers.exwl().GetElementsById().Add(key, cwd);
                }
            }

            if (!IsVisible(cwd))
            {
                return;
            }

            // A node with this attribute is wrapped in a marker group. The id, resolved by
            // handlers.exwz, selects a cached DeferredElement or builds one from the registered
            // node, and the node itself then draws into the marker. With no match, parentXGroup is
            // left unchanged.
            if (cwd.cqzx.ContainsKey(StringTable2.ezih(936692964)))
            {
                string liidentifier = handlers.exwz(cwd.cqzx[StringTable2.ezih(936692964)].ToString());
                if (!deferredElements.TryGetValue(liidentifier, out DeferredElement listItem))
                {
                    if (handlers.exwl().GetElementsById().TryGetValue(liidentifier, out DocumentNode3 listNode))
                    {
                        DeferredElement gXListItem = BuildDeferredItem(listNode, con);
                        listItem = gXListItem;
                    }
                }

                if (listItem != null)
                {
                    var gXMarker = new ElementGroup();
                    gXMarker.__neabb89f6b6d0fa9e9ca17903(true);
                    gXMarker.__n015ae0946d4d309b01699e0f(listItem);
                    parentXGroup.__n015ae0946d4d309b01699e0f(gXMarker);
                    parentXGroup = gXMarker;
                }
            }

            string tag = cwd.crad;
            if (tag == null)
            {
                return;
            }

            // The tag-to-case table is built once and kept in ResourceTables, where all instances
            // share it; a tag not in it draws nothing.
            if (ResourceTables.ResourceTable09 == null)
            {
                ResourceTables.ResourceTable09 = new Dictionary<string, int>(15)
                {
                    {StringTable2.ezih(936799323), 0},
                    {StringTable2.ezih(936776466), 1},
                    {StringTable2.ezih(936378515), 2},
                    {StringTable2.ezih(936878076), 3},
                    {StringTable2.ezih(936661731), 4},
                    {StringTable2.ezih(936462684), 5},
                    {StringTable2.ezih(936385918), 6},
                    {StringTable2.ezih(936462221), 7},
                    {StringTable2.ezih(936462239), 8},
                    {StringTable2.ezih(936378589), 9},
                    {StringTable2.ezih(937006861), 10},
                    {StringTable2.ezih(936693092), 11},
                    {StringTable2.ezih(936521290), 12},
                    {StringTable2.ezih(936462642), 13},
                    {StringTable2.ezih(936697442), 14},
                };
            }

            if (!ResourceTables.ResourceTable09.TryGetValue(tag, out int kind))
            {
                return;
            }

            switch (kind)
            {
                case 0:
                    // Cases 0 and 5 call methods with empty bodies, so those tags produce no
                    // output.
                    RenderEmptyElement(cwd);

                    break;
                case 1:
                    handlers.exwu(cwd, parentXGroup, con, skip);
                    break;
                case 2:
                    handlers.exwx(cwd, parentXGroup, con);
                    break;
                case 3:
                    RenderImage(cwd, parentXGroup, con);
                    break;
                case 4:
                    handlers.exwy(cwd, parentXGroup, con);

                    break;
                case 5:
                    ProcessNamedElement(cwd);

                    break;
                case 6:
                    handlers.exwp(cwd, parentXGroup, con);

                    break;
                case 7:
                    handlers.exww(cwd, parentXGroup, con, true);

                    break;
                case 8:
                    handlers.exww(cwd, parentXGroup, con, false);

                    break;
                case 9:
                    handlers.exwv(cwd, parentXGroup, con, isbackground);

                    break;
                case 10:
                    // This case depends on the parent node's tag, read through cqzw: two tags go
                    // to eqfv, a third goes to eqfz, and any other parent draws nothing.
                    if (cwd.cqzw.crad == StringTable2.ezih(936693092) || cwd.cqzw.crad == StringTable2.ezih(936521290))
                    {
                        contentBuilder.eqfv(cwd, parentXGroup, con);
                    }

                    if (cwd.cqzw.crad == StringTable2.ezih(936462248))
                    {
                        contentBuilder.eqfz(cwd, parentXGroup, con);
                    }

                    break;
                case 11:
                    contentBuilder.eqft(0f);
                    contentBuilder.eqgd(cwd, con);

                    break;
                case 12:
                    contentBuilder.eqgg(cwd, parentXGroup, con);

                    break;
                case 13:
                    RenderReferencedElement(cwd, parentXGroup, con, true);

                    break;
                case 14:
                    // Children of tag 936385918 are left out; the rest recurse with the same
                    // flags.
                    foreach (DocumentNode3 child in cwd.craz())
                    {
                        if (child.crad != StringTable2.ezih(936385918))
                        {
                            RenderElement(child, parentXGroup, con, skip, isbackground);
                        }
                    }

                    break;
            }
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// Copies the listed keys that source has and target lacks, so the target's own values always
    /// win.
    /// </summary>
    private void CopyAttributes(DocumentNode3 source, DocumentNode3 target, string[] keys)
    {
        foreach (var key in keys)
        {
            if (source.cqzx.ContainsKey(key))
            {
                if (!target.cqzx.ContainsKey(key))
                {
                    target.cqzx.Add(key, source.cqzx[key]);
                }
            }
        }
    }

    /// <summary>
    /// Two passes, so a reference can name a definition that appears later among the siblings.
    /// A repeated name replaces the earlier definition.
    /// </summary>
    private void ProcessDefinitions(DocumentNode3 node, ElementGroup parentXGroup, SizeF con)
    {
        for (int m = 0; m < node.craz().Count; m++)
        {
            var item = node.craz()[m];
            if (item.cqzx.ContainsKey(StringTable2.ezih(936406141)))
            {
                // Definitions of this tag take x, y, width and height from the parent node where
                // they lack them.
                if (item.crad == StringTable2.ezih(936462370))
                {
                    CopyAttributes(node, item, new string[]
                    {
                        StringTable2.ezih(936643491),
                        StringTable2.ezih(936643510),
                        StringTable2.ezih(936649812),
                        StringTable2.ezih(936649220)
                    });
                }

                definitions[item.cqzx[StringTable2.ezih(936406141)]] = item;
            }
        }

        for (int n = 0; n < node.craz().Count; n++)
        {
            var item2 = node.craz()[n];
            if (item2.crad == StringTable2.ezih(936462106))
            {
                RenderUse(item2, parentXGroup, con);
            }
        }
    }

    /// <summary>
    /// The two attributes are checked independently, so one node can draw two definitions. Key
    /// 936400323 is written onto the shared definition node, so each use carrying it sets its own
    /// value.
    /// </summary>
    private void RenderUse(DocumentNode3 node, ElementGroup group, SizeF size)
    {
        if (node.cqzx.ContainsKey(StringTable2.ezih(936656151)) && definitions.ContainsKey(node.cqzx[StringTable2.ezih(936656151)]))
        {
            DocumentNode3 item = definitions[node.cqzx[StringTable2.ezih(936656151)].ToString()];
            if (node.cqzx.ContainsKey(StringTable2.ezih(936400323)))
            {
                item.cqzx[StringTable2.ezih(936400323)] = node.cqzx[StringTable2.ezih(936400323)].ToString();
            }

            // The first branch only counts, while the second also stamps the count on the
            // definition before counting. Starting at 3, a node with both gives 4 after the first
            // branch, then cran 4 and a counter of 5.
            useCounter++;
            RenderImage(item, group, size);
        }

        if (node.cqzx.ContainsKey(StringTable2.ezih(936451656)) && definitions.ContainsKey(node.cqzx[StringTable2.ezih(936451656)]))
        {
            DocumentNode3 item2 = definitions[node.cqzx[StringTable2.ezih(936451656)].ToString()];
            if (node.cqzx.ContainsKey(StringTable2.ezih(936400323)))
            {
                item2.cqzx[StringTable2.ezih(936400323)] = node.cqzx[StringTable2.ezih(936400323)].ToString();
            }

            item2.cran = useCounter;
            useCounter++;
            RenderImage(item2, group, size);
        }
    }

    /// <summary>
    /// Looks the id up after removing every prefix character; no match draws nothing. The node
    /// named by key 936649377, after handlers.exwz, has its children run through
    /// ProcessDefinitions. An unregistered name throws on the indexer and the catch ends the call.
    /// </summary>
    internal void RenderReferencedElement(DocumentNode3 cwd, ElementGroup parentXGroup, SizeF con, bool skip)
    {
        try
        {
            string empty = string.Empty;
            if (cwd.cqzx.ContainsKey(StringTable2.ezih(936505049)))
            {
                empty = cwd.cqzx[StringTable2.ezih(936505049)].ToString().Replace(StringTable2.ezih(936667692), string.Empty);
            }

            if (handlers.exwl().GetElementsById().ContainsKey(empty))
            {
                RenderElement(handlers.exwl().GetElementsById()[empty], parentXGroup, con, false, true);
            }

            if (cwd.cqzx.ContainsKey(StringTable2.ezih(936649377)))
            {
                string key = handlers.exwz(cwd.cqzx[StringTable2.ezih(936649377)].ToString());
                ProcessDefinitions(handlers.exwl().GetElementsById()[key], parentXGroup, con);
            }
        }
        catch (Exception)
        {
        }
    }

    internal void RenderEmptyElement(DocumentNode3 cwd)
    {
    }

    /// <summary>
    /// Draws an embedded image. Recognised attributes are read in map order through a second shared
    /// lookup table; all other keys are skipped.
    /// </summary>
    internal void RenderImage(DocumentNode3 cwd, ElementGroup parentXGroup, SizeF con)
    {
        try
        {
            float x = 0f;
            float y = 0f;
            float width = 0f;
            float height = 0f;
            byte[] array = new byte[0];
            AffineMatrix m = new AffineMatrix();
            foreach (var attribute in cwd.cqzx)
            {
                string key = attribute.Key.ToString();
                if (ResourceTables.ResourceTable10 == null)
                {
                    ResourceTables.ResourceTable10 = new Dictionary<string, int>(6)
                    {
                        {StringTable2.ezih(936643491), 0},
                        {StringTable2.ezih(936643510), 1},
                        {StringTable2.ezih(936649812), 2},
                        {StringTable2.ezih(936649220), 3},
                        {StringTable2.ezih(936505049), 4},
                        {StringTable2.ezih(936671989), 5},
                    };
                }

                if (!ResourceTables.ResourceTable10.TryGetValue(key, out int index))
                {
                    continue;
                }

                switch (index)
                {
                    case 0:
                        x = lengthParser.gimi(cwd.cqzx[StringTable2.ezih(936643491)].ToString(), StringTable2.ezih(936643491), cwd);
                        break;

                    case 1:
                        y = lengthParser.gimi(cwd.cqzx[StringTable2.ezih(936643510)].ToString(), StringTable2.ezih(936643510), cwd);
                        break;

                    case 2:
                        width = lengthParser.gimi(cwd.cqzx[StringTable2.ezih(936649812)].ToString(), StringTable2.ezih(936649812), cwd);
                        break;

                    case 3:
                        height = lengthParser.gimi(cwd.cqzx[StringTable2.ezih(936649220)].ToString(), StringTable2.ezih(936649220), cwd);
                        break;

                    case 4:
                        // The resource is fetched through uriResolver against documentUri, which
                        // only RenderDocument sets.
                        array = uriResolver.GetResource(documentUri, cwd.cqzx[StringTable2.ezih(936505049)].ToString(), new RequestHeaderCollection())
                            .Data;
                        break;

                    case 5:
                        m = ImageHelper.flrh(geometryFactory.cpnm(cwd.cqzx[StringTable2.ezih(936671989)].ToString(), con));
                        break;
                }
            }

            // Nothing is drawn unless bytes arrived. The image is measured, and its full extent
            // (0, 0, width, height) is fitted by cpno into the width and height attributes, using
            // the key 936444517 text or a default. The image rectangle is then passed through that
            // fit with djsu and offset by x and y.
            if (array.Length > 0)
            {
                var gXImg = new ElementGroup();
                gXImg.__nc363e933b88a7a69dd0ba03f(m);
                float imageWidth = 0f;
                float imageHeight = 0f;
                GetImageSize(array, ref imageWidth, ref imageHeight);
                var sizeF = new SizeF(imageWidth, imageHeight);
                float[] viewBox = new float[] {0f, 0f, imageWidth, imageHeight};
                string text = StringTable2.ezih(936504818);
                if (cwd.cqzx.ContainsKey(StringTable2.ezih(936444517)))
                {
                    text = cwd.cqzx[StringTable2.ezih(936444517)];
                }

                AffineMatrix fit = geometryFactory.cpno(viewBox, width, height, text);
                var rectangle = new RectangleF(0f, 0f, sizeF.Width, sizeF.Height);
                rectangle = fit.djsu(rectangle);
                // The image sits in its own group, which carries the matrix from key 936671989, or
                // a fresh AffineMatrix when that key is absent.
                gXImg.__n015ae0946d4d309b01699e0f(new ImageElement(new PointF(x + rectangle.X, y + rectangle.Y),
                    rectangle.Size, array));
                parentXGroup.__n015ae0946d4d309b01699e0f(gXImg);
            }
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// Decodes the bytes with System.Drawing only to read the pixel width and height. Data that is
    /// not an image makes the Bitmap constructor throw, RenderImage's catch absorbs it, and nothing
    /// is drawn.
    /// </summary>
    private static void GetImageSize(byte[] data, ref float width, ref float height)
    {
        using (Bitmap bitmap = new Bitmap(new MemoryStream(data)))
        {
            width = bitmap.Width;
            height = bitmap.Height;
        }
    }

    internal void ProcessNamedElement(DocumentNode3 cwd)
    {
    }

    /// <summary>
    /// Replaces four sequences with Environment.NewLine in turn; each later Replace sees the output
    /// of the earlier ones.
    /// </summary>
    internal string NormalizeNewlines(string text)
    {
        var h = text.Replace(StringTable2.ezih(936684230), Environment.NewLine)
            .Replace(StringTable2.ezih(936673076), Environment.NewLine)
            .Replace(StringTable2.ezih(936673062), Environment.NewLine)
            .Replace(StringTable2.ezih(936665306), Environment.NewLine);
        return h;
    }

}
