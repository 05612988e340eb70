/*
 * Converts a parsed document's node tree into a tree of drawing elements and sizes the resulting
 * canvas to a requested pixel size. Each entry point loads or receives a ParsedDocument and runs a
 * fixed series of passes over its root node. The passes register shape children and referenced
 * nodes with the layout engine and path renderer, parse master entries, cascade template and
 * inherited attributes down to children, load reference lists and fill schema defaults.
 * LayoutChild then walks the tree and dispatches each node by its text to the path renderer, the
 * layout engine or image rendering. Later passes read tables that earlier ones fill, and these
 * tables persist on the instance between calls, so the order of the passes matters. Finally the
 * root's transform is translated and scaled so that the content bounds, or the page size, fit the
 * requested size.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.IO;
using System.Text;

/// <summary>
/// Renders a parsed drawing document into a drawing element tree.
/// </summary>
internal sealed class DocumentRenderer2 : ObjectBase, IDisposable
{
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static float DefaultPointSize = 10.0f;
    /// <summary>
    /// Running counter used by RenderConnection: it is bumped once per connected block that is
    /// drawn, and its current value is stamped on each "to" block. It is never reset, so numbering
    /// continues across documents rendered by the same instance.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private int connectionIndex;
    /// <summary>
    /// Maps a BlockID string to its block node. RenderBlocks fills it and RenderConnection reads
    /// it. It is never cleared.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private Hashtable blocks = new Hashtable();
    /// <summary>
    /// One converter instance is shared by the transform parser, the path renderer, the layout
    /// engine and this class, so state set on it (for example through aimt and aimu in LayoutChild)
    /// is seen by all of them.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private UnitConverter unitConverter;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private TransformParser transformParser;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private SvgPathRenderer pathRenderer;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private LayoutEngine layoutEngine;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private ResourceTable resourceTable;
    /// <summary>
    /// Used for every image and resource load in this class. The second constructor replaces it
    /// after this() has already run.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private IResourceProvider resourceProvider = new DataUriImageLoader();
    /// <summary>
    /// Maps the ID of a style container (StyleProp, Layer or Ref), with its leading underscore
    /// removed, to that node's attribute table. ApplyInheritedAttributes consults it for nodes that
    /// carry a WTRef.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private Hashtable templateAttributes = new Hashtable();
    /// <summary>
    /// Schema lists returned by SchemaLoader.aqnl, cached under the schema name the loader reports.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private Hashtable schemaCache;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private string documentKey;
    /// <summary>
    /// Holds the key-value text gathered from every Master node by ParseMasterEntries.
    /// ApplyInheritedAttributes queries it for each node's Cell attribute.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private KeyValueStore masterEntries = new KeyValueStore();
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private static string attributeNames = "\t\t \t \n \r";

    /// <summary>
    /// Only read and written through GetDocumentSize and SetDocumentSize. No rendering method here
    /// consults it.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private SizeF documentSize = SizeF.Empty;
    /// <summary>
    /// Filled by LoadMasterReferences and handed to the layout engine at construction, so entries
    /// loaded later are visible to that same engine instance.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly LocaleDictionary localeDictionary;

    /// <summary>
    /// Default constructor method.
    /// </summary>
    public DocumentRenderer2()
    {
        // Construction order follows the dependencies: the unit converter comes first because the
        // transform parser, the path renderer and the layout engine all take it, and the layout
        // engine comes last because it also needs the path renderer and the locale dictionary.
        this.resourceTable = new ResourceTable();
        this.unitConverter = new UnitConverter();
        this.transformParser = new TransformParser(this.unitConverter);
        this.pathRenderer = new SvgPathRenderer(this, this.unitConverter, this.transformParser);
        this.localeDictionary = new LocaleDictionary();
        this.layoutEngine = new LayoutEngine(this.pathRenderer, this.unitConverter, this.transformParser, this.resourceProvider, this.resourceTable, this.localeDictionary);
        this.schemaCache = new Hashtable();
    }

    /// <summary>
    /// Constructor with a resource provider.
    /// </summary>
    /// <param name="provider">Resource provider</param>
    public DocumentRenderer2(IResourceProvider provider)
        : this()
    {
        // The LayoutEngine constructor received the default DataUriImageLoader, because this()
        // runs before this assignment. Only calls made through this field see the supplied
        // provider.
        this.resourceProvider = provider;
    }

    /// <summary>
    /// Returns current page size.
    /// </summary>
    public SizeF GetDocumentSize()
    {
        return this.documentSize;
    }

    /// <summary>
    /// Set Current Page Size
    /// </summary>
    /// <param name="size">SizeF</param>
    public void SetDocumentSize(SizeF size)
    {
        this.documentSize = size;
    }

    /// <summary>
    /// Depth-first walk. At every node whose text is exactly "Shape", its direct children are
    /// registered first, and the walk then continues into all children, including the Shape's own,
    /// so nested Shapes are registered too.
    /// </summary>
    private void CollectShapes(StyledNode node)
    {
        if (node.GetText() == "Shape")
        {
            this.RegisterShapeChildren(node);
        }
        foreach (object key in node.GetChildren().Keys)
        {
            StyledNode child = (StyledNode)node.GetChildren()[key];
            this.CollectShapes(child);
        }
    }

    /// <summary>
    /// At each "Master" node, the captions of its direct children are concatenated in key order
    /// with no separator and parsed in one ParseEntries call. For example, captions "A:1;" and
    /// "B:2;" give "A:1;B:2;". The walk then recurses into every child, so Masters nested at any
    /// depth are included. The flag is only passed along.
    /// </summary>
    private void ParseMasterEntries(StyledNode node, bool flag)
    {
        if (node.GetText() == "Master")
        {
            string entries = string.Empty;
            foreach (object key in node.GetChildren().Keys)
            {
                StyledNode child = (StyledNode)node.GetChildren()[key];
                entries = entries + child.GetCaption();
            }

            this.masterEntries.ParseEntries(entries);
        }
        foreach (object key in node.GetChildren().Keys)
        {
            StyledNode child = (StyledNode)node.GetChildren()[key];
            this.ParseMasterEntries(child, flag);
        }
    }

    /// <summary>
    /// Descends only through nodes whose text is neither "Master" nor "Stylesheet"; the children of
    /// those two kinds are not visited. A Stylesheet of Type "Table" at Location "TableCellStyles"
    /// with an Rid has that Rid loaded through the resource provider.
    /// </summary>
    private void ScanStylesheets(StyledNode node)
    {
        if (node.GetText() == "Master")
        {
            StringBuilder text = new StringBuilder();
            foreach (object key in node.GetChildren().Keys)
            {
                text.Append(((StyledNode)node.GetChildren()[key]).GetCaption());
            }
        }
        else if (node.GetText() == "Stylesheet")
        {
            if (node.GetAttributes().ContainsKey("Type") && (string)node.GetAttributes()["Type"] == "Table" && node.GetAttributes().ContainsKey("Location") && (string)node.GetAttributes()["Location"] == "TableCellStyles" && node.GetAttributes().ContainsKey("Rid"))
            {
                LoadedResource resource = this.resourceProvider.LoadImage(this, new MessageEventArgs((string)node.GetAttributes()["Rid"]));
                Encoding.ASCII.GetString(resource.atpv());
            }
        }
        else
        {
            foreach (object key in node.GetChildren().Keys)
            {
                StyledNode child = (StyledNode)node.GetChildren()[key];
                if (child != null)
                {
                    this.ScanStylesheets(child);
                }
            }
        }
    }

    /// <summary>
    /// Cascades attributes down the tree in preorder. A node's own values are settled first, then
    /// pushed into its children by PropagateAttribute, and only then does the recursion run. Values
    /// a parent pushes into a child are therefore pushed further to the grandchildren when the
    /// child is processed.
    /// </summary>
    private void ApplyInheritedAttributes(StyledNode node, bool overwrite)
    {
        // A Shape returns before the recursion, so its whole subtree is left untouched by this
        // pass.
        if (node.GetText() == "Shape")
        {
            return;
        }

        string key = string.Empty;
        string value = string.Empty;

        // Registration happens before the node's children are visited. A WTRef can only find a
        // template from a node already visited in this preorder walk, or from an earlier call.
        if (node.GetAttributes().ContainsKey("ID"))
        {
            string id = node.GetAttributes()["ID"].ToString();
            if (this.IsStyleContainer(node.GetText()) && id.StartsWith("_") == true)
            {
                // Only the single leading underscore is dropped, so "_12" is stored as "12".
                id = id.Remove(0, 1);
                this.templateAttributes[id] = node.GetAttributes();
            }
        }

        // Template values fill gaps only; any key the node already has keeps its own value.
        if (node.GetAttributes().ContainsKey("WTRef"))
        {
            string reference = node.GetAttributes()["WTRef"].ToString();
            if (this.templateAttributes.ContainsKey(reference))
            {
                Hashtable template = (Hashtable)this.templateAttributes[reference];
                foreach (object templateKey in template.Keys)
                {
                    string templateValue = (string)template[templateKey];
                    if (!node.GetAttributes().ContainsKey(templateKey.ToString()))
                    {
                        node.GetAttributes()[templateKey.ToString()] = templateValue;
                    }
                }
            }
        }

        // The CharColorValue and CharSizeValue copies are what PropagateAttribute forces onto
        // children, whatever the overwrite flag says.
        if (node.GetAttributes().ContainsKey("CharColor") && this.IsStyleContainer(node.GetText()))
        {
            node.GetAttributes()["CharColorValue"] = node.GetAttributes()["CharColor"].ToString();
        }

        if (node.GetAttributes().ContainsKey("CharSize") && this.IsStyleContainer(node.GetText()))
        {
            node.GetAttributes()["CharSizeValue"] = node.GetAttributes()["CharSize"].ToString();
        }
        if ((node.GetText() == "XForm1D") && !node.GetAttributes().ContainsKey("WTRef") && !node.GetAttributes().ContainsKey("Size") &&
            node.GetAttributes().ContainsKey("Color") == false)
        {
            node.GetAttributes().Add("Size", "FF000000");
        }
        // The Cell value is looked up in masterEntries, and the result is split into "key:value"
        // pairs on ";" and ":". Pieces with fewer than two parts are ignored. For example,
        // "A:1;B:2" sets A to "1" and B to "2" when they are missing, and any of those names that
        // ContainsText finds in attributeNames is also pushed to the children.
        if (node.GetAttributes().ContainsKey("Cell"))
        {
            string[] entries = GeometryHelper.SplitTextByDelimiters(this.masterEntries.FindMatchingValues((string)node.GetAttributes()["Cell"]), new string[] { ";" });
            foreach (string str in entries)
            {
                string[] strArray = GeometryHelper.SplitTextByDelimiters(str, new string[] { ":" });
                if (strArray.Length >= 2)
                {
                    key = strArray[0].Trim();
                    value = strArray[1].Trim();
                    if (!node.GetAttributes().Contains(key))
                    {
                        node.GetAttributes()[key] = value;
                    }
                    if (BinaryHelpers.ContainsText(attributeNames, "" + key + "", true))
                    {
                        PropagateAttribute(node, key, value, overwrite);
                    }
                }
            }
        }
        // PropagateAttribute writes only to the children's tables, so this node's table is not
        // changed while its keys are being enumerated. A "Master" attribute is not pushed as a
        // whole. Its "key:value" pairs are unpacked, and each listed key is pushed separately
        // without being stored on this node.
        foreach (object attributeKey in node.GetAttributes().Keys)
        {
            key = attributeKey.ToString();
            value = (string)node.GetAttributes()[attributeKey];
            if (key == "Master")
            {
                string[] strArray2 =
                    GeometryHelper.SplitTextByDelimiters(value, new string[] { ";" });
                foreach (string str2 in strArray2)
                {
                    string[] strArray3 = GeometryHelper.SplitTextByDelimiters(str2, new string[] { ":" });
                    if (strArray3.Length >= 2)
                    {
                        key = strArray3[0].Trim();
                        value = strArray3[1].Trim();
                        if (BinaryHelpers.ContainsText(attributeNames, "" + key + "", true))
                        {
                            PropagateAttribute(node, key, value, overwrite);
                        }
                    }
                }
            }
            else if (BinaryHelpers.ContainsText(attributeNames, "" + key + "", true))
            {
                PropagateAttribute(node, key, value, overwrite);
            }
        }
        // Recursing after propagation is what makes the cascade reach every level below this node.
        foreach (object childKey in node.GetChildren().Keys)
        {
            StyledNode child = (StyledNode)node.GetChildren()[childKey];
            this.ApplyInheritedAttributes(child, overwrite);
        }
    }

    /// <summary>
    /// Applies one parent attribute to every direct child according to the key. Geom is prepended
    /// to the child's existing value. FirstIndent and Bullet only come from certain parent kinds.
    /// NameU is never passed down. All other keys fill gaps, or replace existing values when
    /// overwrite is true.
    /// </summary>
    private static void PropagateAttribute(StyledNode parent, string key, string value, bool overwrite)
    {
        foreach (object childKey in parent.GetChildren().Keys)
        {
            StyledNode child = (StyledNode)parent.GetChildren()[childKey];
            // Parent and child geometry are joined with the parent's first: a parent "A" and a
            // child "B" give the child "A;B". A child without Geom just takes the parent's value.
            if (key == "Geom")
            {
                if (child.GetAttributes().ContainsKey("Geom"))
                {
                    string existing = child.GetAttributes()["Geom"].ToString();
                    child.GetAttributes()[key] = value + ";" + existing;
                    continue;
                }
                child.GetAttributes()[key] = value;
            }
            else if ((key == "FirstIndent") || (key == "Bullet"))
            {
                // Only Layer, StyleProp, Group and MasterPage parents hand down indent and bullet
                // values, and only to children that lack them.
                if (((parent.GetText() == "Layer") || (parent.GetText() == "StyleProp") || (parent.GetText() == "Group") || (parent.GetText() == "MasterPage")) && !child.GetAttributes().ContainsKey(key))
                {
                    child.GetAttributes().Add(key, value);
                }
            }
            else if (!(key == "NameU") && (!child.GetAttributes().ContainsKey(key) || overwrite))
            {
                // With overwrite set, the existing entry is removed first, because Hashtable.Add
                // throws ArgumentException when the key is already present.
                if (overwrite && child.GetAttributes().ContainsKey(key))
                {
                    child.GetAttributes().Remove(key);
                }
                child.GetAttributes().Add(key, value);
            }
            // These two keys are written again after the branch above, so the parent's value
            // replaces the child's even when overwrite is false.
            if (key == "CharColorValue")
            {
                child.GetAttributes()["CharColorValue"] = value;
            }
            if (key == "CharSizeValue")
            {
                child.GetAttributes()["CharSizeValue"] = value;
            }
        }
    }

    /// <summary>
    /// Adds, for every item name in the node's schema, any attribute the node lacks, then recurses
    /// into all children. The cache is read by the node's text but written under the name aqnl
    /// reports, so a cache hit depends on the two being equal.
    /// </summary>
    private void ApplySchemaDefaults(StyledNode node)
    {
        IListProvider schema = new EmptySchema();
        string name = node.GetText();
        Hashtable attributes;
        string schemaName;

        if (!this.schemaCache.ContainsKey(name))
        {
            schema = SchemaLoader.aqnl(node.GetText(), out schemaName);
            if (!this.schemaCache.ContainsKey(schemaName))
            {
                this.schemaCache.Add(schemaName, schema);
            }
        }
        else
        {
            schema = (IListProvider)this.schemaCache[name];
        }

        Hashtable translations = TextTranslations.GetTranslations();
        IList items = schema.GetItems();
        attributes = node.GetAttributes();
        foreach (string item in items)
        {
            if (!attributes.Contains(item))
            {
                // The Hashtable indexer returns null for a name missing from the translations, so
                // such an attribute is added with a null value.
                attributes.Add(item, translations[item]);
            }
        }

        foreach (object key in node.GetChildren().Keys)
        {
            StyledNode child = (StyledNode)node.GetChildren()[key];
            this.ApplySchemaDefaults(child);
        }
    }

    /// <summary>
    /// Sorts the direct children of a Shape into lookup tables. A StyleSheet goes to
    /// layoutEngine.ysi. Masters with a WTRef map that WTRef to each WalkPreference ID.
    /// MasterPageProps go to the path renderer's element table, and any other node with a WTRef
    /// goes to the style applier's aicv table.
    /// </summary>
    private void RegisterShapeChildren(StyledNode node)
    {
        foreach (object key in node.GetChildren().Keys)
        {
            StyledNode child = (StyledNode)node.GetChildren()[key];
            if (child.GetText() == "StyleSheet")
            {
                this.layoutEngine.ysi(child);
            }
            else if (child.GetAttributes().ContainsKey("WTRef") && child.GetText() == "Masters")
            {
                foreach (object preferenceKey in child.GetChildren().Keys)
                {
                    StyledNode preference = (StyledNode)child.GetChildren()[preferenceKey];
                    if (preference.GetText() == "WalkPreference" && preference.GetAttributes().ContainsKey("ID"))
                    {
                        string value = preference.GetAttributes()["ID"].ToString();
                        // Only a leading underscore is stripped here, so "_7" becomes "7".
                        if (value.StartsWith("_") == true)
                        {
                            value = value.Remove(0, 1);
                        }
                        // Only the first WalkPreference found for a WTRef is kept; later ones are
                        // ignored.
                        if (!this.layoutEngine.ysh().ContainsKey(child.GetAttributes()["WTRef"].ToString()))
                        {
                            this.layoutEngine.ysh().Add(child.GetAttributes()["WTRef"].ToString(), value);
                        }
                    }
                }
            }
            else if (child.GetAttributes().ContainsKey("WTRef"))
            {
                if (child.GetText() == "MasterPageProps")
                {
                    // Hashtable.Add throws ArgumentException if the same WTRef is already in the
                    // table, whether from this Shape or from an earlier one.
                    this.pathRenderer.GetElementsById().Add(child.GetAttributes()["WTRef"].ToString(), child);
                }
                else
                {
                    this.pathRenderer.GetStyleApplier().aicv().Add(child.GetAttributes()["WTRef"].ToString(), child);
                }
            }
        }
    }

    /// <summary>
    /// Render to an image.
    /// </summary>
    /// <param name="path">file path</param>
    /// <param name="fromFile">whether the path names a file</param>
    /// <param name="size">image size</param>
    /// <returns>Image</returns>
    public SizedElement LoadDocument(string path, bool fromFile, Size size)
    {
        // Parses the document from the path, or from the path's content when fromFile is false,
        // and passes the outcome straight to BuildImage, which returns null for a null document or
        // empty content.
        ParsedDocument document = DocumentFactory.azgx(path, fromFile);

        if (fromFile && path != null && string.Empty != path)
        {
            // For a file, the document is given the file name and the directory name. For a bare
            // name such as "a.vsd", Path.GetDirectoryName returns an empty string.
            document.beug(Path.GetFileName(path));
            document.beuf(Path.GetDirectoryName(path));
        }
        return this.BuildImage(document, size);
    }

    /// <summary>
    /// Render to an image.
    /// </summary>
    /// <param name="data">file bytes</param>
    /// <param name="size">image size</param>
    /// <returns>Image</returns>
    public SizedElement LoadDocumentFromBytes(byte[] data, Size size)
    {
        // Returns null when nothing was drawn, that is, when RenderPage reports empty content
        // bounds or a null document.
        ParsedDocument document = DocumentFactory.azgx(data);
        SizedElement canvas = new SizedElement();
        DrawingElement root = new DrawingElement();
        if (!this.RenderPage(canvas, root, document, size))
        {
            canvas = null;
        }
        return canvas;
    }

    /// <summary>
    /// Render to a drawing tree.
    /// </summary>
    /// <param name="data">file bytes</param>
    /// <param name="size">image size</param>
    /// <returns>root drawing element</returns>
    internal DrawingElement CreateRenderTree(byte[] data, Size size)
    {
        // Same pipeline as LoadDocumentFromBytes, but it returns the root of the drawing tree
        // instead of the canvas, and null when nothing was drawn.
        ParsedDocument document = DocumentFactory.azgx(data);
        SizedElement canvas = new SizedElement();
        DrawingElement root = new DrawingElement();
        if (!this.RenderPage(canvas, root, document, size))
        {
            root = null;
        }
        return root;
    }

    /// <summary>
    /// Render to an image.
    /// </summary>
    /// <param name="canvas">image</param>
    /// <param name="root">drawing tree</param>
    /// <param name="document">document page</param>
    /// <param name="size">image size</param>
    /// <returns>true when something was drawn</returns>
    internal bool RenderPage(SizedElement canvas, DrawingElement root, ParsedDocument document, Size size)
    {
        // A null document returns false before any pass runs. Empty content bounds also give
        // false, but ScaleCanvas still runs and attaches the root to the canvas first.
        bool result = true;
        if (document == null)
        {
            return false;
        }
        SizeF pageSize = new SizeF(0.0f, 0.0f);
        RectangleF bounds = new RectangleF();
        this.PrepareDocument(document, root, ref pageSize, ref bounds);
        if (bounds.Width == 0.0f || bounds.Height == 0.0f)
        {
            result = false;
        }
        this.ScaleCanvas(canvas, root, pageSize, bounds, size);
        return result;
    }

    /// <summary>
    /// Runs the passes in the order their data needs. Shape registration and master entries come
    /// before attribute inheritance, which reads masterEntries. Inheritance and schema defaults
    /// must be complete before LayoutRoot, which reads the attributes they set and the tables that
    /// CollectShapes filled.
    /// </summary>
    internal void PrepareDocument(ParsedDocument document, DrawingElement root, ref SizeF pageSize, ref RectangleF bounds)
    {
        this.documentKey = document.beuk();
        this.CollectShapes(document.beuf());
        this.ParseMasterEntries(document.beuf(), false);
        this.ApplyInheritedAttributes(document.beuf(), false);
        this.ScanStylesheets(document.beuf());
        this.LoadMasterReferences(document.beuf(), document.beuk());
        this.ApplySchemaDefaults(document.beuf());
        this.LayoutRoot(document.beuf(), root, ref pageSize, ref bounds);
    }

    /// <summary>
    /// Fits the drawing to the requested size. A negative width or height means natural size. When
    /// pageSize has a zero side, the content bounds are used: the root is shifted so the bounds'
    /// top-left lands at the origin and, if a size was given, scaled to it. Otherwise the page size
    /// is the reference and only scaling is applied.
    /// </summary>
    internal void ScaleCanvas(SizedElement canvas, DrawingElement root, SizeF pageSize, RectangleF bounds, Size size)
    {

        if (pageSize.Width == 0.0f || pageSize.Height == 0.0f)
        {
            if (root.GetTransform() == null)
            {
                root.SetTransform(new Matrix());
            }
            if (size.Width < 0 || size.Height < 0)
            {
                canvas.SetSize(bounds.Size);
                // With MatrixOrder.Append the translation comes before any later scale, so it is
                // expressed in unscaled units.
                root.GetTransform().Translate(-bounds.X, -bounds.Y, MatrixOrder.Append);

            }
            else
            {
                float width = (float)UnitConverter2.PixelsToPoints((double)size.Width);
                float height = (float)UnitConverter2.PixelsToPoints((double)size.Height);
                canvas.SetSize(new SizeF(width, height));
                // Example: if the requested size converts to 150 × 75 points and the bounds are
                // 100 × 50 at (10, 20), the root is shifted by (−10, −20) and then scaled by 1.5
                // on each axis. A width or height of 0 is not negative, so it gives a zero scale
                // on that axis.
                float scaleX = width / bounds.Width;
                float scaleY = height / bounds.Height;

                root.GetTransform().Translate(-bounds.X, -bounds.Y, MatrixOrder.Append);
                root.GetTransform().Scale(scaleX, scaleY, MatrixOrder.Append);
            }
        }
        else
        {
            if (size.Width < 0 || size.Height < 0)
            {
                // At natural page size no transform is created or changed, so the content keeps
                // its page coordinates.
                canvas.SetSize(pageSize);
            }
            else
            {
                float scaleX = 1f, scaleY = 1f;
                float width = (float)UnitConverter2.PixelsToPoints((double)size.Width);
                float height = (float)UnitConverter2.PixelsToPoints((double)size.Height);
                canvas.SetSize(new SizeF(width, height));
                // Example: a page of 200 × 100 points drawn into a size that converts to 100 × 100
                // points is scaled by 0.5 horizontally and 1 vertically, so the aspect ratio is
                // not preserved.
                scaleX = width / pageSize.Width;
                scaleY = height / pageSize.Height;

                if (root.GetTransform() == null)
                {
                    root.SetTransform(new Matrix());
                }
                root.GetTransform().Scale(scaleX, scaleY, MatrixOrder.Append);
            }
        }
        canvas.ahqk(root);
    }


    /// <summary>
    /// Render to image.
    /// </summary>
    /// <param name="document">parsed document</param>
    /// <param name="size">Image Size</param>
    /// <returns>Image</returns>
    public SizedElement BuildImage(ParsedDocument document, Size size)
    {

        // Performs the same passes as PrepareDocument, in the same order, and the same sizing as
        // ScaleCanvas. Unlike RenderPage, it returns null before building any image when the
        // content bounds are empty, and it creates the image with its size instead of resizing an
        // existing one.
        if (document == null)
        {
            return null;
        }

        this.documentKey = document.beuk();
        this.CollectShapes(document.beuf());
        this.ParseMasterEntries(document.beuf(), false);
        DrawingElement root = new DrawingElement();
        SizeF pageSize = new SizeF(0.0f, 0.0f);
        RectangleF bounds = new RectangleF();
        this.ApplyInheritedAttributes(document.beuf(), false);
        this.ScanStylesheets(document.beuf());
        this.LoadMasterReferences(document.beuf(), document.beuk());
        this.ApplySchemaDefaults(document.beuf());
        this.LayoutRoot(document.beuf(), root, ref pageSize, ref bounds);
        if (bounds.Width == 0.0f || bounds.Height == 0.0f)
        {
            return null;
        }


        SizedElement image = null;

        // Sizing follows the same two modes as ScaleCanvas: fit the content bounds when the page
        // size has a zero side, otherwise scale relative to the page size.
        if (pageSize.Width == 0.0f || pageSize.Height == 0.0f)
        {
            if (root.GetTransform() == null)
            {
                root.SetTransform(new Matrix());
            }
            if (size.Width < 0 || size.Height < 0)
            {
                image = new SizedElement(bounds.Width, bounds.Height);
                root.GetTransform().Translate(-bounds.X, -bounds.Y, MatrixOrder.Append);

            }
            else
            {
                float width = (float)UnitConverter2.PixelsToPoints((double)size.Width);
                float height = (float)UnitConverter2.PixelsToPoints((double)size.Height);
                image = new SizedElement(width, height);
                float scaleX = width / bounds.Width;
                float scaleY = height / bounds.Height;

                root.GetTransform().Translate(-bounds.X, -bounds.Y, MatrixOrder.Append);
                root.GetTransform().Scale(scaleX, scaleY, MatrixOrder.Append);
            }
        }
        else
        {
            if (size.Width < 0 || size.Height < 0)
            {
                image = new SizedElement(pageSize.Width, pageSize.Height);
            }
            else
            {
                float scaleX = 1f, scaleY = 1f;
                float width = (float)UnitConverter2.PixelsToPoints((double)size.Width);
                float height = (float)UnitConverter2.PixelsToPoints((double)size.Height);
                image = new SizedElement(width, height);
                scaleX = width / pageSize.Width;
                scaleY = height / pageSize.Height;

                if (root.GetTransform() == null)
                {
                    root.SetTransform(new Matrix());
                }
                root.GetTransform().Scale(scaleX, scaleY, MatrixOrder.Append);
            }
        }
        image.ahqk(root);
        return image;
    }

    /// <summary>
    /// Looks for "Master" nodes among the descendants of the given node; the starting node itself
    /// is not checked. Each of their children whose trimmed caption contains "nvshapequick", in any
    /// letter case, has its caption parsed into localeDictionary under the document key. The
    /// recursion also visits the children of a Master.
    /// </summary>
    private void LoadMasterReferences(StyledNode node, string key)
    {
        foreach (object childKey in node.GetChildren().Keys)
        {
            StyledNode child = (StyledNode)node.GetChildren()[childKey];
            if (child.GetText() == "Master")
            {
                foreach (object entryKey in child.GetChildren().Keys)
                {
                    StyledNode entry = (StyledNode)child.GetChildren()[entryKey];

                    if (entry.GetCaption().Trim().ToLower().IndexOf("nvshapequick") > -1)
                    {
                        ReferenceListParser.LoadReferences(entry.GetCaption(), key, this.localeDictionary);
                    }

                }
            }
            this.LoadMasterReferences(child, key);
        }
    }

    /// <summary>
    /// The renderer itself is passed as the owner, and every nested call hands the same owner down.
    /// </summary>
    private void LayoutRoot(StyledNode node, DrawingElement element, ref SizeF size, ref RectangleF bounds)
    {
        this.LayoutChild(node, element, ref size, ref bounds, this);
    }

    [BoolFlagAttribute(true)]
    public void LayoutChild(StyledNode node, DrawingElement element, ref SizeF size, ref RectangleF bounds, ObjectBase owner)
    {
        // The Count == 0 test means a StyleProp's Master text is unpacked into overrides only
        // once. Within that single parse, the first value for a key wins.
        if (node.GetText() == "StyleProp" && node.GetAttributes().ContainsKey("Master") && node.GetOverrides().Count == 0)
        {
            string[] entries =
                GeometryHelper.SplitTextByDelimiters(LayoutEngine.ysg(node.GetAttributes()["Master"].ToString()), new string[] { ";" });
            foreach (string str in entries)
            {
                string[] strArray2 = str.Split(new char[] { ':' });
                if (!node.GetOverrides().ContainsKey(strArray2[0].Trim()))
                {
                    node.GetOverrides().Add(strArray2[0].Trim(), strArray2[1].Trim());
                }
            }
            if (node.GetOverrides().ContainsKey("ApplyColor") && node.GetOverrides()["ApplyColor"].ToString() == "1")
            {
                if (node.GetOverrides().ContainsKey("CharColor"))
                {
                    this.unitConverter.ConvertToPoints(node.GetOverrides()["CharColor"].ToString(), "CharColor", node);
                }
                if (node.GetOverrides().ContainsKey("CharSize"))
                {
                    this.unitConverter.ConvertToPoints(node.GetOverrides()["CharSize"].ToString(), "CharSize", node);
                }
            }
        }
        // Children are fetched by integer key from 0 to Count − 1. A template added below goes
        // into the Ref's own children, not this node's, so the loop bounds are unaffected.
        for (int index = 0; index < node.GetChildren().Count; index++)
        {
            bool inherited = false;
            StyledNode child = (StyledNode)node.GetChildren()[index];
            // PageProps children are skipped entirely, along with their subtree.
            if (!(child.GetText() == "PageProps"))
            {
                if (child.GetAttributes().ContainsKey("LocalStyle") &&
                    (Convert.ToString(child.GetAttributes()["LocalStyle"]) == "0") ||
                    (Convert.ToString(child.GetAttributes()["LocalStyle"]) == "1"))
                {
                    continue;
                }
                StyledNode template;
                // A Ref whose ID, with every underscore removed ("_1_2" becomes "12"), names a
                // registered node is replaced by a clone of that node. The original stays
                // unchanged in aicv for later references.
                if (child.GetText() == "Ref" && child.GetAttributes().ContainsKey("ID") &&
                    this.pathRenderer.GetStyleApplier().aicv().ContainsKey(child.GetAttributes()["ID"].ToString().Replace("_", "")))
                {

                    string id = child.GetAttributes()["ID"].ToString().Replace("_", "");
                    template = (StyledNode)((StyledNode)this.pathRenderer.GetStyleApplier().aicv()[id]).Clone();
                    if (template.GetText() == "Foreign" && !template.GetAttributes().ContainsKey("FirstIndent"))
                    {
                        template.GetAttributes().Add("FirstIndent", "0");
                    }
                    if (template.GetText() == "Foreign" && !template.GetAttributes().ContainsKey("Bullet"))
                    {
                        template.GetAttributes().Add("Bullet", "0");
                    }

                    // The clone is also appended as the last child of the Ref, using the current
                    // child count as its key.
                    child.GetChildren().Add(child.GetChildren().Count, template);
                    if (child.GetAttributes().ContainsKey("CharColor") && !child.GetAttributes().ContainsKey("CharColorValue"))
                    {
                        child.GetAttributes().Add("CharColorValue", child.GetAttributes()["CharColor"].ToString());
                    }
                    if (child.GetAttributes().ContainsKey("CharSize") && !child.GetAttributes().ContainsKey("CharSizeValue"))
                    {
                        child.GetAttributes().Add("CharSizeValue", child.GetAttributes()["CharSize"].ToString());
                    }

                    // Indent and bullet are converted to points and then multiplied by GetDpi() /
                    // 72. If GetDpi returns 96, a value of 9 points becomes 12. Both keys are then
                    // removed from the Ref so they do not reach the template in the copy loop
                    // below.
                    float firstIndent = 0;
                    float bullet = 0;
                    if (child.GetAttributes().ContainsKey("FirstIndent"))
                    {
                        firstIndent = this.unitConverter.ConvertToPoints(child.GetAttributes()["FirstIndent"].ToString(), string.Empty, node)
                               * UnitConverter3.GetDpi() / 72.0f;
                        child.GetAttributes().Remove("FirstIndent");
                    }
                    if (child.GetAttributes().ContainsKey("Bullet"))
                    {
                        bullet = this.unitConverter.ConvertToPoints(child.GetAttributes()["Bullet"].ToString(), string.Empty, node)
                               * UnitConverter3.GetDpi() / 72.0f;
                        child.GetAttributes().Remove("Bullet");
                    }
                    // The two values are appended to Geom as "LeftMargin;x;y;". For example, an
                    // indent of 12 and a bullet of 0 give "LeftMargin;12;0;", placed directly
                    // after any existing Geom text.
                    if (firstIndent != 0 || bullet != 0)
                    {
                        string cell = "LeftMargin;" + firstIndent.ToString(CultureInfo.InvariantCulture) + ";" +
                                      bullet.ToString(CultureInfo.InvariantCulture) + ";";

                        if (child.GetAttributes().ContainsKey("Geom"))
                        {
                            string val =
                                child.GetAttributes()["Geom"]?.ToString() +
                                cell;
                            child.GetAttributes()["Geom"] = val;
                        }
                        else
                        {
                            child.GetAttributes().Add("Geom", cell);
                        }
                    }
                    // Copies the Ref's attributes onto the clone. Size and Color from the Ref
                    // replace the template's values; any other key only fills a gap in the
                    // template.
                    foreach (object attributeKey in child.GetAttributes().Keys)
                    {
                        string name = attributeKey.ToString();
                        if (name == "FirstIndent" || name == "Bullet")
                        {
                            continue;
                        }
                        if (name == "Size" && template.GetAttributes().ContainsKey(name))
                        {
                            template.GetAttributes().Remove(name);
                        }
                        if (name == "Color" && template.GetAttributes().ContainsKey(name))
                        {
                            template.GetAttributes().Remove(name);
                        }
                        if (!template.GetAttributes().ContainsKey(name))
                        {
                            template.GetAttributes().Add(name, (string)child.GetAttributes()[attributeKey]);
                        }
                    }
                    // From here on the clone stands in for the Ref, so the checks below use the
                    // template's text. inherited = true is passed to RenderElement, and the
                    // cascade is re-run on the clone's subtree without overwriting.
                    child = template;
                    inherited = true;

                    this.ApplyInheritedAttributes(child, false);
                }
                // This return leaves the whole call, so later siblings and the StyleProp sizing
                // step at the end of this method are skipped for this node.
                if (child.GetText() == "Para" && child.GetAttributes().ContainsKey("ID") &&
                    this.pathRenderer.GetStyleApplier().aicv()
                        .ContainsKey(child.GetAttributes()["ID"].ToString().Replace("_", "")))
                {
                    return;
                }
                if (child.GetText() == "MasterPageProps" || child.GetText() == "MasterPageProps".ToLower())
                {
                    // MasterPageProps are only registered, never rendered. Hashtable.Add throws
                    // ArgumentException for a WTRef that is already present, and
                    // ArgumentNullException when WTRef is missing.
                    this.pathRenderer.GetElementsById().Add((string)child.GetAttributes()["WTRef"], child);
                    continue;
                }
                // Shape and Master subtrees are neither rendered nor descended here.
                if ((!(child.GetText() == "Shape") && !(child.GetText() == "Master")))
                {
                    // element is redirected to a new group only for this child and its
                    // descendants, and it is restored after the recursive call so the next sibling
                    // draws into the original parent.
                    DrawingElement saved = element;
                    if (child.GetAttributes().ContainsKey("Geom") && child.GetText() == "Layer")
                    {
                        Hashtable attributes = child.GetAttributes();

                        DrawingElement group = new DrawingElement();

                        // The group is clipped by the path renderer's referenced group, and the
                        // clip is then transformed by the matrix parsed from the Layer's Geom.
                        group.SetClip(this.pathRenderer.BuildReferencedGroup(child));

                        element.ahqk(group);

                        if (group.GetClip() != null && attributes.ContainsKey("Geom"))
                        {
                            group.GetClip().qkn(this.transformParser.adjc(attributes["Geom"].ToString()));
                        }
                        ElementDecorator.qqy(group, child);
                        element = group;
                    }
                    else if (child.GetText() == "Layer")
                    {
                        // A Layer without Geom is decorated into a throwaway element. The Layer
                        // and its subtree are skipped when that element's bnsx() returns false.
                        DrawingElement probe = new DrawingElement();

                        ElementDecorator.qqy(probe, child);

                        if (!probe.bnsx())
                        {
                            continue;
                        }
                    }

                    // The node itself is rendered before its children, so its children are drawn
                    // after it into the same parent element.
                    this.RenderElement(child, element, ref bounds, inherited, true, owner);

                    this.LayoutChild(child, element, ref size, ref bounds, owner);

                    element = saved;
                }
            }
        }
        // After all children have been laid out, a StyleProp can only enlarge size: the width
        // grows to the converted CharColor value and the height to the converted CharSize value.
        if (node.GetText() == "StyleProp")
        {
            if (node.GetAttributes().ContainsKey("CharColor") &&
                this.unitConverter.ConvertToPoints(node.GetAttributes()["CharColor"].ToString(), "CharColor", node) >
                size.Width)
            {
                size.Width =
                    this.unitConverter.ConvertToPoints(node.GetAttributes()["CharColor"].ToString(), "CharColor", node);
            }
            if (node.GetAttributes().ContainsKey("CharSize") &&
                this.unitConverter.ConvertToPoints(node.GetAttributes()["CharSize"].ToString(), "CharSize", node) >
                size.Height)
            {
                size.Height = this.unitConverter.ConvertToPoints(node.GetAttributes()["CharSize"].ToString(), "CharSize", node);
            }
            // CellOffset holds four values. The first two are truncated to whole numbers (12.7
            // becomes 12), and the last two are handed to aimt and aimu. size is then raised to at
            // least DefaultWidth() × DefaultHeight().
            if (node.GetAttributes().ContainsKey("CellOffset"))
            {
                string placement = "left-top";
                if (node.GetAttributes().ContainsKey("TPlacement"))
                {
                    placement = (string)node.GetAttributes()["TPlacement"];
                }
                string[] offsets = GeometryHelper.SplitTextByDelimiters(node.GetAttributes()["CellOffset"].ToString(), new string[] { ";", "" });
                if (offsets.Length == 4)
                {
                    float left = (int)this.unitConverter.ConvertToPoints(offsets[0], string.Empty, node);
                    float top = (int)this.unitConverter.ConvertToPoints(offsets[1], string.Empty, node);
                    this.unitConverter.aimt(this.unitConverter.ConvertToPoints(offsets[2], "CellOffset", node));
                    this.unitConverter.aimu(this.unitConverter.ConvertToPoints(offsets[3], "CellOffset", node));

                    if (size.Width < this.unitConverter.DefaultWidth())
                    {
                        size.Width = this.unitConverter.DefaultWidth();
                    }
                    if (size.Height < this.unitConverter.DefaultHeight())
                    {
                        size.Height = this.unitConverter.DefaultHeight();
                    }
                    // After that clamping, the placement matrix is built only when a default
                    // dimension is smaller than size. It maps the box to size using TPlacement, or
                    // "left-top" when TPlacement is absent, and is appended after the element's
                    // existing transform.
                    if (this.unitConverter.DefaultWidth() < size.Width || this.unitConverter.DefaultHeight() < size.Height)
                    {
                        float[] box = new float[] { left, top, this.unitConverter.DefaultWidth(), this.unitConverter.DefaultHeight() };

                        Matrix matrix = this.transformParser.adjb(box, size.Width, size.Height, placement);

                        if (element.GetTransform() == null)
                        {
                            element.SetTransform(new Matrix());
                        }
                        element.GetTransform().Multiply(matrix, MatrixOrder.Append);
                    }
                }
            }
            // The bounds are replaced by the axis-aligned box around their four transformed
            // corners. For example, a pure scale of 2 turns (0, 0, 10, 5) into (0, 0, 20, 10).
            // After the child loop, element again refers to the one passed in.
            if (element.GetTransform() != null)
            {
                PointF[] corners = new PointF[4]
                  {
                    new PointF(bounds.X, bounds.Y),
                    new PointF(bounds.Right, bounds.Y),
                    new PointF(bounds.Right, bounds.Bottom),
                    new PointF(bounds.X, bounds.Bottom)
                  };
                element.GetTransform().TransformPoints(corners);
                bounds = GeometryHelper.GetPointBounds(corners);
            }

        }
    }

    /// <summary>
    /// A node without a Master attribute is renderable. A Master entry with key "Fill" makes the
    /// node unrenderable unless its value contains "FillPattern", "FillForegroundTransparency" or
    /// "FillBackgroundTransparency". "Fill:0" gives false, and a bare "Fill" with no value also
    /// gives false.
    /// </summary>
    private bool IsRenderable(StyledNode node)
    {
        if (!node.GetAttributes().ContainsKey("Master"))
        {
            return true;
        }

        string[] entries = GeometryHelper.SplitTextByDelimiters(node.GetAttributes()["Master"].ToString(), new string[] { ";" });
        foreach (string entry in entries)
        {
            string[] parts = GeometryHelper.SplitTextByDelimiters(entry, new string[] { ":" });
            string key = parts[0].Trim();
            string value = string.Empty;
            if (parts.Length > 1)
            {
                value = parts[1].Trim();
            }
            if (key == "Fill" && !value.Contains("FillPattern") && !value.Contains("FillForegroundTransparency") && !value.Contains("FillBackgroundTransparency"))
            {
                return false;
            }

        }
        return true;
    }

    /// <summary>
    /// Draws one node by dispatching on its exact text; any text not listed does nothing. A node
    /// with a WTRef is registered in aicv first (underscores removed, first registration wins),
    /// even when the fill check then stops it from being drawn.
    /// </summary>
    internal void RenderElement(StyledNode node, DrawingElement element, ref RectangleF bounds, bool inherited, bool primitive, ObjectBase owner)
    {
        if (node == null)
        {
            return;
        }
        if (node.GetAttributes().ContainsKey("WTRef"))
        {
            string reference = node.GetAttributes()["WTRef"].ToString().Replace("_", "");

            if (!this.pathRenderer.GetStyleApplier().aicv().ContainsKey(reference))
            {
                this.pathRenderer.GetStyleApplier().aicv().Add(reference, node);
            }
        }

        if (!this.IsRenderable(node))
        {
            return;
        }
        string name = node.GetText();

        switch (name)
        {
            case "LocalStyles":
                this.Bind(node, owner);
                break;
            case "Geom":
                this.pathRenderer.RenderShape(node, element, ref bounds, inherited, owner);
                break;
            case "MoveTo":
                this.pathRenderer.RenderNode(node, element, ref bounds, owner);
                break;
            case "MasterPage":
                this.RenderImage(node, element, ref bounds);
                break;
            case "PolyLineTo":
                this.pathRenderer.RenderRectangle(node, element, ref bounds, owner);
                break;
            case "PageSheet":
                this.ReadAttributeValue(node);
                break;
            case "ShapeData":
                this.pathRenderer.RenderElement(node, element, ref bounds, owner);
                break;
            case "ArcTo":
                this.pathRenderer.RenderGeometry(node, element, ref bounds, true, owner);
                break;
            case "LineTo":
                this.pathRenderer.RenderGeometry(node, element, ref bounds, false, owner);
                break;
            case "Foreign":
                {
                    Hashtable defaults = node.GetDefaults();
                    if (defaults.ContainsKey("CompressionType") && (string)defaults["CompressionType"] == "None")
                    {
                        defaults.Remove("CompressionType");
                        defaults.Add("CompressionType", "None");
                    }
                    this.pathRenderer.RenderPrimitive(node, element, ref bounds, primitive, owner);
                }
                break;
            case "Text":
                {
                    // Text is drawn only under XForm1D, ShapeInfo or ForeignData parents. Under
                    // any other parent it produces nothing.
                    if (node.GetParent().GetText() == "XForm1D" || node.GetParent().GetText() == "ShapeInfo")
                    {
                        this.layoutEngine.ysg(node, element, ref bounds, owner);
                    }
                    else if (node.GetParent().GetText() == "ForeignData")
                    {
                        this.layoutEngine.ysh(node, element, ref bounds, owner);
                    }
                }
                break;
            case "XForm1D":
                // ysg(0f) is called before ysg(node), and the order of these two calls is kept.
                this.layoutEngine.ysg(0f);
                this.layoutEngine.ysg(node);
                break;
            case "ForeignData":
                this.layoutEngine.ysh(node);
                break;
            case "ShapeInfo":
                this.layoutEngine.ysi(node, element, ref bounds, owner);
                break;
            case "Ref":
                this.RenderReference(node, element, ref bounds, true, owner);
                break;
            case "Group":
                {
                    // A Group's children are drawn directly through RenderElement, passing along
                    // the same inherited and primitive flags, without going through LayoutChild's
                    // template, clipping or sizing logic.
                    foreach (object key in node.GetChildren().Keys)
                    {
                        this.RenderElement((StyledNode)node.GetChildren()[key], element, ref bounds, inherited, primitive, owner);
                    }
                }
                break;
        }
    }

    /// <summary>
    /// Copies only the listed keys, and only those the target lacks, so the target's own values
    /// win.
    /// </summary>
    private void CopyAttributes(StyledNode source, StyledNode target, string[] keys)
    {
        foreach (string key in keys)
        {
            if (source.GetAttributes().ContainsKey(key) && !target.GetAttributes().ContainsKey(key))
            {
                target.GetAttributes().Add(key, source.GetAttributes()[key]);
            }
        }
    }

    /// <summary>
    /// Two passes over the children: every block with a BlockID is registered first, and only then
    /// are the ConnectionPts drawn, so a connection can refer to a block listed after it. A null
    /// node, such as a failed aicv lookup in RenderReference, does nothing.
    /// </summary>
    private void RenderBlocks(StyledNode node, DrawingElement element, ref RectangleF bounds)
    {
        if (node == null)
        {
            return;
        }
        for (int i = 0; i < node.GetChildren().Count; i++)
        {
            StyledNode block = (StyledNode)node.GetChildren()[i];
            if (block.GetAttributes().ContainsKey("BlockID"))
            {
                if (block.GetText() == "InterpolatedData")
                {
                    // An InterpolatedData block takes position and size keys from its parent where
                    // it has none, because RenderImage reads its area from exactly these four
                    // keys.
                    this.CopyAttributes(node, block,
                        new[] { "FirstIndent", "Bullet", "CharColor", "CharSize" });
                }

                // Hashtable.Add throws ArgumentException for a BlockID already in blocks,
                // including one added by an earlier call on this instance.
                this.blocks.Add((string)block.GetAttributes()["BlockID"], block);
            }
        }
        for (int i = 0; i < node.GetChildren().Count; i++)
        {
            StyledNode connection = (StyledNode)node.GetChildren()[i];
            if (connection.GetText() == "ConnectionPts")
            {
                this.RenderConnection(connection, element, ref bounds);
            }
        }
    }

    private void RenderConnection(StyledNode node, DrawingElement element, ref RectangleF bounds)
    {
        // Example: with connectionIndex at 0 and both ends present, the "from" block is drawn and
        // the counter becomes 1, the "to" block is stamped with 1, and the counter ends at 2.
        if (node.GetAttributes().ContainsKey("FromBlockID") && this.blocks.ContainsKey((string)node.GetAttributes()["FromBlockID"]))
        {
            StyledNode from = (StyledNode)this.blocks[node.GetAttributes()["FromBlockID"].ToString()];
            if (node.GetAttributes().ContainsKey("GlueBlockID"))
            {
                // Add throws ArgumentException if this block already received a GlueBlockID from
                // an earlier connection.
                from.GetAttributes().Add("GlueBlockID", node.GetAttributes()["GlueBlockID"].ToString());
            }
            this.connectionIndex++;
            this.RenderImage(from, element, ref bounds);
        }
        if (node.GetAttributes().ContainsKey("ToBlockID") && this.blocks.ContainsKey((string)node.GetAttributes()["ToBlockID"]))
        {
            StyledNode to = (StyledNode)this.blocks[node.GetAttributes()["ToBlockID"].ToString()];
            if (node.GetAttributes().ContainsKey("GlueBlockID"))
            {
                to.GetAttributes().Add("GlueBlockID", node.GetAttributes()["GlueBlockID"].ToString());
            }
            to.SetSelectedIndex(this.connectionIndex);
            this.connectionIndex++;

            this.RenderImage(to, element, ref bounds);
        }
    }

    /// <summary>
    /// The ID has all underscores removed. Without an ID the lookup uses an empty key. A registered
    /// target is drawn with inherited false and primitive true. A MasterShape reference then has
    /// its blocks and connections drawn, and RenderBlocks returns at once when the looked-up node
    /// is missing.
    /// </summary>
    internal void RenderReference(StyledNode node, DrawingElement element, ref RectangleF bounds, bool flag, ObjectBase owner)
    {
        string id = string.Empty;
        if (node.GetAttributes().ContainsKey("ID"))
        {
            id = node.GetAttributes()["ID"].ToString().Replace("_", "");
        }

        if (this.pathRenderer.GetStyleApplier().aicv().ContainsKey(id))
        {
            StyledNode target = (StyledNode)this.pathRenderer.GetStyleApplier().aicv()[id];
            this.RenderElement(target, element, ref bounds, false, true, owner);
        }
        if (node.GetAttributes().ContainsKey("MasterShape"))
        {
            string reference = this.pathRenderer.ExtractReferenceId(node.GetAttributes()["MasterShape"].ToString());
            this.RenderBlocks((StyledNode)this.pathRenderer.GetStyleApplier().aicv()[reference], element, ref bounds);
        }
    }

    internal void Bind(StyledNode node, ObjectBase owner)
    {
    }

    /// <summary>
    /// Draws an image node. FirstIndent, Bullet, CharColor and CharSize become x, y, width and
    /// height in points, and the ID is loaded through the resource provider. For example, 10, 20,
    /// 100 and 50 give the area (10, 20, 100, 50). A node without image bytes draws nothing.
    /// </summary>
    internal void RenderImage(StyledNode node, DrawingElement element, ref RectangleF bounds)
    {
        float x = 0.0f;
        float y = 0.0f;
        float width = 0.0f;
        float height = 0.0f;
        byte[] data = new byte[0];
        foreach (object key in node.GetAttributes().Keys)
        {
            string name = key.ToString();
            // Each of these tests is an equality check on the attribute name.
            if (!(name != "FirstIndent"))
            {
                x = this.unitConverter.ConvertToPoints(node.GetAttributes()["FirstIndent"].ToString(), "FirstIndent", node);
            }
            else if (!(name != "Bullet"))
            {
                y = this.unitConverter.ConvertToPoints(node.GetAttributes()["Bullet"].ToString(), "Bullet", node);
            }
            else if (!(name != "CharColor"))
            {
                width = this.unitConverter.ConvertToPoints(node.GetAttributes()["CharColor"].ToString(), "CharColor", node);
            }
            else if (!(name != "CharSize"))
            {
                height = this.unitConverter.ConvertToPoints(node.GetAttributes()["CharSize"].ToString(), "CharSize", node);
            }
            else if (!(name != "ID"))
            {
                MessageEventArgs request = new MessageEventArgs(node.GetAttributes()["ID"].ToString());
                LoadedResource resource = this.resourceProvider.LoadImage(this, request);
                data = resource.atpv();
            }
        }
        if (data.Length == 0)
        {
            return;
        }
        DrawingElement image = new DrawingElement();
        if (node.GetAttributes().ContainsKey("Geom"))
        {
            // The matrix parsed from Geom becomes the image element's own transform, and it is
            // later applied to the bounds as well.
            Matrix transform = this.transformParser.adjc(node.GetAttributes()["Geom"].ToString());
            image.SetTransform(transform);
        }
        float imageWidth = 0.0f;
        float imageHeight = 0.0f;
        // The bitmap's pixel size is kept only in box. The two variables are then reused for the
        // node's target width and height.
        GetImageSize(data, ref imageWidth, ref imageHeight);
        float[] box = new float[4] { 0.0f, 0.0f, imageWidth, imageHeight };
        imageWidth = width;
        imageHeight = height;
        RectangleF area = new RectangleF(x, y, width, height);
        // With TPlacement, the area's top-left and bottom-right corners are mapped through the
        // matrix that fits box into the target size, and the area is rebuilt from the mapped
        // corners.
        if (node.GetAttributes().ContainsKey("TPlacement"))
        {
            string placement = (string)node.GetAttributes()["TPlacement"];
            Matrix matrix = this.transformParser.adjb(box, imageWidth, imageHeight, placement);
            PointF[] corners = new PointF[2]
              {
                new PointF(area.Left, area.Top),
                new PointF(area.Right, area.Bottom)
              };
            matrix.TransformPoints(corners);
            area = RectangleF.FromLTRB(corners[0].X, corners[0].Y, corners[1].X, corners[1].Y);
        }
        image.ahqk(new RenderRequest(area.Location, area.Size, data));
        ElementDecorator.qqy(image, node);
        element.ahqk(image);
        // The caller's bounds are widened by the area as mapped through the image's transform,
        // which is null when the node had no Geom.
        GeometryHelper.TransformBounds(image.GetTransform(), area, ref bounds);
    }

    /// <summary>
    /// Reads the pixel dimensions by decoding the bytes with System.Drawing. The Bitmap constructor
    /// throws ArgumentException for bytes that are not a valid image. The finally block releases
    /// the bitmap even if reading its size fails.
    /// </summary>
    private static void GetImageSize(byte[] data, ref float width, ref float height)
    {
        Bitmap bitmap = new Bitmap(new MemoryStream(data));
        try
        {
            width = bitmap.Width;
            height = bitmap.Height;
        }
        finally
        {
            bitmap.Dispose();
        }
    }

    internal void ReadAttributeValue(StyledNode node)
    {
        if (node.GetAttributes().ContainsKey("PageColor"))
        {
            node.GetAttributes()["PageColor"].ToString();
        }
    }

    /// <summary>
    /// Each of the four literal sequences is replaced everywhere by the text
    /// EnvironmentReader.bhlc() returns, in the order listed, using an ordinal match.
    /// </summary>
    internal string ReplaceLineBreaks(string text)
    {
        StringBuilder builder = new StringBuilder(text);
        builder.Replace("&amp", EnvironmentReader.bhlc());
        builder.Replace("&#167", EnvironmentReader.bhlc());
        builder.Replace("&#123", EnvironmentReader.bhlc());
        builder.Replace("&#10;", EnvironmentReader.bhlc());
        return builder.ToString();
    }

    public void Dispose()
    {
    }

    /// <summary>
    /// An exact, case-sensitive match on three node names. It decides which nodes register template
    /// attributes and mirror their CharColor and CharSize values.
    /// </summary>
    private bool IsStyleContainer(string name)
    {
        if (name == "StyleProp" || name == "Layer" || name == "Ref")
        {
            return true;
        }
        return false;
    }
}
