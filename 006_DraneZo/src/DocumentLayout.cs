/*
 * Turns a parsed XML document tree into a tree of StyledElement3 nodes and measures its size.
 * MeasureDocument runs the passes in order: it gathers locale data, pushes attributes from each
 * node down to its children, reads stylesheet text, and then calls gomh on the root. Pushing
 * attributes rewrites size attributes against a constraint and sets the thread-static scale.
 * LayoutNode dispatches each node by name to PathDrawer, TextLayoutEngine2 or methods here. Named
 * nodes, reference boxes and option targets are kept in dictionaries shared across calls, so a
 * reference resolves only if its target was registered earlier on the same instance.
 */
#nullable disable
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Text;
using Aspose.Foundation.UriResolver;
using Aspose.Foundation.UriResolver.RequestResponses;

internal sealed partial class DocumentLayout
{
    internal static float DefaultMargin = 10f;
    /// <summary>
    /// Raised once for each reference LayoutOption resolves; its current value is stamped on
    /// targets of the second reference attribute.
    /// </summary>
    private int orderCounter;
    /// <summary>
    /// Kept per thread and reset to 1 at the start of each measurement, so a scale worked out for
    /// one document does not carry over to the next one.
    /// </summary>
    [ThreadStatic]
    private static double scaleFactor = 1d;
    /// <summary>
    /// Read once from StringDecoder2; the inheritance steps search it for a key wrapped in a
    /// delimiter on both sides, to decide whether that attribute is passed on to child nodes.
    /// </summary>
    private static string inheritablePattern = StringDecoder2.GetString(1580837449);
    private FontSizeResolver fontSizeResolver;
    private TransformParser transformParser;
    private PathDrawer pathDrawer;
    private TextLayoutEngine2 textLayout;
    private LazyParsedText styleText;
    /// <summary>
    /// Filled by the first pass of LayoutNamedGroup and read by LayoutOption; entries persist
    /// across groups, so a later group can replace a name set by an earlier one.
    /// </summary>
    private readonly Dictionary<string, TreeNode9> namedNodes = new Dictionary<string, TreeNode9>();
    private readonly LocaleTable localeTable = new LocaleTable();
    private SizeF pageSize = SizeF.Empty;
    /// <summary>
    /// Attribute sets of nodes that carry the reference attribute, keyed by that value without its
    /// first character; a later node whose identifier matches a key takes any attributes it lacks
    /// from the stored set.
    /// </summary>
    private Dictionary<string, Dictionary<string, string>> embeddedAttributes = new Dictionary<string, Dictionary<string, string>>();
    /// <summary>
    /// Cache of boxes built by CreateReferenceBox, so a referenced definition is laid out once and
    /// reused by later references to the same id.
    /// </summary>
    private Dictionary<string, ElementNode6> referenceBoxes = new Dictionary<string, ElementNode6>();
    private Uri baseUri;
    private UriResolver resolver;

    /// <summary>
    /// The helpers share one FontSizeResolver, so TransformParser must exist before PathDrawer,
    /// which takes both together with this layout.
    /// </summary>
    public DocumentLayout(UriResolver resolver)
    {
        this.styleText = new LazyParsedText();
        this.fontSizeResolver = new FontSizeResolver();
        this.transformParser = new TransformParser(this.fontSizeResolver);
        this.pathDrawer = new PathDrawer(this, this.fontSizeResolver, this.transformParser);
        this.resolver = resolver;
    }

    /// <summary>
    /// Walks the whole tree depth-first and passes the joined child text of each node with the
    /// matching name to the locale table; unlike CollectStyleSheets, it keeps descending below a
    /// matched node.
    /// </summary>
    private void CollectLocaleData(TreeNode9 node, bool nested)
    {
        if (node.dnac == StringDecoder2.GetString(1580698838))
        {
            StringBuilder stringBuilder = new StringBuilder();
            foreach (TreeNode9 child in node.GetChildren())
                stringBuilder.Append(child.dnad);
            this.localeTable.Parse(stringBuilder.ToString());
        }
        foreach (TreeNode9 child in node.GetChildren())
            this.CollectLocaleData(child, nested);
    }

    /// <summary>
    /// Looks for stylesheet text in two forms: inline text joined from the children of one node
    /// kind, or an external resource named by a node whose attributes match. Descent stops at
    /// either kind of node, so a match nested inside another is not seen, and null children are
    /// skipped.
    /// </summary>
    private void CollectStyleSheets(TreeNode9 node)
    {
        if (node.dnac == StringDecoder2.GetString(1580698838))
        {
            StringBuilder stringBuilder = new StringBuilder();
            foreach (TreeNode9 child in node.GetChildren())
                stringBuilder.Append(child.dnad);
            this.styleText.SetSource(stringBuilder.ToString());
        }
        else if (node.dnac == StringDecoder2.GetString(1580664554))
        {
            // All three checks must hold: two attributes must equal fixed values and the third
            // must exist, since its value is the resource path resolved against baseUri.
            if (node.Attributes.ContainsKey(StringDecoder2.GetString(1580698809)) && node.Attributes[StringDecoder2.GetString(1580698809)] == StringDecoder2.GetString(1580698802) && node.Attributes.ContainsKey(StringDecoder2.GetString(1580461522)) && node.Attributes[StringDecoder2.GetString(1580461522)] == StringDecoder2.GetString(1580725032) && node.Attributes.ContainsKey(StringDecoder2.GetString(1580670134)))
            {
                Response resource = this.resolver.GetResource(this.baseUri, node.Attributes[StringDecoder2.GetString(1580670134)], new RequestHeaderCollection());
                // A failed fetch rethrows the resolver's exception, which leaves MeasureDocument
                // uncaught.
                if (resource.Exception != null)
                    throw resource.Exception;
                // The stylesheet is decoded as UTF-8.
                this.styleText.SetSource(Encoding.UTF8.GetString(resource.Data));
            }
        }
        else
        {
            foreach (TreeNode9 child in node.GetChildren())
            {
                if (child != null)
                    this.CollectStyleSheets(child);
            }
        }
    }

    /// <summary>
    /// Pushes attributes from each node to its children before recursing, so a value set high up
    /// cascades level by level. The constraint rewrites size attributes and may set scaleFactor,
    /// and phone makes InheritAttribute overwrite values the children already have.
    /// </summary>
    private void PropagateAttributes(TreeNode9 root, SizeF constraint, bool phone)
    {
        // For this node kind, the node's own attributes are left as they are, and only children of
        // one kind are visited.
        if (root.dnac == StringDecoder2.GetString(1580467251))
        {
            foreach (TreeNode9 child in root.GetChildren())
            {
                if (child.dnac == StringDecoder2.GetString(1580727349))
                    this.PropagateAttributes(child, constraint, phone);
            }
        }
        else
        {
            // The three element names that may register attribute sets and whose size attributes
            // get rewritten.
            List<string> list = new List<string>(new string[3]
            {
                StringDecoder2.GetString(1580724941),
                StringDecoder2.GetString(1580707625),
                StringDecoder2.GetString(1580374556)
            });
            if (root.Attributes.ContainsKey(StringDecoder2.GetString(1580336679)))
            {
                string string1 = root.Attributes[StringDecoder2.GetString(1580336679)].ToString();
                if (list.Contains(root.dnac))
                {
                    // Remove(0, 1) drops exactly one character, so the stored key is the value
                    // minus its one-character prefix.
                    if (string1.StartsWith(StringDecoder2.GetString(1580711850)))
                        this.embeddedAttributes[string1.Remove(0, 1)] = root.Attributes;
                }
            }
            if (root.Attributes.ContainsKey(StringDecoder2.GetString(1580718051)))
            {
                string string2 = root.Attributes[StringDecoder2.GetString(1580718051)].ToString();
                // Only nodes visited earlier in this depth-first walk can supply attributes, and
                // attributes the node already has are kept.
                if (this.embeddedAttributes.ContainsKey(string2))
                {
                    foreach (KeyValuePair<string, string> keyValuePair in this.embeddedAttributes[string2])
                    {
                        if (!root.Attributes.ContainsKey(keyValuePair.Key))
                            root.Attributes[keyValuePair.Key] = keyValuePair.Value;
                    }
                }
            }
            if (root.Attributes.ContainsKey(StringDecoder2.GetString(1580724628)) && list.Contains(root.dnac))
            {
                // With a positive width, the attribute is replaced by the constraint and the scale
                // becomes the constraint divided by the declared value: 200 over "100" gives 2. A
                // value that is not an integer, such as "100.5", leaves the scale alone, but the
                // attribute is still replaced.
                if (constraint.Width > 0f)
                {
                    int result;
                    if (int.TryParse(root.Attributes[StringDecoder2.GetString(1580724628)].ToString(), out result))
                        DocumentLayout.scaleFactor = constraint.Width / result;
                    // InvariantCulture keeps a dot as the decimal separator whatever the thread
                    // culture is.
                    root.Attributes[StringDecoder2.GetString(1580724628)] = constraint.Width.ToString(CultureInfo.InvariantCulture);
                }
                // The copy is taken after any rewrite, so it holds the final value;
                // MeasureDocument passes a zero constraint, which leaves the declared value and
                // the scale untouched.
                root.Attributes[StringDecoder2.GetString(1580837252)] = root.Attributes[StringDecoder2.GetString(1580724628)].ToString();
            }
            if (root.Attributes.ContainsKey(StringDecoder2.GetString(1580725828)) && list.Contains(root.dnac))
            {
                // Example: a constraint height of 300 over a declared "150" gives a scale of 2,
                // unless the width step already moved it off 1.
                if (constraint.Height > 0f)
                {
                    int result;
                    // The height only sets the scale when the width has not already changed it.
                    // The scale divides the constraint height by the declared value.
                    if (DocumentLayout.scaleFactor == 1.0 && int.TryParse(root.Attributes[StringDecoder2.GetString(1580725828)].ToString(), out result))
                        DocumentLayout.scaleFactor = constraint.Height / result;
                    root.Attributes[StringDecoder2.GetString(1580725828)] = constraint.Height.ToString(CultureInfo.InvariantCulture);
                }
                root.Attributes[StringDecoder2.GetString(1580837295)] = root.Attributes[StringDecoder2.GetString(1580725828)].ToString();
            }
            string key;
            string str3 = key = string.Empty;
            // Entries come from the locale table lookup for this node's name and attribute value.
            // Each entry is split into a key and a value; entries with fewer than two parts are
            // skipped, and parts past the second are ignored.
            if (root.Attributes.ContainsKey(StringDecoder2.GetString(1580382758)))
            {
                foreach (string str4 in this.localeTable.Lookup(root.dnac, root.Attributes[StringDecoder2.GetString(1580382758)]).Split(new string[1]
                {
                    StringDecoder2.GetString(1580697006)
                }, StringSplitOptions.RemoveEmptyEntries))
                {
                    string[] strArray = str4.Split(new string[1]
                    {
                        StringDecoder2.GetString(1580706436)
                    }, StringSplitOptions.RemoveEmptyEntries);
                    if (strArray.Length >= 2)
                    {
                        key = strArray[0].Trim();
                        str3 = strArray[1].Trim();
                        // For this one key, a value already on the node is multiplied by the
                        // looked-up one: "0.5" and an existing "0.8" give "0.4", which is written
                        // back to the node.
                        if (key == StringDecoder2.GetString(1580378549))
                        {
                            string str5 = string.Empty;
                            if (root.Attributes.TryGetValue(key, out str5))
                            {
                                str3 = (SvgStyleApplier.ParseScalar(str3) * SvgStyleApplier.ParseScalar(str5)).ToString(CultureInfo.InvariantCulture);
                                root.Attributes[key] = str3;
                            }
                        }
                        // Other existing values are kept on the node; a looked-up value for a key
                        // the node already has is not stored on it, but may still be passed down
                        // to its children.
                        if (!root.Attributes.ContainsKey(key))
                            root.Attributes.Add(key, str3);
                        else if (UtilityHelpers.Contains(DocumentLayout.inheritablePattern, string.Concat(StringDecoder2.GetString(1580709144), key, StringDecoder2.GetString(1580709144)), true))
                            DocumentLayout.InheritAttribute(root, key, str3, constraint, phone);
                    }
                }
            }
            // Nodes of this kind that have none of the three attributes get one default attribute,
            // which then takes part in the inheritance loop below.
            if (root.dnac == StringDecoder2.GetString(1580669769) && !root.Attributes.ContainsKey(StringDecoder2.GetString(1580718051)) && !root.Attributes.ContainsKey(StringDecoder2.GetString(1580674877)) && !root.Attributes.ContainsKey(StringDecoder2.GetString(1580455509)))
                root.Attributes.Add(StringDecoder2.GetString(1580674877), StringDecoder2.GetString(1580367515));
            // Each inheritable attribute, except the one whose value IsBlockLevel splits into
            // entries, is pushed to the direct children; only the children's dictionaries change,
            // so enumerating this node's attributes stays valid.
            foreach (KeyValuePair<string, string> keyValuePair in root.Attributes)
            {
                key = keyValuePair.Key.ToString();
                str3 = keyValuePair.Value.ToString();
                if (keyValuePair.Key.ToString() != StringDecoder2.GetString(1580698838) && UtilityHelpers.Contains(DocumentLayout.inheritablePattern, string.Concat(StringDecoder2.GetString(1580709144), keyValuePair.Key, StringDecoder2.GetString(1580709144)), true))
                    DocumentLayout.InheritAttribute(root, key, str3, constraint, phone);
            }
            // Recursing after the push means each child already holds the inherited values when
            // its own attributes are processed and pushed further.
            foreach (TreeNode9 child in root.GetChildren())
                this.PropagateAttributes(child, constraint, phone);
        }
    }

    /// <summary>
    /// Touches only direct children; deeper levels are reached because PropagateAttributes recurses
    /// and pushes again from each child.
    /// </summary>
    private static void InheritAttribute(TreeNode9 node, string key, string value, SizeF constraint, bool phone)
    {
        foreach (TreeNode9 child in node.GetChildren())
        {
            // This key concatenates: a parent value "a" and a child value "b" give "a", then the
            // separator, then "b", so the parent's value comes first.
            if (key == StringDecoder2.GetString(1580706934))
            {
                if (child.Attributes.ContainsKey(StringDecoder2.GetString(1580706934)))
                    child.Attributes[key] = value + StringDecoder2.GetString(1580706615) + child.Attributes[StringDecoder2.GetString(1580706934)].ToString();
                else
                    child.Attributes[key] = value;
            }
            else if (key == StringDecoder2.GetString(1580719855) || key == StringDecoder2.GetString(1580719866))
            {
                // These two keys pass down only from four node kinds, and they never overwrite a
                // child's value.
                if ((node.dnac == StringDecoder2.GetString(1580707625) || node.dnac == StringDecoder2.GetString(1580724941) || node.dnac == StringDecoder2.GetString(1580665779) || node.dnac == StringDecoder2.GetString(1580688911)) && !child.Attributes.ContainsKey(key))
                    child.Attributes.Add(key, value);
            }
            else if (!(key == StringDecoder2.GetString(1580376289)) && !child.Attributes.ContainsKey(key) | phone)
            {
                if (phone && child.Attributes.ContainsKey(key))
                    child.Attributes.Remove(key);
                child.Attributes.Add(key, value);
            }
            // The size copies made in PropagateAttributes are always overwritten on the child,
            // whatever phone is.
            if (key == StringDecoder2.GetString(1580837252))
                child.Attributes[StringDecoder2.GetString(1580837252)] = value;
            if (key == StringDecoder2.GetString(1580837295))
                child.Attributes[StringDecoder2.GetString(1580837295)] = value;
        }
    }

    /// <summary>
    /// Registers reusable definitions found among the children of a root: glyph sets go to the text
    /// layout, font name mappings go to its map, and other identified nodes go to PathDrawer's
    /// definitions or named styles. In every map the first entry for a key is kept and later ones
    /// are ignored.
    /// </summary>
    private void RegisterDefinitions(TreeNode9 root)
    {
        try
        {
            foreach (TreeNode9 child in root.GetChildren())
            {
                if (child.dnac == StringDecoder2.GetString(1580697201))
                    this.textLayout.LoadGlyphSet(child);
                else if (child.Attributes.ContainsKey(StringDecoder2.GetString(1580718051)) && child.dnac == StringDecoder2.GetString(1580320439))
                {
                    string source = string.Empty;
                    foreach (TreeNode9 grandChild in child.GetChildren())
                    {
                        if (grandChild.dnac != StringDecoder2.GetString(1580319542))
                            continue;
                        // Children without the reference attribute are skipped.
                        if (!grandChild.Attributes.ContainsKey(StringDecoder2.GetString(1580336679)))
                            continue;
                        // One leading prefix character is removed when present; with several
                        // matching children only the first one's source is mapped, since after
                        // that the key is already present.
                        source = grandChild.Attributes[StringDecoder2.GetString(1580336679)].ToString();
                        if (source.StartsWith(StringDecoder2.GetString(1580711850)))
                            source = source.Remove(0, 1);
                        if (grandChild.Attributes.ContainsKey(StringDecoder2.GetString(1580336679)) && !this.textLayout.GetFontNameMap().ContainsKey(child.Attributes[StringDecoder2.GetString(1580718051)].ToString()))
                            this.textLayout.GetFontNameMap().Add(child.Attributes[StringDecoder2.GetString(1580718051)].ToString(), source);
                    }
                }
                else if (child.dnac == StringDecoder2.GetString(1580707625) || child.dnac == StringDecoder2.GetString(1580467251))
                    this.RegisterDefinitions(child);
                else if (child.Attributes.ContainsKey(StringDecoder2.GetString(1580718051)))
                {
                    string key = child.Attributes[StringDecoder2.GetString(1580718051)].ToString();
                    // A node of this kind whose key is already a definition falls through to the
                    // named styles instead.
                    if (child.dnac == StringDecoder2.GetString(1580374082) && !this.pathDrawer.GetDefinitions().ContainsKey(key))
                        this.pathDrawer.GetDefinitions().Add(key, child);
                    else if (!this.pathDrawer.GetShapeTransformer().GetNamedStyles().ContainsKey(key))
                        this.pathDrawer.GetShapeTransformer().GetNamedStyles().Add(key, child);
                }
            }
        }
        catch (Exception ex)
        {
        }
    }

    /// <summary>
    /// The scale is reset before parsing. Locale data is collected before PropagateAttributes
    /// because that pass looks entries up in the table, and the zero constraint keeps declared size
    /// attributes as written. gomh may set size through its ref argument.
    /// </summary>
    public SizeF MeasureDocument(string url)
    {
        DocumentLayout.scaleFactor = 1d;
        DefaultSettings2 document = XmlConfigParser.ParseXml(url);
        this.CollectLocaleData(document.Owner, false);
        StyledElement3 root = new StyledElement3();
        SizeF size = new SizeF(0.0f, 0.0f);
        this.PropagateAttributes(document.Owner, size, false);
        this.CollectStyleSheets(document.Owner);
        this.gomh(document.Owner, root, ref size);
        // The result is returned directly only when gomh leaves both sides set.
        if (size.Width != 0.0f && size.Height != 0.0f)
            return size;
        // Missing sides come from the Right and Bottom of the laid-out tree's bounds, so the
        // offset from the origin counts. A box at x 20 with width 100 gives a width of 120, and a
        // size of (300, 0) with a bounds bottom of 80 returns (300, 80).
        RectangleF bounds = new BoundsCalculator2().MeasureBounds(root);
        if (size.Width == 0.0f)
            size.Width = bounds.Right;
        if (size.Height == 0.0f)
            size.Height = bounds.Bottom;
        return size;
    }

    public SizeF GetPageSize() => this.pageSize;

    public void SetPageSize(SizeF viewport) => this.pageSize = viewport;

    /// <summary>
    /// Lays out a definition under a fresh StyledElement3, wraps it in an ElementNode6 named by the
    /// node's identifier and caches it. Dictionary.Add throws on a repeated name, so callers check
    /// referenceBoxes first, as LayoutNode does.
    /// </summary>
    private ElementNode6 CreateReferenceBox(TreeNode9 node, SizeF size)
    {
        StyledElement3 box = new StyledElement3();
        this.gomh(node, box, ref size);
        string str = node.Attributes[StringDecoder2.GetString(1580718051)];
        ElementNode6 layoutBox = new ElementNode6(Array.Empty<Node5>());
        layoutBox.SetSpacing(new NodeKind?(new NodeKind()));
        layoutBox.SetName(str);
        layoutBox.AddChild(box);
        this.referenceBoxes.Add(str, layoutBox);
        return layoutBox;
    }

    /// <summary>
    /// Returns false, which makes LayoutNode skip the node, only when the entries attribute has an
    /// entry with one key whose value contains none of three fixed substrings; a node without the
    /// attribute returns true.
    /// </summary>
    private bool IsBlockLevel(TreeNode9 node)
    {
        if (!node.Attributes.ContainsKey(StringDecoder2.GetString(1580698838)))
            return true;
        foreach (string str in node.Attributes[StringDecoder2.GetString(1580698838)].ToString().Split(new string[1]
        {
            StringDecoder2.GetString(1580697006)
        }, StringSplitOptions.RemoveEmptyEntries))
        {
            string[] strArray = str.Split(new string[1]
            {
                StringDecoder2.GetString(1580706436)
            }, StringSplitOptions.RemoveEmptyEntries);
            string key = strArray[0].Trim();
            string str1 = string.Empty;
            if (strArray.Length > 1)
                str1 = strArray[1].Trim();
            if (key == StringDecoder2.GetString(1580438140) && !str1.Contains(StringDecoder2.GetString(1580467970)) && !str1.Contains(StringDecoder2.GetString(1580720069)) && !str1.Contains(StringDecoder2.GetString(1580451727)))
                return false;
        }
        return true;
    }

    /// <summary>
    /// Lays out one node into parent by dispatching on the node name; phone reaches only
    /// RenderShape and the recursive calls here.
    /// </summary>
    internal void LayoutNode(
      TreeNode9 node,
      StyledElement3 parent,
      SizeF maxConstraints,
      bool ignoreImgDimentions,
      bool phone)
    {
        try
        {
            // Registration happens before the IsBlockLevel check, so a skipped node can still be
            // referenced later. Replace removes every occurrence of the prefix, not just the
            // first, and an existing name is kept.
            if (node.Attributes.ContainsKey(StringDecoder2.GetString(1580718051)))
            {
                string str1;
                if (!this.pathDrawer.GetShapeTransformer().GetNamedStyles().ContainsKey(str1 = node.Attributes[StringDecoder2.GetString(1580718051)].ToString().Replace(StringDecoder2.GetString(1580711850), string.Empty)))
                    this.pathDrawer.GetShapeTransformer().GetNamedStyles().Add(str1, node);
            }
            if (!this.IsBlockLevel(node))
                return;
            // A referenced box is taken from the cache, or built once from the named styles. When
            // one is found it sits inside a read-only wrapper, and the wrapper becomes the parent
            // for the rest of this node's output.
            if (node.Attributes.ContainsKey(StringDecoder2.GetString(1580669385)))
            {
                string str = this.pathDrawer.ExtractId(node.Attributes[StringDecoder2.GetString(1580669385)].ToString());
                ElementNode6 layoutBox;
                TreeNode9 definition;
                if (!this.referenceBoxes.TryGetValue(str, out layoutBox) && this.pathDrawer.GetShapeTransformer().GetNamedStyles().TryGetValue(str, out definition))
                    layoutBox = this.CreateReferenceBox(definition, maxConstraints);
                if (layoutBox != null)
                {
                    StyledElement3 wrapper = new StyledElement3();
                    wrapper.SetReadOnly(true);
                    wrapper.AddChild(layoutBox);
                    parent.AddChild(wrapper);
                    parent = wrapper;
                }
            }
            string name = node.dnac;
            if (name == StringDecoder2.GetString(1580565531))
                this.HandleEmptyNode(node);
            else if (name == StringDecoder2.GetString(1580584386))
                this.pathDrawer.RenderGeometry(node, parent, maxConstraints, ignoreImgDimentions);
            else if (name == StringDecoder2.GetString(1580665779))
            {
                // Children of the kind that RenderElement handles below are skipped inside this
                // group.
                foreach (TreeNode9 child in node.GetChildren())
                {
                    if (child.dnac != StringDecoder2.GetString(1580455488))
                        this.LayoutNode(child, parent, maxConstraints, ignoreImgDimentions, phone);
                }
            }
            else if (name == StringDecoder2.GetString(1580454141))
                this.pathDrawer.RenderSimpleShape(node, parent, maxConstraints);
            else if (name == StringDecoder2.GetString(1580374483))
                this.pathDrawer.RenderWithDecorators(node, parent, maxConstraints, true);
            else if (name == StringDecoder2.GetString(1580837297))
            {
                // The text renderer is chosen by the parent's kind; the two checks are separate,
                // and a parent that matches neither produces no output.
                if (node.Parent.dnac == StringDecoder2.GetString(1580669769) || node.Parent.dnac == StringDecoder2.GetString(1580320404))
                    this.textLayout.RenderText(node, parent, maxConstraints);
                if (node.Parent.dnac == StringDecoder2.GetString(1580374518))
                    this.textLayout.datm(node, parent, maxConstraints);
            }
            else if (name == StringDecoder2.GetString(1580697464))
                this.pathDrawer.RenderViewBox(node, parent, maxConstraints);
            else if (name == StringDecoder2.GetString(1580455488))
                this.pathDrawer.RenderElement(node, parent, maxConstraints);
            else if (name == StringDecoder2.GetString(1580453923))
                this.pathDrawer.RenderShape(node, parent, maxConstraints, phone);
            else if (name == StringDecoder2.GetString(1580669769))
            {
                // The running offset is set to 0 before the metrics are read, so offsets from an
                // earlier node of this kind do not carry into this one.
                this.textLayout.SetRunningOffset(0.0f);
                this.textLayout.ReadLayoutMetrics(node, maxConstraints);
            }
            else if (name == StringDecoder2.GetString(1580320404))
                this.textLayout.RenderMappedGlyph(node, parent, maxConstraints);
            else if (name == StringDecoder2.GetString(1580374497))
                this.pathDrawer.RenderWithDecorators(node, parent, maxConstraints, false);
            else if (name == StringDecoder2.GetString(1580688911))
                this.gomq(node, parent, maxConstraints);
            else if (name == StringDecoder2.GetString(1580374946))
                this.ProcessEmbeddedImage(node);
            else if (name == StringDecoder2.GetString(1580374556))
                this.LayoutReference(node, parent, maxConstraints, true);
        }
        catch (Exception ex)
        {
        }
    }

    /// <summary>
    /// Copies only keys the source has and the destination lacks: with a source of {a:1, b:2} and a
    /// destination of {b:5}, the destination ends as {b:5, a:1}.
    /// </summary>
    private void CopyAttributes(TreeNode9 srcf, TreeNode9 destf, string[] keys)
    {
        foreach (string key in keys)
        {
            if (srcf.Attributes.ContainsKey(key) && !destf.Attributes.ContainsKey(key))
                destf.Attributes.Add(key, srcf.Attributes[key]);
        }
    }

    /// <summary>
    /// The first pass registers every named child so the second pass can resolve forward
    /// references. A repeated name replaces the earlier entry.
    /// </summary>
    private void LayoutNamedGroup(TreeNode9 group, StyledElement3 parent, SizeF maxConstraints)
    {
        for (int index = 0; index < group.GetChildren().Count; ++index)
        {
            TreeNode9 child = group.GetChildren()[index];
            if (child.Attributes.ContainsKey(StringDecoder2.GetString(1580435231)))
            {
                // Children of this kind first take the four attributes from the group where they
                // lack them, so a group-level value acts as their default.
                if (child.dnac == StringDecoder2.GetString(1580374796))
                    this.CopyAttributes(group, child, new string[4]
                    {
                        StringDecoder2.GetString(1580719855),
                        StringDecoder2.GetString(1580719866),
                        StringDecoder2.GetString(1580724628),
                        StringDecoder2.GetString(1580725828)
                    });
                this.namedNodes[child.Attributes[StringDecoder2.GetString(1580435231)]] = child;
            }
        }
        for (int index = 0; index < group.GetChildren().Count; ++index)
        {
            TreeNode9 child = group.GetChildren()[index];
            if (child.dnac == StringDecoder2.GetString(1580374116))
                this.LayoutOption(child, parent, maxConstraints);
        }
    }

    /// <summary>
    /// Resolves up to two references to named nodes, passing each target to gomq in turn. Example:
    /// with the counter at 0 and both attributes present, the first raises it to 1, and the second
    /// stamps 1 on its target's dnam and raises it to 2.
    /// </summary>
    private void LayoutOption(TreeNode9 option, StyledElement3 parent, SizeF maxConstraints)
    {
        if (option.Attributes.ContainsKey(StringDecoder2.GetString(1580723035)) && this.namedNodes.ContainsKey(option.Attributes[StringDecoder2.GetString(1580723035)]))
        {
            TreeNode9 target = this.namedNodes[option.Attributes[StringDecoder2.GetString(1580723035)].ToString()];
            // Each reference sets its own value on the target, also when a target is reached twice.
            if (option.Attributes.ContainsKey(StringDecoder2.GetString(1580437470)))
                target.Attributes[StringDecoder2.GetString(1580437470)] = option.Attributes[StringDecoder2.GetString(1580437470)].ToString();
            ++this.orderCounter;
            this.gomq(target, parent, maxConstraints);
        }
        if (option.Attributes.ContainsKey(StringDecoder2.GetString(1580390038)) && this.namedNodes.ContainsKey(option.Attributes[StringDecoder2.GetString(1580390038)]))
        {
            TreeNode9 target = this.namedNodes[option.Attributes[StringDecoder2.GetString(1580390038)].ToString()];
            if (option.Attributes.ContainsKey(StringDecoder2.GetString(1580437470)))
                target.Attributes[StringDecoder2.GetString(1580437470)] = option.Attributes[StringDecoder2.GetString(1580437470)].ToString();
            target.dnam = this.orderCounter;
            ++this.orderCounter;
            this.gomq(target, parent, maxConstraints);
        }
    }

    /// <summary>
    /// Lays out the named style that the reference attribute points to, with ignoreImgDimentions
    /// false and phone true, then lays out the group named by a second attribute.
    /// </summary>
    internal void LayoutReference(TreeNode9 node, StyledElement3 parent, SizeF maxConstraints, bool ignoreImgDimentions)
    {
        try
        {
            // Without the reference attribute the key stays empty, and only a named style stored
            // under an empty name would match it.
            string key = string.Empty;
            if (node.Attributes.ContainsKey(StringDecoder2.GetString(1580336679)))
                key = node.Attributes[StringDecoder2.GetString(1580336679)].ToString().Replace(StringDecoder2.GetString(1580711850), string.Empty);
            if (this.pathDrawer.GetShapeTransformer().GetNamedStyles().ContainsKey(key))
            {
                TreeNode9 definition = this.pathDrawer.GetShapeTransformer().GetNamedStyles()[key];
                this.LayoutNode(definition, parent, maxConstraints, false, true);
            }
            if (!node.Attributes.ContainsKey(StringDecoder2.GetString(1580726249)))
                return;
            string key1 = this.pathDrawer.ExtractId(node.Attributes[StringDecoder2.GetString(1580726249)].ToString());
            // The group id must already be a named style; otherwise the indexer throws and the
            // call ends without laying out the group.
            this.LayoutNamedGroup(this.pathDrawer.GetShapeTransformer().GetNamedStyles()[key1], parent, maxConstraints);
        }
        catch (Exception ex)
        {
        }
    }

    internal void HandleEmptyNode(TreeNode9 node)
    {
    }

    /// <summary>
    /// Reads the pixel size of encoded image data by loading it into a Bitmap; the using block
    /// disposes the image once both values are copied out.
    /// </summary>
    private static void ReadImageSize(byte[] data, ref float fltImgWidth, ref float fltImgHeight)
    {
        using (Image image = new Bitmap(new MemoryStream(data)))
        {
            fltImgWidth = image.Width;
            fltImgHeight = image.Height;
        }
    }

    internal void ProcessEmbeddedImage(TreeNode9 node)
    {
        try
        {
            if (!node.Attributes.ContainsKey(StringDecoder2.GetString(1580387160)))
                return;
            string source = node.Attributes[StringDecoder2.GetString(1580387160)].ToString();
        }
        catch (Exception ex)
        {
        }
    }

    /// <summary>
    /// The four replacements run in the order written, each turning one fixed sequence into
    /// Environment.NewLine.
    /// </summary>
    internal string NormalizeLineBreaks(string text)
    {
        return text.Replace(StringDecoder2.GetString(1580694430), Environment.NewLine).Replace(StringDecoder2.GetString(1580706482), Environment.NewLine).Replace(StringDecoder2.GetString(1580706464), Environment.NewLine).Replace(StringDecoder2.GetString(1580709212), Environment.NewLine);
    }
}
