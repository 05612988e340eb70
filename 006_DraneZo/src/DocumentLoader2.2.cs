/*
 * Turns markup into a tree of ActionBase3 nodes and answers layout, font and text questions about
 * that tree. ParseXml walks an XmlTextReader with a stack of open elements, while ParseFragment
 * and ParseTemplate cut the text into nested ParseNode slices that BuildTree turns into nodes;
 * both paths create nodes through CommandFactory, set RootNode and fill the owner's ContainerNodes
 * and ItemNodes. The later passes, such as NormalizeTree, ResolveStyles, ProcessEntries and
 * RegisterNamedItems, read RootNode or those tables, so a parse must run first. Most static
 * helpers walk a node's bnfe chain and take the first value found, and most methods pass
 * exceptions to ErrorLogger2.Log and return a default.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;
using System.Xml.Xsl;
using System.Xml.XPath;

internal sealed class DocumentLoader2
{
    #region"declaring variables"
    /// <summary>
    /// LoadNodeList fills this from Document with an XPath query; GetNodeValue reads it by index
    /// and returns the empty string while it is still null.
    /// </summary>
    public XmlNodeList NodeList;
    /// <summary>
    /// Set by BuildTree for a node of the root kind and by ParseXml for the element named rootName;
    /// when BuildTree meets more than one, the last one built wins. NormalizeTree, ResolveStyles,
    /// ProcessEntries and BuildSourceTable start from it, and GetOffsetWidth and CreateChangeArgs
    /// reach it through a node's cqmj.
    /// </summary>
    public KeywordToken43 RootNode;
    public ResourceCollection Template;
    public ControlItem ActiveControl;
    /// <summary>
    /// Starts as an empty XmlDocument; LoadNodeList queries whatever has been loaded into it.
    /// </summary>
    public XmlDocument Document = new XmlDocument();
    /// <summary>
    /// Keys are the table's own Count at insertion time (0, 1, 2, ...), so the table works as an
    /// ordered list, though enumerating a Hashtable does not follow key order. BuildTree and
    /// ParseXml add nodes here on the owner passed to them, which need not be this instance.
    /// </summary>
    public Hashtable ContainerNodes = new Hashtable();
    /// <summary>
    /// Filled by CollectTextNodes with count keys; nothing in this class removes entries, so
    /// calling it twice lists the same nodes twice.
    /// </summary>
    public Hashtable TextNodes = new Hashtable();
    /// <summary>
    /// Maps an entry's key attribute to its TextOptions2; RegisterEntry keeps the first options
    /// stored under a key and ignores later entries with the same key.
    /// </summary>
    public Hashtable EntryOptions = new Hashtable();
    /// <summary>
    /// Count-keyed like ContainerNodes; RegisterNamedItems reads it with indexes 0 to Count - 1,
    /// which relies on every key being such an integer.
    /// </summary>
    public Hashtable ItemNodes = new Hashtable();
    /// <summary>
    /// Maps a Description string to the first item registered with it by RegisterNamedItems.
    /// </summary>
    public Hashtable NamedItems = new Hashtable();
    public string SourceText = string.Empty;
    public string OutputText = string.Empty;
    public string PendingText = string.Empty;
    public string ErrorText = string.Empty;
    /// <summary>
    /// WrapText only splits text when its format argument equals this same looked-up string.
    /// </summary>
    public string DefaultFormat = StringTable5.Lookup(-844710216);
    /// <summary>
    /// Shared by all instances. CopyEntries writes into it by key, and the keys are 0..n-1 of
    /// whatever table is copied, so each copy overwrites the entries earlier copies stored under
    /// the same indexes.
    /// </summary>
    public static Hashtable SharedItems = new Hashtable();
    /// <summary>
    /// Shared by all instances; CollectItems appends to it with count keys and this class only ever
    /// adds to it, so nodes from earlier trees stay listed.
    /// </summary>
    public static Hashtable CollectedItems = new Hashtable();
    /// <summary>
    /// Returned by GetNameAttribute when no node on the bnfe chain carries the name attribute.
    /// </summary>
    public static string DefaultName = StringTable5.Lookup(-844734844);
    /// <summary>
    /// Fallback size: GetWidthPercent returns it when no width is found, and it feeds
    /// DefaultLineHeight and the fallback of MeasureTextWidth.
    /// </summary>
    public static int DefaultFontSize = 10;
    private static FontStyle DefaultFontStyle = FontStyle.Regular;
    public static string DefaultFontName = StringTable5.Lookup(-844736838);
    /// <summary>
    /// Kept as text and parsed with Convert.ToInt32 by the layout methods, so it must hold an
    /// integer string or those methods throw.
    /// </summary>
    public static string DefaultWidth = StringTable5.Lookup(-844694662);
    public static string DefaultWidthPercent = StringTable5.Lookup(-844693098);
    public static decimal PercentBase = 100;
    /// <summary>
    /// Returned by GetTitle when no node on the bnfe chain carries the title attribute.
    /// </summary>
    private static string DefaultTitle = StringTable5.Lookup(-844727041);
    /// <summary>
    /// MeasureTextWidth multiplies the measured width by this factor before rounding; a measured 50
    /// becomes 60.
    /// </summary>
    private static float WidthFactor = 1.2f;
    /// <summary>
    /// Static initializers run in textual order, so this reads DefaultFontSize after it is set and
    /// equals 20; moving this line above DefaultFontSize would make it 0.
    /// </summary>
    private static int DefaultLineHeight = DefaultFontSize * 2;
    /// <summary>
    /// Returned by GetForeColor when no recognised color value is found on the chain.
    /// </summary>
    public static Color DefaultForeColor = Color.Black;
    /// <summary>
    /// Returned by GetColorAttribute when no node on the chain has the requested attribute.
    /// </summary>
    private static Color DefaultBackColor = Color.White;
    public static DataNode ActiveSource = null;
    /// <summary>
    /// Set by the first FindNodeByAttribute, FindNodeByText or FindDescendant call that finds a
    /// node of the root kind on the bnfe chain; nothing resets it afterwards. While it is null and
    /// no such node is found, those methods search nothing.
    /// </summary>
    private static ActionBase3 CachedRoot = null;
    #endregion

    public DocumentLoader2()
    {
    }

    #region "parsing"
    /// <summary>
    /// Builds the node tree from a markup fragment.
    /// </summary>
    public void ParseFragment(string content, DocumentLoader2 owner)
    {
        try
        {
            CommandFactory factory = new CommandFactory();
            ParseNode node = new ParseNode();
            // Drops everything before the first occurrence of the looked-up start marker; when the
            // marker is missing IndexOf gives -1, Substring throws ArgumentOutOfRangeException and
            // the catch below receives it, so no tree is built.
            node.Content = content.Substring(content.IndexOf(StringTable5.Lookup(-844677281)));
            // The top slice gets the root kind, so BuildTree stores the node it creates in
            // RootNode.
            node.Kind = StringTable5.Lookup(-844714505);
            node.StartIndex = 0;
            // EndIndex is inclusive: the last character of Content.
            node.EndIndex = node.Content.Length - 1;
            // A null parent makes this the top node; unlike ParseTemplate, tabs and line breaks
            // are left in the content.
            BuildTree(node, factory, null, owner);
        }
        catch (Exception e)
        {
            ErrorLogger2.Log(e);
        }
    }

    /// <summary>
    /// Runs the markup through the embedded stylesheet; throws when it is not well formed.
    /// </summary>
    private static bool ValidateMarkup(string markup, bool validate)
    {
        // The stylesheet text comes from ResourceKeys.btve, turned into bytes with the system
        // default code page and loaded from a memory stream.
        XslTransform transform = new XslTransform();
        XmlTextReader stylesheet = new XmlTextReader(new MemoryStream(Encoding.Default.GetBytes(ResourceKeys.btve)));
        transform.Load(stylesheet);
        XmlTextReader source = new XmlTextReader(new StringReader(markup));
        // With no resolver, external entities and DTDs referenced by the markup are not fetched.
        source.XmlResolver = null;
        // XPathDocument parses the whole markup here and throws XmlException when it is not well
        // formed; the exception reaches the caller's catch rather than becoming a false result.
        XPathDocument document = new XPathDocument(source);
        StringBuilder output = new StringBuilder();
        XmlTextWriter writer = new XmlTextWriter(new StringWriter(output));
        // The transform runs only to succeed or throw; the text written to output is not read
        // afterwards.
        transform.Transform(document, (XsltArgumentList)null, writer);
        // Reached only when loading, parsing and transforming all succeeded.
        return true;
    }

    public void ParseXml(XmlDocument document, DocumentLoader2 owner, bool validate)
    {
        // The document is serialized and passed on as text; the string overload treats it as
        // markup unless that text happens to name an existing file.
        ParseXml(document.OuterXml, owner, validate);
    }

    /// <summary>
    /// Reads the markup (a file path or the markup itself) and builds the node tree.
    /// </summary>
    public void ParseXml(string source, DocumentLoader2 owner, bool validate)
    {
        try
        {
            CommandFactory factory = new CommandFactory();
            string markup = string.Empty;
            // A source that names an existing file is read from disk; any other string is taken as
            // the markup itself.
            if (File.Exists(source))
            {
                markup = PlatformHelper.ReadAllTextFile(source);
            }
            else
            {
                markup = source;
            }
            // When the StreamCopier.bequ check against the start marker fails, ThrowError throws,
            // so control goes to the outer catch and the return below is not reached.
            if (!StreamCopier.bequ(markup, StringTable5.Lookup(-844677281), true))
            {
                ThrowError(StringTable5.Lookup(-844677280));
                return;
            }
            // ValidateMarkup either returns true or throws, so a malformed document ends the parse
            // in the outer catch before any node is created.
            if (!ValidateMarkup(markup, validate))
            {
                return;
            }
            // A fresh reader is opened on the same source, because the string read above only
            // served the checks.
            XmlTextReader reader;
            if (File.Exists(source))
            {
                reader = new XmlTextReader(source);
            }
            else
            {
                reader = new XmlTextReader(new StringReader(source));
            }
            // External references in the markup are not resolved by this reader either.
            reader.XmlResolver = null;
            // The stack holds the elements still open; the null seeded at the bottom lets Peek
            // work before the root is read and gives the root a null parent.
            Stack parents = new Stack();
            parents.Push(null);
            // Only elements whose name starts with this prefix become nodes; the factory receives
            // the name with the prefix removed.
            string prefix = StringTable5.Lookup(-844677313);
            // The full element name of the root; reaching its end tag stops the read loop.
            string rootName = StringTable5.Lookup(-844677331);
            try
            {
            while (reader.Read())
            {
                // Attributes are read for every node the reader visits, and MoveToElement then
                // puts the reader back on the element so Name, NodeType and IsEmptyElement
                // describe the element again.
                AttributeMap attributes = new AttributeMap();
                if (reader.HasAttributes)
                {
                    for (int i = 0; i < reader.AttributeCount; i++)
                    {
                        reader.MoveToAttribute(i);
                        attributes.Add(reader.Name, reader.Value);
                    }
                    reader.MoveToElement();
                }
                // Text, whitespace and CDATA all become nodes of one fixed text kind whose Tag
                // holds the raw value, created with the element on top of the stack as parent.
                if (reader.NodeType == XmlNodeType.Text || reader.NodeType == XmlNodeType.Whitespace || reader.NodeType == XmlNodeType.CDATA)
                {
                    TreeNode2 textNode = factory.CreateByName(StringTable5.Lookup(-844702568), attributes, parents.Peek() as ActionBase3);
                    (textNode as ActionBase3).cqmj = owner;
                    textNode.Tag = reader.Value;
                    if (reader.NodeType == XmlNodeType.CDATA)
                    {
                        // CDATA text gets two replacements, applied in order, each swapping one
                        // looked-up string for another.
                        textNode.Tag = textNode.Tag.Replace(StringTable5.Lookup(-844756039), StringTable5.Lookup(-844677355)).Replace(StringTable5.Lookup(-844753855), StringTable5.Lookup(-844677351));
                    }
                    // For text nodes the reader's Name is the empty string, so this in effect
                    // checks that the stack top is an element; text read before the root is
                    // created but attached to nothing.
                    if (reader.Name != null && !reader.Name.Equals(rootName) && parents.Peek() is ActionBase3)
                    {
                        (parents.Peek() as ActionBase3).bney.Add(textNode);
                    }
                }
                if (reader.NodeType == XmlNodeType.Element)
                {
                    // An unprefixed element is skipped without being pushed, so its children
                    // attach to the nearest prefixed ancestor; its end tag does not match the
                    // stack top and pops nothing.
                    if (!reader.Name.StartsWith(prefix))
                    {
                        continue;
                    }
                    // Replace removes every occurrence of the prefix in the name, not only a
                    // leading one.
                    TreeNode2 element = factory.CreateByName(reader.Name.Replace(prefix, string.Empty), attributes, parents.Peek() as ActionBase3);
                    // Unknown names are logged and skipped in the same way as unprefixed ones, and
                    // their content attaches to the enclosing node.
                    if (element == null)
                    {
                        ErrorLogger2.Log(string.Concat(StringTable5.Lookup(-844677179), reader.Name));
                        continue;
                    }
                    ActionBase3 action = element as ActionBase3;
                    action.cqmj = owner;
                    // Every element but the root goes into the child list of the stack top; a
                    // prefixed element before the root finds null there, and the
                    // NullReferenceException ends the whole parse in the outer catch.
                    if (!reader.Name.Equals(rootName))
                    {
                        (parents.Peek() as ActionBase3).bney.Add(element);
                    }
                    // An empty element produces no EndElement, so pushing it would leave it on the
                    // stack and place every later node under it.
                    if (!reader.IsEmptyElement)
                    {
                        parents.Push(element);
                    }
                    // The cast throws InvalidCastException if the factory builds some other type
                    // for the root, which ends the parse.
                    if (reader.Name.Equals(rootName))
                    {
                        RootNode = (KeywordToken43)element;
                    }
                    // ContainerNodes and ItemNodes belong to owner, which may be a different
                    // loader from this one, while RootNode is set on this instance.
                    if (action.GetTypeName().Equals(StringTable5.Lookup(-844729587)))
                    {
                        owner.ContainerNodes.Add(owner.ContainerNodes.Count, element);
                    }
                    if (action.GetTypeName().Equals(StringTable5.Lookup(-844730022)))
                    {
                        owner.ItemNodes.Add(owner.ItemNodes.Count, element);
                    }
                }
                if (reader.NodeType == XmlNodeType.EndElement)
                {
                    // The stack is popped only when the end tag equals the prefix plus the type
                    // name reported by the node on top, so a node whose type name differs from its
                    // element name stays open and collects the following siblings.
                    if (reader.Name == string.Concat(prefix, (parents.Peek() as ActionBase3).GetTypeName()))
                    {
                        parents.Pop();
                    }
                    // Anything after the root's end tag is never read.
                    if (reader.Name.Equals(rootName))
                    {
                        break;
                    }
                }
            }
            }
            finally
            {
                // The reader is closed even when an exception leaves the loop; the exception then
                // reaches the outer catch.
                reader.Close();
            }
        }
        catch (Exception e)
        {
            ErrorLogger2.Log(e);
        }
    }

    /// <summary>
    /// Builds the node tree from the markup of an XML document.
    /// </summary>
    public void ParseTemplate(XmlDocument document, DocumentLoader2 owner)
    {
        try
        {
            CommandFactory factory = new CommandFactory();
            ParseNode node = new ParseNode();
            // The markup is taken from the document's OuterXml and cut at the first start marker,
            // as in ParseFragment.
            string markup = document.OuterXml;
            node.Content = markup.Substring(markup.IndexOf(StringTable5.Lookup(-844677281)));
            node.Kind = StringTable5.Lookup(-844714505);
            // Tabs and line breaks become spaces so ParseNode sees the markup as one line; the
            // length is unchanged, so offsets stay valid.
            node.Content = RemoveLineBreaks(node.Content);
            node.StartIndex = 0;
            node.EndIndex = node.Content.Length - 1;
            BuildTree(node, factory, null, owner);
        }
        catch (Exception e)
        {
            ErrorLogger2.Log(e);
        }
    }

    /// <summary>
    /// Builds the node tree from the markup stored in a file.
    /// </summary>
    public void ParseTemplate(string path, DocumentLoader2 owner, bool validate)
    {
        try
        {
            CommandFactory factory = new CommandFactory();
            ParseNode node = new ParseNode();
            string markup = PlatformHelper.ReadAllTextFile(path);
            // The same marker check and validation as in ParseXml run before slicing; both end in
            // an exception on failure, so the returns below them are not reached.
            if (!StreamCopier.bequ(markup, StringTable5.Lookup(-844677281), true))
            {
                ThrowError(StringTable5.Lookup(-844677280));
                return;
            }
            if (!ValidateMarkup(markup, validate))
            {
                return;
            }
            node.Content = markup.Substring(markup.IndexOf(StringTable5.Lookup(-844677281)));
            node.Kind = StringTable5.Lookup(-844714505);
            node.Content = RemoveLineBreaks(node.Content);
            node.StartIndex = 0;
            node.EndIndex = node.Content.Length - 1;
            // Same slicing as the XmlDocument overload: the top ParseNode gets the root kind and
            // no parent.
            BuildTree(node, factory, null, owner);
        }
        catch (Exception e)
        {
            ErrorLogger2.Log(e);
        }
    }

    /// <summary>
    /// Always throws a plain Exception; both callers in this class call it inside their own try, so
    /// the message ends up in that caller's catch block.
    /// </summary>
    public void ThrowError(string message)
    {
        throw new Exception(message);
    }
    #endregion

    #region"Remove the TAB,CARRIAGE RETURN and NEW LINE"
    /// <summary>
    /// This method is used to remove the TAB,CARRIAGE RETURN 
    /// and NEW LINE from the given text.
    /// </summary>
    /// <param name="a"></param>
    /// <returns></returns>
    private static String RemoveLineBreaks(String a)
    {
        try
        {
            // Each character is replaced by a space rather than removed, so the length stays the
            // same: a, CR, LF, b becomes a, two spaces, b. A null input throws and comes back
            // unchanged as null.
            a = a.Replace('\t', ' ');
            a = a.Replace('\r', ' ');
            a = a.Replace('\n', ' ');
            return a;
        }
        catch (Exception e)
        {
            ErrorLogger2.Log(e);
            return a;
        }
    }
    #endregion

    #region "attribute lookups"
    /// <summary>
    /// Starts with the node itself, then follows bnfe until it is null; the first non-null value of
    /// the name attribute wins. A value that is not a string comes back as null through the as
    /// cast, and a null node throws inside the try, giving DefaultName.
    /// </summary>
    public static string GetNameAttribute(ActionBase3 node)
    {
        try
        {
            do
            {
                if (node.cqmi[StringTable5.Lookup(-844736801)] != null)
                {
                    return node.cqmi[StringTable5.Lookup(-844736801)] as string;
                }
                node = node.bnfe;
            } while (node != null);
            return DefaultName;
        }
        catch (Exception e)
        {
            ErrorLogger2.Log(e);
            return DefaultName;
        }
    }

    /// <summary>
    /// Same upward walk as GetNameAttribute, using the title attribute that CollectNamedValues also
    /// reads, with DefaultTitle as fallback.
    /// </summary>
    public static string GetTitle(ActionBase3 node)
    {
        try
        {
            do
            {
                if (node.cqmi[StringTable5.Lookup(-844729556)] != null)
                {
                    return node.cqmi[StringTable5.Lookup(-844729556)] as string;
                }
                node = node.bnfe;
            } while (node != null);
            return DefaultTitle;
        }
        catch (Exception e)
        {
            ErrorLogger2.Log(e);
            return DefaultTitle;
        }
    }
    #endregion

    #region"Method to find given element node in given node"
    /// <summary>
    /// Finds a descendant of the given kind whose attribute has the given value.
    /// </summary>
    public static ActionBase3 FindNodeByAttribute(ActionBase3 node, string kind, string attribute, string value)
    {
        try
        {
            // On the first call this walk also moves the local node: when a root-kind node is
            // found on the chain, the search below starts from it, not from the node passed in.
            // Once CachedRoot is set, later calls skip the walk and search from the node they are
            // given.
            if (CachedRoot == null)
            {
                do
                {
                    if (node.GetTypeName().Equals(StringTable5.Lookup(-844714505)))
                    {
                        CachedRoot = node;
                        break;
                    }
                    node = node.bnfe;
                } while (node != null);
            }
            // No root-kind node on the chain: nothing is searched, and CachedRoot stays null so
            // the next call tries the walk again.
            if (CachedRoot == null)
            {
                return null;
            }
            // Depth-first and pre-order: each child is tested before its own descendants, and
            // children in bney order, so the first match in document order is returned.
            foreach (ActionBase3 child in node.bney)
            {
                // Both sides of == are typed string here, so the values are compared by content.
                if (child.GetTypeName().Equals(kind) && child.cqmi[attribute] != null && child.cqmi[attribute] as string == value)
                {
                    return child;
                }
                if (child.bney.Count > 0)
                {
                    ActionBase3 found = FindNodeByAttribute(child, kind, attribute, value);
                    if (found != null)
                    {
                        return found;
                    }
                }
            }
            return null;
        }
        catch (Exception e)
        {
            ErrorLogger2.Log(e);
            return null;
        }
    }

    /// <summary>
    /// Finds a descendant whose text matches the given text.
    /// </summary>
    public static ActionBase3 FindNodeByText(ActionBase3 node, string text)
    {
        // Same CachedRoot gate and starting-point rule as FindNodeByAttribute.
        try
        {
            if (CachedRoot == null)
            {
                do
                {
                    if (node.GetTypeName().Equals(StringTable5.Lookup(-844714505)))
                    {
                        CachedRoot = node;
                        break;
                    }
                    node = node.bnfe;
                } while (node != null);
            }
            if (CachedRoot == null)
            {
                return null;
            }
            foreach (ActionBase3 child in node.bney)
            {
                // Nodes with a null Tag are passed over; the test itself is the StreamCopier.bequ
                // check with its third argument true.
                if (child.Tag != null && StreamCopier.bequ(child.Tag, text, true))
                {
                    return child;
                }
                if (child.bney.Count > 0)
                {
                    ActionBase3 found = FindNodeByText(child, text);
                    if (found != null)
                    {
                        return found;
                    }
                }
            }
            return null;
        }
        catch (Exception e)
        {
            ErrorLogger2.Log(e);
            return null;
        }
    }

    /// <summary>
    /// Finds a descendant whose attribute has the given value.
    /// </summary>
    public static ActionBase3 FindDescendant(ActionBase3 node, string attribute, string value)
    {
        // Same as FindNodeByAttribute without the kind test: any node whose attribute equals value
        // matches, after the same CachedRoot gate.
        try
        {
            if (CachedRoot == null)
            {
                do
                {
                    if (node.GetTypeName().Equals(StringTable5.Lookup(-844714505)))
                    {
                        CachedRoot = node;
                        break;
                    }
                    node = node.bnfe;
                } while (node != null);
            }
            if (CachedRoot == null)
            {
                return null;
            }
            foreach (ActionBase3 child in node.bney)
            {
                if (child.cqmi[attribute] != null && child.cqmi[attribute] as string == value)
                {
                    return child;
                }
                if (child.bney.Count > 0)
                {
                    ActionBase3 found = FindDescendant(child, attribute, value);
                    if (found != null)
                    {
                        return found;
                    }
                }
            }
            return null;
        }
        catch (Exception e)
        {
            ErrorLogger2.Log(e);
            return null;
        }
    }

    /// <summary>
    /// Finds the first descendant carrying the given attribute.
    /// </summary>
    public static ActionBase3 FindWithAttribute(ActionBase3 node, string attribute)
    {
        // Unlike the three finders above, this one has no CachedRoot gate; it returns the first
        // pre-order descendant whose attribute is present and non-null, never the node itself.
        try
        {
            foreach (ActionBase3 child in node.bney)
            {
                if (child.cqmi[attribute] != null)
                {
                    return child;
                }
                if (child.bney.Count > 0)
                {
                    ActionBase3 found = FindWithAttribute(child, attribute);
                    if (found != null)
                    {
                        return found;
                    }
                }
            }
            return null;
        }
        catch (Exception e)
        {
            ErrorLogger2.Log(e);
            return null;
        }
    }

    /// <summary>
    /// The node itself is never tested: each round tests the current node's bnfe, and the loop ends
    /// once the node it moves to has no bnfe. A node that has no bnfe at all throws on the first
    /// test, which the catch turns into a null ancestor.
    /// </summary>
    public static void FindAncestor(ActionBase3 node, string kind, out ActionBase3 ancestor)
    {
        try
        {
            do
            {
                if (node.bnfe.GetTypeName().Equals(kind))
                {
                    ancestor = node.bnfe;
                    return;
                }
                node = node.bnfe;
            } while (node.bnfe != null);
            ancestor = null;
        }
        catch (Exception e)
        {
            ErrorLogger2.Log(e);
            // Out parameters must be assigned on every path, including this one.
            ancestor = null;
        }
    }

    /// <summary>
    /// Same walk as FindAncestor, but tests each ancestor's property table for the key; a stored
    /// value that is not a ResourceBase comes back as null.
    /// </summary>
    public static void FindAncestorProperty(ActionBase3 node, string name, out ResourceBase property)
    {
        try
        {
            do
            {
                if (node.bnfe.cqmk.ContainsKey(name))
                {
                    property = node.bnfe.cqmk[name] as ResourceBase;
                    return;
                }
                node = node.bnfe;
            } while (node.bnfe != null);
            property = null;
        }
        catch (Exception e)
        {
            ErrorLogger2.Log(e);
            property = null;
        }
    }

    /// <summary>
    /// Returns the first pre-order descendant whose type name equals kind, or null; the node passed
    /// in is not tested. A null node throws inside the try and also yields null, so ProcessEntries
    /// simply returns when RootNode is null.
    /// </summary>
    public static void FindDescendantOfKind(ActionBase3 node, string kind, out ActionBase3 result)
    {
        try
        {
            foreach (ActionBase3 child in node.bney)
            {
                if (child.GetTypeName().Equals(kind))
                {
                    result = child;
                    return;
                }
                if (child.bney.Count > 0)
                {
                    ActionBase3 found;
                    FindDescendantOfKind(child, kind, out found);
                    if (found != null)
                    {
                        result = found;
                        return;
                    }
                }
            }
            result = null;
        }
        catch (Exception e)
        {
            ErrorLogger2.Log(e);
            result = null;
        }
    }

    public static void CollectMatching(ActionBase3 node, string kind, Hashtable existing, out Hashtable matches)
    {
        try
        {
            // Each level builds its own table with keys 0..n-1 in pre-order: a matching child
            // comes first, then the matches beneath it. For a matching child A whose descendants B
            // and C also match, the keys are 0 for A, 1 for B and 2 for C.
            matches = new Hashtable();
            foreach (ActionBase3 child in node.bney)
            {
                if (child.GetTypeName().Equals(kind))
                {
                    matches.Add(matches.Count, child);
                }

                if (child.bney.Count > 0)
                {
                    Hashtable childhash = new Hashtable();
                    CollectMatching(child, kind, matches, out childhash);
                    if (childhash.Count > 0)
                    {
                        foreach (System.Collections.DictionaryEntry item in childhash)
                        {
                            // Entries from the child's table are renumbered to continue this
                            // table's count, so keys stay consecutive.
                            matches.Add(matches.Count, item.Value);
                        }
                    }
                }
            }
        }
        catch (Exception e)
        {
            ErrorLogger2.Log(e);
            // An exception anywhere discards every match gathered at this level and returns an
            // empty table.
            matches = new Hashtable();
        }
    }
    #endregion

    #region "sizes and text"
    public static int GetWidth(string kind, ActionBase3 node)
    {
        try
        {
            ActionBase3 current = node;
            string id = string.Empty;
            // First walk: the id attribute on the node or its nearest bnfe ancestor; a failing
            // StreamCopier.beqi check on it returns DefaultLineHeight, 20.
            do
            {
                if (current.cqmi[StringTable5.Lookup(-844729603)] != null)
                {
                    id = current.cqmi[StringTable5.Lookup(-844729603)] as string;
                    break;
                }
                current = current.bnfe;
            } while (current != null);
            // The id only decides whether to continue; the lookup further down is by kind.
            if (!StreamCopier.beqi(id))
            {
                return DefaultLineHeight;
            }
            ActionBase3 container = null;
            current = node;
            // Second walk: the nearest node of the root kind, the node itself included.
            do
            {
                if (current.GetTypeName().Equals(StringTable5.Lookup(-844714505)))
                {
                    container = current;
                    break;
                }
                current = current.bnfe;
            } while (current != null);
            if (container == null)
            {
                return DefaultLineHeight;
            }
            ActionBase3 field;
            // The first descendant of the given kind under that node supplies the width; when
            // there is none, field is null, the next line throws and the catch returns
            // DefaultLineHeight.
            FindDescendantOfKind(container, kind, out field);
            if (field.cqmi[StringTable5.Lookup(-844729875)] != null)
            {
                return Formatter.cung(StringTable5.Lookup(-844729875), field.cqmi[StringTable5.Lookup(-844729875)] as string);
            }
            return DefaultLineHeight;
        }
        catch (Exception e)
        {
            ErrorLogger2.Log(e);
            return DefaultLineHeight;
        }
    }

    /// <summary>
    /// Removes every occurrence of four looked-up strings in turn; a null text throws and gives the
    /// empty string, not null.
    /// </summary>
    public static string StripMarkup(String text)
    {
        try
        {
            text = text.Replace(StringTable5.Lookup(-844756260), string.Empty);
            text = text.Replace(StringTable5.Lookup(-844753817), string.Empty);
            text = text.Replace(StringTable5.Lookup(-844753847), string.Empty);
            text = text.Replace(StringTable5.Lookup(-844753803), string.Empty);
            return text;
        }
        catch (Exception e)
        {
            ErrorLogger2.Log(e);
            return string.Empty;
        }
    }

    /// <summary>
    /// Returns the text of the node followed by the text of its descendants.
    /// </summary>
    public static string GetPlainText(ActionBase3 node)
    {
        // Concatenates in pre-order: the node's Tag, then each child's full text, so a node tagged
        // a with children tagged b and c gives abc. Null Tags count as empty in the concatenation,
        // though a node with a null Tag and no children returns null.
        try
        {
            string text = node.Tag;
            if (node.bney.Count > 0)
            {
                foreach (ActionBase3 child in node.bney)
                {
                    text += GetPlainText(child);
                }
            }
            return text;
        }
        catch (Exception e)
        {
            ErrorLogger2.Log(e);
            return String.Empty;
        }
    }

    public static string GetCleanText(ActionBase3 node)
    {
        try
        {
            // Children are read through GetPlainText, so the four removals below, the same as in
            // StripMarkup, run once on the whole text. When the joined text is null, Replace
            // throws and the result is the empty string.
            string text = node.Tag;
            if (node.bney.Count > 0)
            {
                foreach (ActionBase3 child in node.bney)
                {
                    text += GetPlainText(child);
                }
            }
            text = text.Replace(StringTable5.Lookup(-844756260), string.Empty);
            text = text.Replace(StringTable5.Lookup(-844753817), string.Empty);
            text = text.Replace(StringTable5.Lookup(-844753847), string.Empty);
            text = text.Replace(StringTable5.Lookup(-844753803), string.Empty);
            return text;
        }
        catch (Exception e)
        {
            ErrorLogger2.Log(e);
            return String.Empty;
        }
    }

    public static Hashtable CollectTextRuns(ActionBase3 node)
    {
        try
        {
            Hashtable runs = new Hashtable();
            if (node.bney.Count > 0)
            {
                foreach (ActionBase3 child in node.bney)
                {
                    // CollectText reads the child's descendants, not the child's own Tag, and
                    // appends to the one runs table shared by all children.
                    CollectText(runs, child);
                    if (runs.Count > 0)
                    {
                        // After each child the whole table so far is copied into SharedItems, so
                        // earlier runs are written again under the same keys.
                        CopyEntries(runs, SharedItems);
                    }
                }
                return runs;
            }
            // A node without children gives an empty table and leaves SharedItems untouched.
            return new Hashtable();
        }
        catch (Exception e)
        {
            ErrorLogger2.Log(e);
            return new Hashtable();
        }
    }

    public static int GetIndentWidth(ActionBase3 node)
    {
        try
        {
            // The base width comes from GetWidthPercent, which does its own walk up the chain.
            int width = GetWidthPercent(node);
            do
            {
                // The nearest indent value wins: the width plus twice the indent, so a width of 10
                // with an indent of 3 gives 16.
                if (node.cqmi[StringTable5.Lookup(-844736616)] != null)
                {
                    int indent = Formatter.cuni(StringTable5.Lookup(-844736616), node.cqmi[StringTable5.Lookup(-844736616)] as string);
                    return width + indent * 2;
                }
                // A node of this kind ends the walk after its own indent has been checked; nodes
                // above it are not consulted.
                if (node.GetTypeName().Equals(StringTable5.Lookup(-844717856)))
                {
                    break;
                }
                node = node.bnfe;
            } while (node != null);
            // No indent found: twice the width, 20 for a width of 10.
            return width * 2;
        }
        catch (Exception e)
        {
            ErrorLogger2.Log(e);
            // On any exception the result is DefaultFontSize doubled, 20.
            return DefaultFontSize * 2;
        }
    }

    /// <summary>
    /// Only one value, compared in lower case, gives Bold; a node with any other value does not
    /// stop the walk, so a matching value further up still makes the result Bold.
    /// </summary>
    public static FontStyle GetFontStyle(ActionBase3 node)
    {
        try
        {
            do
            {
                if (node.cqmi[StringTable5.Lookup(-844736771)] != null)
                {
                    string style = node.cqmi[StringTable5.Lookup(-844736771)].ToString().ToLower();
                    if (style == StringTable5.Lookup(-844748461))
                    {
                        return FontStyle.Bold;
                    }
                }
                node = node.bnfe;
            } while (node != null);
            return DefaultFontStyle;
        }
        catch (Exception e)
        {
            ErrorLogger2.Log(e);
            return DefaultFontStyle;
        }
    }

    public static int MeasureTextWidth(string text, int fontSize, Font font)
    {
        try
        {
            int width = 0;
            // Text that fails the StreamCopier.beqi check measures 0.
            if (!StreamCopier.beqi(text))
            {
                return 0;
            }
            // The bitmap only supplies a Graphics to measure with, and using disposes both; a
            // fontSize of 0 makes the Bitmap constructor throw ArgumentException, and the catch
            // returns text.Length times 10.
            using (Bitmap canvas = new Bitmap(text.Length * fontSize, fontSize * 2, PixelFormat.Format24bppRgb))
            using (Graphics graphics = Graphics.FromImage(canvas))
            {
            // One looked-up string is removed before measuring, then the width is scaled by
            // WidthFactor and rounded to even: a measured 52.1 gives 62.52 and then 63, while an
            // exact 62.5 would round to 62.
            width = Convert.ToInt32(Math.Round((double)(graphics.MeasureString(text.Replace(StringTable5.Lookup(-844753847), string.Empty), font).Width * WidthFactor)));
            return width;
            }
        }
        catch (Exception e)
        {
            ErrorLogger2.Log(e);
            return text.Length * DefaultFontSize;
        }
    }

    /// <summary>
    /// Maps the nearest recognised value, in lower case, to a canonical name, and two of the names
    /// accept an alias as well. Unrecognised values do not stop the walk, and the fallback is
    /// DefaultFontName, which is looked up with the same key as the second canonical name.
    /// </summary>
    public static string GetFontName(ActionBase3 node)
    {
        try
        {
            do
            {
                if (node.cqmi[StringTable5.Lookup(-844738536)] != null)
                {
                    string value = node.cqmi[StringTable5.Lookup(-844738536)].ToString().ToLower();
                    if (value == StringTable5.Lookup(-844727839))
                    {
                        return StringTable5.Lookup(-844727839);
                    }
                    if (value == StringTable5.Lookup(-844736838) || value == StringTable5.Lookup(-844727532))
                    {
                        return StringTable5.Lookup(-844736838);
                    }
                    if (value == StringTable5.Lookup(-844726658) || value == StringTable5.Lookup(-844711993))
                    {
                        return StringTable5.Lookup(-844726658);
                    }
                    if (value == StringTable5.Lookup(-844745423))
                    {
                        return StringTable5.Lookup(-844745423);
                    }
                }
                node = node.bnfe;
            } while (node != null);
            return DefaultFontName;
        }
        catch (Exception e)
        {
            ErrorLogger2.Log(e);
            return DefaultFontName;
        }
    }

    public static int GetWidthPercent(ActionBase3 node)
    {
        try
        {
            string width = string.Empty;
            do
            {
                // The nearest node carrying the width attribute decides the result; nodes above it
                // are not consulted.
                if (node.cqmi[StringTable5.Lookup(-844736787)] != null)
                {
                    width = node.cqmi[StringTable5.Lookup(-844736787)] as string;
                    // When the value passes the StreamCopier.bequ check for the percent marker,
                    // the marker is removed, the rest is parsed as an integer percentage and
                    // applied to the width property that GetStyleValue finds from the same node.
                    if (StreamCopier.bequ(width, StringTable5.Lookup(-844751658), true))
                    {
                        int percent = Convert.ToInt32(width.Replace(StringTable5.Lookup(-844751658), string.Empty).Trim());
                        string baseWidth = GetStyleValue(node, StringTable5.Lookup(-844736787));
                        // Decimal arithmetic rounded to even: a base of 400 at 25 gives 100, and a
                        // base of 5 at 50 gives 2.5, which rounds to 2. An empty base makes
                        // Convert.ToDecimal throw, and the catch returns 10.
                        return Convert.ToInt32(Math.Round(Convert.ToDecimal(baseWidth) * (Convert.ToDecimal(percent) / Convert.ToDecimal(100))));
                    }
                    // Other values go to Formatter.cuni together with the attribute key.
                    return Formatter.cuni(StringTable5.Lookup(-844736787), node.cqmi[StringTable5.Lookup(-844736787)] as string);
                }
                node = node.bnfe;
            } while (node != null);
            // No width anywhere on the chain gives DefaultFontSize, 10.
            return DefaultFontSize;
        }
        catch (Exception e)
        {
            ErrorLogger2.Log(e);
            return DefaultFontSize;
        }
    }

    /// <summary>
    /// True when the node or any node on its bnfe chain has this type name.
    /// </summary>
    public static bool IsHidden(ActionBase3 node)
    {
        try
        {
            do
            {
                if (node.GetTypeName().Equals(StringTable5.Lookup(-844717399)))
                {
                    return true;
                }
                node = node.bnfe;
            } while (node != null);
            return false;
        }
        catch (Exception e)
        {
            ErrorLogger2.Log(e);
            return false;
        }
    }
    #endregion

    #region "Method To Get Attributes"
    /// <summary>
    /// Returns the attribute of the node or of its nearest ancestor that has it.
    /// </summary>
    public static String GetAttributeText(ActionBase3 node, String attribute)
    {
        try
        {
            do
            {
                // A value that is not a string comes back as null through the as cast, while a
                // missing attribute on the whole chain gives the empty string.
                if (node.cqmi[attribute] != null)
                {
                    return node.cqmi[attribute] as String;
                }
                node = node.bnfe;
            } while (node != null);
            return String.Empty;
        }
        catch (Exception e)
        {
            ErrorLogger2.Log(e);
            return String.Empty;
        }
    }

    /// <summary>
    /// Returns the property value of the node or of its nearest ancestor that has it.
    /// </summary>
    public static String GetStyleValue(ActionBase3 node, String name)
    {
        try
        {
            do
            {
                // A stored ResourceBase whose ancr is null is passed over, letting an ancestor
                // supply the value; a stored object of another type makes the as cast null, the
                // ancr read throws, and the result is empty.
                if (node.cqmk[name] != null && (node.cqmk[name] as ResourceBase).ancr != null)
                {
                    return (node.cqmk[name] as ResourceBase).ancr;
                }
                node = node.bnfe;
            } while (node != null);
            return String.Empty;
        }
        catch (Exception e)
        {
            ErrorLogger2.Log(e);
            return String.Empty;
        }
    }

    public static string FindAttributeValue(ActionBase3 node, string attribute)
    {
        try
        {
            // A childless node gives the empty string; the node's own attributes are never read.
            if (node.bney.Count == 0)
            {
                return string.Empty;
            }
            foreach (ActionBase3 child in node.bney)
            {
                // Contains checks only for the key, so a key stored with a null value matches and
                // is returned as null from this level.
                if (child.cqmi.Contains(attribute))
                {
                    return child.cqmi[attribute] as string;
                }
                if (node.bney.Count > 0)
                {
                    string found = FindAttributeValue(child, attribute);
                    // A null or empty answer from a child's subtree lets the search go on with the
                    // next child.
                    if (found != null && found.Length > 0)
                    {
                        return found;
                    }
                }
            }
            return string.Empty;
        }
        catch (Exception e)
        {
            ErrorLogger2.Log(e);
            return string.Empty;
        }
    }

    public static Color GetForeColor(ActionBase3 node)
    {
        try
        {
            // Three recognised values, compared in lower case, map to red, green and blue; any
            // other value does not stop the walk, and Black is the fallback.
            do
            {
                if (node.cqmi[StringTable5.Lookup(-844749415)] != null)
                {
                    string color = node.cqmi[StringTable5.Lookup(-844749415)].ToString().ToLower();
                    if (color == StringTable5.Lookup(-844728285))
                    {
                        return Color.Red;
                    }
                    if (color == StringTable5.Lookup(-844698220))
                    {
                        return Color.Green;
                    }
                    if (color == StringTable5.Lookup(-844728216))
                    {
                        return Color.Blue;
                    }
                }
                node = node.bnfe;
            } while (node != null);
            return DefaultForeColor;
        }
        catch (Exception e)
        {
            ErrorLogger2.Log(e);
            return DefaultForeColor;
        }
    }

    public static bool HasAttribute(ActionBase3 node, string attribute)
    {
        try
        {
            // True when the node or any node on its bnfe chain has a non-null value for the
            // attribute; a null node gives false through the catch.
            do
            {
                if (node.cqmi[attribute] != null)
                {
                    return true;
                }
                node = node.bnfe;
            } while (node != null);
            return false;
        }
        catch (Exception e)
        {
            ErrorLogger2.Log(e);
            return false;
        }
    }

    public static Color GetColorAttribute(ActionBase3 node, string attribute, ActionBase3 context)
    {
        try
        {
            // The nearest value is handed to Formatter.cunj together with the context node,
            // unchanged; without one on the chain, White is returned.
            do
            {
                if (node.cqmi[attribute] != null)
                {
                    return Formatter.cunj(StringTable5.Lookup(-844737079), node.cqmi[attribute] as string, context);
                }
                node = node.bnfe;
            } while (node != null);
            return DefaultBackColor;
        }
        catch (Exception e)
        {
            ErrorLogger2.Log(e);
            return DefaultBackColor;
        }
    }
    #endregion

    #region "tree building"
    private void BuildTree(ParseNode parseNode, CommandFactory factory, ActionBase3 parent, DocumentLoader2 owner)
    {
        try
        {
            // Attributes are read only from slices that pass HasMarkup; other slices reach the
            // factory with an empty AttributeMap.
            if (parseNode.HasMarkup())
            {
                parseNode.ParseAttributes();
            }
            // A null or non-ActionBase3 result from the factory throws here or on the next line,
            // and the catch then drops that slice and all its children.
            ActionBase3 node = (ActionBase3)factory.CreateByName(parseNode.Kind, parseNode.Attributes, parent);
            node.cqmj = owner;
            // For these kinds, and for one more kind only when it fails HasBinding, the node's Tag
            // is the text ExtractInnerText finds after the opening tag.
            if (parseNode.Kind.Equals(StringTable5.Lookup(-844702568))
                || parseNode.Kind.Equals(StringTable5.Lookup(-844748546))
                || parseNode.Kind.Equals(StringTable5.Lookup(-844702394))
                || parseNode.Kind.Equals(StringTable5.Lookup(-844700638))
                || parseNode.Kind.Equals(StringTable5.Lookup(-844725484))
                || parseNode.Kind.Equals(StringTable5.Lookup(-844728507))
                || (parseNode.Kind.Equals(StringTable5.Lookup(-844750416)) && !parseNode.HasBinding()))
            {
                node.Tag = ExtractInnerText(parseNode.Content);
            }
            if (parent != null)
            {
                // The node is attached before its children are built, so it stays in the tree even
                // when building a descendant fails.
                parent.AddChild(node);
            }
            if (parseNode.Kind.Equals(StringTable5.Lookup(-844714505)))
            {
                // The cast throws for a root-kind node of another type, which drops that slice.
                RootNode = (KeywordToken43)node;
            }
            // Only slices that pass HasBinding are split into child slices, which are built in
            // order with this node as parent.
            if (parseNode.HasBinding())
            {
                parseNode.ParseChildren();
                foreach (ParseNode child in parseNode.Children)
                {
                    BuildTree(child, factory, node, owner);
                }
            }
            // Registration happens after the children are built, so nested nodes of these kinds
            // get lower keys than their ancestors: a container holding another container registers
            // the inner one as 0 and the outer as 1.
            if (node.GetTypeName().Equals(StringTable5.Lookup(-844729587)))
            {
                owner.ContainerNodes.Add(owner.ContainerNodes.Count, node);
            }
            if (node.GetTypeName().Equals(StringTable5.Lookup(-844730022)))
            {
                owner.ItemNodes.Add(owner.ItemNodes.Count, node);
            }
        }
        catch (Exception e)
        {
            ErrorLogger2.Log(e);
        }
    }

    private static string ExtractInnerText(string content)
    {
        try
        {
            // Works on the first '>' and the first '<' after it: for <t a=1>Hi</t> they sit at 6
            // and 9, and the result is the two characters from 7, Hi.
            int openEnd = content.IndexOf('>');
            // Content without any '>' is returned whole.
            if (openEnd == -1)
            {
                return content;
            }
            int closeStart = content.IndexOf('<', openEnd);
            // If the next '<' does not start a closing tag, the element holds a nested element and
            // gets no text. When no '<' follows at all, closeStart is -1 and this reads content[0]
            // instead, which for content starting with '<' gives the empty string.
            if (content[closeStart + 1] != '/')
            {
                return string.Empty;
            }
            if (closeStart == -1 && closeStart != -1)
            {
                return string.Empty;
            }
            if (openEnd < closeStart)
            {
                return content.Substring(openEnd + 1, closeStart - openEnd - 1);
            }
            return string.Empty;
        }
        catch (Exception e)
        {
            ErrorLogger2.Log(e);
            return string.Empty;
        }
    }

    public Hashtable CollectSourceItems(DataNode source)
    {
        try
        {
            Hashtable items = new Hashtable();
            // A source with no children gives a fresh empty table; otherwise CollectText fills a
            // new table, which is not copied into SharedItems.
            if (source.bney.Count == 0)
            {
                return new Hashtable();
            }
            CollectText(items, source);
            return items;
        }
        catch (Exception e)
        {
            ErrorLogger2.Log(e);
            return new Hashtable();
        }
    }

    public void CollectTextNodes(ActionBase3 node)
    {
        try
        {
            if (node.bney.Count == 0)
            {
                return;
            }
            foreach (ActionBase3 child in node.bney)
            {
                if (child.GetTypeName().Equals(StringTable5.Lookup(-844702568))
                    || child.GetTypeName().Equals(StringTable5.Lookup(-844750416))
                    || child.GetTypeName().Equals(StringTable5.Lookup(-844702394))
                    || child.GetTypeName().Equals(StringTable5.Lookup(-844748546)))
                {
                    // Only nodes with a non-empty Tag are listed; a null Tag throws, and the catch
                    // ends this level's loop while the caller's loop carries on.
                    if (child.Tag.Length > 0)
                    {
                        TextNodes.Add(TextNodes.Count, child);
                    }
                }
                // Every child is descended into, whether or not it was listed.
                CollectTextNodes(child);
            }
        }
        catch (Exception e)
        {
            ErrorLogger2.Log(e);
        }
    }

    /// <summary>
    /// Tests the node's bnfe, then recurses upward; the node itself is never tested, and reaching
    /// the top without a match gives null without throwing, unlike FindAncestor.
    /// </summary>
    public static ActionBase3 FindParentOfKind(ActionBase3 node, string kind)
    {
        try
        {
            if (node.bnfe != null && node.bnfe.GetTypeName().Equals(kind))
            {
                return node.bnfe;
            }
            if (node.bnfe != null)
            {
                return FindParentOfKind(node.bnfe, kind);
            }
            return null;
        }
        catch (Exception e)
        {
            ErrorLogger2.Log(e);
            return null;
        }
    }

    private static string GetContainerName(ActionBase3 node)
    {
        try
        {
            // The nearest container-kind ancestor supplies the name: its id attribute if present,
            // else the attribute GetOffsetWidth and CreateChangeArgs search by; no container or
            // neither attribute gives the empty string.
            ActionBase3 container = FindParentOfKind(node, StringTable5.Lookup(-844729587));
            if (container == null)
            {
                return string.Empty;
            }
            if (container.cqmi.Contains(StringTable5.Lookup(-844729603)))
            {
                return container.cqmi[StringTable5.Lookup(-844729603)] as string;
            }
            if (container.cqmi.Contains(StringTable5.Lookup(-844729999)))
            {
                return container.cqmi[StringTable5.Lookup(-844729999)] as string;
            }
            return string.Empty;
        }
        catch (Exception e)
        {
            ErrorLogger2.Log(e);
            return string.Empty;
        }
    }

    public void NormalizeTree()
    {
        // Needs a parsed tree; with RootNode null, the private overload throws on its first step
        // and only logs.
        NormalizeTree(RootNode);
    }

    public static string ToTitleCase(string text)
    {
        try
        {
            string result = string.Empty;
            string previous = string.Empty;
            string current = string.Empty;
            // Each character is upper-cased when the character before it equals one of two
            // looked-up strings and lower-cased otherwise, using the current culture; a null text
            // throws and comes back as null.
            for (int i = 0; i < text.Length; i++)
            {
                char character = text[i];
                current = character.ToString();
                if (previous.Equals(StringTable5.Lookup(-844756260)) || previous.Equals(StringTable5.Lookup(-844757322)))
                {
                    current = current.ToUpper();
                }
                else
                {
                    current = current.ToLower();
                }
                result += current;
                previous = character.ToString();
            }
            return result;
        }
        catch (Exception e)
        {
            ErrorLogger2.Log(e);
            return text;
        }
    }

    public void ProcessEntries()
    {
        try
        {
            ActionBase3 entries;
            // Only the first descendant of this kind is processed; with RootNode null,
            // FindDescendantOfKind reports null and the method returns quietly.
            FindDescendantOfKind(RootNode, StringTable5.Lookup(-844700611), out entries);
            if (entries == null)
            {
                return;
            }
            // Levels start at 0 here and become 1 on the first entry below.
            RegisterEntry(entries, 0);
        }
        catch (Exception e)
        {
            ErrorLogger2.Log(e);
        }
    }

    private void RegisterEntry(ActionBase3 node, int level)
    {
        try
        {
            // The level counts the entry-kind nodes on the path, this one included, and other
            // kinds pass it down unchanged: an entry inside an entry under the starting node gets
            // 1 and the inner one 2.
            if (node.GetTypeName().Equals(StringTable5.Lookup(-844700655)))
            {
                level++;
                string text = string.Empty;
                ActionBase3 holder;
                // The entry's text is the Tag of the first text-kind node inside its first
                // holder-kind descendant, or empty when either is missing.
                FindDescendantOfKind(node, StringTable5.Lookup(-844700638), out holder);
                if (holder != null && holder.bney.Count > 0)
                {
                    ActionBase3 textNode;
                    FindDescendantOfKind(holder, StringTable5.Lookup(-844702568), out textNode);
                    if (textNode != null)
                    {
                        text = textNode.Tag;
                    }
                }
                TextOptions2 options = new TextOptions2();
                options.dmio = level.ToString();
                options.dmip = text;
                // The first key attribute takes priority; when it is present but already
                // registered, the second attribute is not tried, and an entry with neither is not
                // stored though its children are still visited.
                if (node.cqmi.Contains(StringTable5.Lookup(-844725469)))
                {
                    // A null key value makes the Hashtable throw, and the catch then skips this
                    // entry's children.
                    if (!EntryOptions.Contains(node.cqmi[StringTable5.Lookup(-844725469)] as string))
                    {
                        EntryOptions.Add(node.cqmi[StringTable5.Lookup(-844725469)] as string, options);
                    }
                }
                else if (node.cqmi.Contains(StringTable5.Lookup(-844702810)) && !EntryOptions.Contains(node.cqmi[StringTable5.Lookup(-844702810)] as string))
                {
                    EntryOptions.Add(node.cqmi[StringTable5.Lookup(-844702810)] as string, options);
                }
            }
            if (node.bney.Count > 0)
            {
                foreach (ActionBase3 child in node.bney)
                {
                    RegisterEntry(child, level);
                }
            }
        }
        catch (Exception e)
        {
            ErrorLogger2.Log(e);
        }
    }
    #endregion

    #region "layout sizes"
    private static string[] GetSizeKeys()
    {
        // A new array on each call; its order sets the priority in GetColumnCount, GetSpacing and
        // GetOffsetWidth.
        return new string[]
        {
            StringTable5.Lookup(-844738425),
            StringTable5.Lookup(-844726018),
            StringTable5.Lookup(-844736551),
            StringTable5.Lookup(-844726352)
        };
    }

    public static int GetColumnCount(ActionBase3 node)
    {
        // No try block here: a bad DefaultWidth, an unexpected property type or a null node throws
        // to the caller.
        int width = Convert.ToInt32(DefaultWidth);
        ActionBase3 layout;
        // The first descendant whose type name equals this node's Description may replace the
        // width with its numeric property.
        FindDescendantOfKind(node, node.Description, out layout);
        if (layout != null)
        {
            if (layout.cqmk.ContainsKey(StringTable5.Lookup(-844726213)))
            {
                width = Convert.ToInt32((layout.cqmk[StringTable5.Lookup(-844726213)] as FactoryProduct196).ancr);
            }
        }
        // The first key carried as an attribute by any descendant decides: its property value is
        // returned for the two resolver types and 0 for any other type, and later keys are not
        // tried.
        foreach (string key in GetSizeKeys())
        {
            // FindWithAttribute tests the attribute table, but the value is read from the property
            // table under the same key.
            ActionBase3 sized = FindWithAttribute(node, key);
            if (sized != null)
            {
                if (sized.cqmk[key] is PercentageResolver)
                {
                    return Convert.ToInt32((sized.cqmk[key] as PercentageResolver).ancr);
                }
                if (sized.cqmk[key] is PercentFormulaEvaluator)
                {
                    return Convert.ToInt32((sized.cqmk[key] as PercentFormulaEvaluator).ancr);
                }
                return 0;
            }
        }
        // Without any sized descendant, a third of the width in integer division: 100 gives 33.
        return width / 3;
    }

    public static int GetSpacing(ActionBase3 node)
    {
        // Same width and key search as GetColumnCount, but the value is always cast to
        // PercentageResolver; another type makes the cast null and the read throws to the caller.
        // Without a sized descendant the full width is returned.
        int width = Convert.ToInt32(DefaultWidth);
        ActionBase3 layout;
        FindDescendantOfKind(node, node.Description, out layout);
        if (layout != null)
        {
            if (layout.cqmk.ContainsKey(StringTable5.Lookup(-844726213)))
            {
                width = Convert.ToInt32((layout.cqmk[StringTable5.Lookup(-844726213)] as FactoryProduct196).ancr);
            }
        }
        foreach (string key in GetSizeKeys())
        {
            ActionBase3 sized = FindWithAttribute(node, key);
            if (sized != null)
            {
                return Convert.ToInt32((sized.cqmk[key] as PercentageResolver).ancr);
            }
        }
        return width;
    }

    public static int GetOffsetWidth(ActionBase3 node)
    {
        int width = Convert.ToInt32(DefaultWidth);
        foreach (string key in GetSizeKeys())
        {
            // A size key resolved through the property tables of the node or its ancestors wins
            // outright; Convert.ToInt32 throws to the caller on non-numeric text.
            string value = GetStyleValue(node, key);
            if (StreamCopier.beqi(value))
            {
                return Convert.ToInt32(value);
            }
        }
        string containerName = GetContainerName(node);
        // The container is looked up from the owner's root, through cqmj, by the name
        // GetContainerName returned; FindDescendant's CachedRoot gate applies.
        ActionBase3 container = FindDescendant(node.cqmj.RootNode, StringTable5.Lookup(-844729999), containerName);
        if (container != null)
        {
            if (container.cqmk.ContainsKey(StringTable5.Lookup(-844726213)))
            {
                // Its width property replaces DefaultWidth, then insets are subtracted from the
                // container itself when it is of the item kind, or else from its first descendant
                // of another kind.
                width = Convert.ToInt32((container.cqmk[StringTable5.Lookup(-844726213)] as FactoryProduct196).ancr);
            }
            if (container.GetTypeName().Equals(StringTable5.Lookup(-844730022)))
            {
                width = SubtractInsets(container, width);
            }
            else
            {
                ActionBase3 item;
                FindDescendantOfKind(container, StringTable5.Lookup(-844730083), out item);
                if (item != null)
                {
                    width = SubtractInsets(item, width);
                }
            }
        }
        return width;
    }

    private static int SubtractInsets(ActionBase3 node, int width)
    {
        // Subtracts each of six properties that is present, each expected as its own type; from
        // 600 with only two of them, 10 and 20, the result is 570. A property of another type
        // makes the cast null and throws to the caller.
        if (node.cqmk.ContainsKey(StringTable5.Lookup(-844736721)))
        {
            width -= Convert.ToInt32((node.cqmk[StringTable5.Lookup(-844736721)] as FactoryProduct159).ancr);
        }
        if (node.cqmk.ContainsKey(StringTable5.Lookup(-844736707)))
        {
            width -= Convert.ToInt32((node.cqmk[StringTable5.Lookup(-844736707)] as DefaultNameProvider5).ancr);
        }
        if (node.cqmk.ContainsKey(StringTable5.Lookup(-844738491)))
        {
            width -= Convert.ToInt32((node.cqmk[StringTable5.Lookup(-844738491)] as FactoryProduct185).ancr);
        }
        if (node.cqmk.ContainsKey(StringTable5.Lookup(-844738478)))
        {
            width -= Convert.ToInt32((node.cqmk[StringTable5.Lookup(-844738478)] as FactoryProduct186).ancr);
        }
        if (node.cqmk.ContainsKey(StringTable5.Lookup(-844704080)))
        {
            width -= Convert.ToInt32((node.cqmk[StringTable5.Lookup(-844704080)] as FactoryProduct44).ancr);
        }
        if (node.cqmk.ContainsKey(StringTable5.Lookup(-844703928)))
        {
            width -= Convert.ToInt32((node.cqmk[StringTable5.Lookup(-844703928)] as FactoryProduct48).ancr);
        }
        return width;
    }
    #endregion

    #region "tree processing"
    private void NormalizeTree(ActionBase3 node)
    {
        try
        {
            // Pre-order: Finish runs on a node before its children, then a Description that fails
            // the StreamCopier.beqi check is replaced with the container name; an exception skips
            // the node's whole subtree.
            node.Finish();
            if (!StreamCopier.beqi(node.Description))
            {
                node.Description = GetContainerName(node);
            }
            if (node.bney.Count > 0)
            {
                foreach (ActionBase3 child in node.bney)
                {
                    NormalizeTree(child);
                }
            }
        }
        catch (Exception e)
        {
            ErrorLogger2.Log(e);
        }
    }

    public void ResolveStyles()
    {
        // Starts at RootNode; with it null, the private overload throws and only logs.
        ResolveStyles(RootNode);
    }

    private static ChangeArgs CreateChangeArgs(ActionBase3 node)
    {
        try
        {
            // When Description passes the StreamCopier.beqi check, the item-kind node named by it
            // under the owner's root supplies both values, provided it holds both properties;
            // otherwise DefaultWidth and DefaultLineHeight, 20, are used.
            if (StreamCopier.beqi(node.Description))
            {
                ActionBase3 item = FindNodeByAttribute(node.cqmj.RootNode, StringTable5.Lookup(-844730022), StringTable5.Lookup(-844729999), node.Description);
                if (item != null && item.cqmk.Contains(StringTable5.Lookup(-844726070)) && item.cqmk.Contains(StringTable5.Lookup(-844726213)))
                {
                    return new ChangeArgs(
                        Convert.ToInt32((item.cqmk[StringTable5.Lookup(-844726213)] as FactoryProduct196).ancr),
                        Convert.ToInt32((item.cqmk[StringTable5.Lookup(-844726070)] as DynamicValueResolver).ancr));
                }
            }
            return new ChangeArgs(Convert.ToInt32(DefaultWidth), Convert.ToInt32(DefaultLineHeight));
        }
        catch (Exception e)
        {
            ErrorLogger2.Log(e);
            // On an exception the parameterless ChangeArgs is returned.
            return new ChangeArgs();
        }
    }

    private void ResolveStyles(ActionBase3 node)
    {
        try
        {
            // A node gets cqmt only when it has a bnfe whose cqmt is still null; since parents are
            // visited first, a tree with no cqmt values ends with them set only on the root's
            // direct children.
            if (node.bnfe != null && node.bnfe.cqmt == null)
            {
                node.cqmt = CreateChangeArgs(node);
            }
            // Each property's Accept receives the node, in the Hashtable's enumeration order; a
            // value that is not a ResourceBase throws and the catch skips the node's children.
            if (node.cqmk.Count > 0)
            {
                foreach (DictionaryEntry entry in node.cqmk)
                {
                    (entry.Value as ResourceBase).Accept(node);
                }
            }
            if (node.bney.Count > 0)
            {
                foreach (ActionBase3 child in node.bney)
                {
                    ResolveStyles(child);
                }
            }
        }
        catch (Exception e)
        {
            ErrorLogger2.Log(e);
        }
    }
    #endregion

    #region"Method to get the Elements having data"
    public void CollectItems(ActionBase3 node)
    {
        try
        {
            if (node.bney.Count == 0)
            {
                return;
            }
            foreach (ActionBase3 child in node.bney)
            {
                // Nodes of these eight kinds are appended to the static CollectedItems; nodes of
                // the one kind tested below are listed but their descendants are not visited.
                if (child.GetTypeName().Equals(StringTable5.Lookup(-844702568))
                    || child.GetTypeName().Equals(StringTable5.Lookup(-844750416))
                    || child.GetTypeName().Equals(StringTable5.Lookup(-844702394))
                    || child.GetTypeName().Equals(StringTable5.Lookup(-844748546))
                    || child.GetTypeName().Equals(StringTable5.Lookup(-844727196))
                    || child.GetTypeName().Equals(StringTable5.Lookup(-844717856))
                    || child.GetTypeName().Equals(StringTable5.Lookup(-844725929))
                    || child.GetTypeName().Equals(StringTable5.Lookup(-844724904)))
                {
                    CollectedItems.Add(CollectedItems.Count, child);
                }
                if (!child.GetTypeName().Equals(StringTable5.Lookup(-844717856)))
                {
                    CollectItems(child);
                }
            }
        }
        catch (Exception e)
        {
            ErrorLogger2.Log(e);
        }
    }

    public void BuildSourceTable()
    {
        try
        {
            // Returns at once when there is no root or the root has no children.
            if (RootNode == null)
            {
                return;
            }
            if (RootNode.bney.Count <= 0)
            {
                return;
            }
            Hashtable leaves = new Hashtable();
            CollectLeafNodes(RootNode, leaves);
        }
        catch (Exception e)
        {
            ErrorLogger2.Log(e);
        }
    }

    private void CollectLeafNodes(ActionBase3 node, Hashtable leaves)
    {
        try
        {
            if (node.bney.Count == 0)
            {
                return;
            }
            foreach (ActionBase3 child in node.bney)
            {
                // Childless descendants are appended with count keys in pre-order; nodes with
                // children are only descended into.
                if (child.bney.Count == 0)
                {
                    leaves.Add(leaves.Count, child);
                }
                if (child.bney.Count > 0)
                {
                    CollectLeafNodes(child, leaves);
                }
            }
        }
        catch (Exception e)
        {
            ErrorLogger2.Log(e);
        }
    }

    public static void CollectNodes(ActionBase3 node, Hashtable nodes)
    {
        try
        {
            if (node.bney.Count == 0)
            {
                return;
            }
            foreach (ActionBase3 child in node.bney)
            {
                // Like CollectTextNodes, plus one more kind that is listed even with an empty Tag
                // and whose descendants are skipped; Tag.Length is evaluated first, so a null Tag
                // throws even for that kind.
                if (child.GetTypeName().Equals(StringTable5.Lookup(-844702568))
                    || child.GetTypeName().Equals(StringTable5.Lookup(-844750416))
                    || child.GetTypeName().Equals(StringTable5.Lookup(-844702394))
                    || child.GetTypeName().Equals(StringTable5.Lookup(-844748546))
                    || child.GetTypeName().Equals(StringTable5.Lookup(-844717856)))
                {
                    if (child.Tag.Length > 0 || child.GetTypeName().Equals(StringTable5.Lookup(-844717856)))
                    {
                        nodes.Add(nodes.Count, child);
                    }
                }
                if (!child.GetTypeName().Equals(StringTable5.Lookup(-844717856)))
                {
                    CollectNodes(child, nodes);
                }
            }
        }
        catch (Exception e)
        {
            ErrorLogger2.Log(e);
        }
    }

    public static void CollectNamedValues(ActionBase3 node, Hashtable nodes)
    {
        try
        {
            if (node.bney.Count == 0)
            {
                return;
            }
            string title = string.Empty;
            foreach (ActionBase3 child in node.bney)
            {
                if (child.GetTypeName().Equals(StringTable5.Lookup(-844702568))
                    || child.GetTypeName().Equals(StringTable5.Lookup(-844750416))
                    || child.GetTypeName().Equals(StringTable5.Lookup(-844702394))
                    || child.GetTypeName().Equals(StringTable5.Lookup(-844748546))
                    || child.GetTypeName().Equals(StringTable5.Lookup(-844717856)))
                {
                    // The title is resolved up the bnfe chain, so a node takes the title of its
                    // nearest titled ancestor; only four looked-up titles qualify.
                    title = GetAttributeText(child, StringTable5.Lookup(-844729556));
                    if (title.Equals(StringTable5.Lookup(-844677154)) || title.Equals(StringTable5.Lookup(-844677130)) || title.Equals(StringTable5.Lookup(-844703864)) || title.Equals(StringTable5.Lookup(-844703839)))
                    {
                        if (child.Tag.Length > 0 || child.GetTypeName().Equals(StringTable5.Lookup(-844717856)))
                        {
                            nodes.Add(nodes.Count, child);
                        }
                    }
                }
                if (!child.GetTypeName().Equals(StringTable5.Lookup(-844717856)))
                {
                    CollectNamedValues(child, nodes);
                }
            }
        }
        catch (Exception e)
        {
            ErrorLogger2.Log(e);
        }
    }

    /// <summary>
    /// Joins the text of the descendants into runs and stores each run in the table.
    /// </summary>
    public static void CollectText(Hashtable texts, ActionBase3 node)
    {
        try
        {
            if (node.bney.Count == 0)
            {
                return;
            }
            // One run at a time: text-kind Tags are joined until a node of the kind tested below
            // starts a new run.
            string text = string.Empty;
            foreach (ActionBase3 child in node.bney)
            {
                if (child.GetTypeName().Equals(StringTable5.Lookup(-844702568))
                    || child.GetTypeName().Equals(StringTable5.Lookup(-844750416))
                    || child.GetTypeName().Equals(StringTable5.Lookup(-844702394))
                    || child.GetTypeName().Equals(StringTable5.Lookup(-844748546)))
                {
                    // That kind closes the current run, if non-empty, and its own Tag starts the
                    // next one.
                    if (child.GetTypeName().Equals(StringTable5.Lookup(-844750416)) && text.Length > 0)
                    {
                        texts.Add(texts.Count, text);
                        text = string.Empty;
                    }
                    text += child.Tag;
                    // The replacement repeats while any occurrence remains, so one that produces a
                    // new occurrence is replaced as well.
                    while (text.IndexOf(StringTable5.Lookup(-844715257)) > -1)
                    {
                        text = text.Replace(StringTable5.Lookup(-844715257), StringTable5.Lookup(-844756260));
                    }
                }
                // Runs from deeper levels are added during the loop, before this level's last run:
                // children a (text), E (not text, holding text x) and b (text) store x under key 0
                // and ab under key 1.
                CollectText(texts, child);
            }
            // The run still open at the end is stored too.
            if (text.Length > 0)
            {
                texts.Add(texts.Count, text);
            }
        }
        catch (Exception e)
        {
            ErrorLogger2.Log(e);
        }
    }
    #endregion

    #region "node list"
    public void LoadNodeList()
    {
        try
        {
            XmlNamespaceManager namespaces = new XmlNamespaceManager(Document.NameTable);
            // The prefix registered here is the one the XPath expression can use for namespaced
            // names; SelectNodes gives an empty list when nothing matches.
            namespaces.AddNamespace(StringTable5.Lookup(-844714484), StringTable5.Lookup(-844714396));
            NodeList = Document.SelectNodes(StringTable5.Lookup(-844677233), namespaces);
        }
        catch (Exception e)
        {
            ErrorLogger2.Log(e);
        }
    }

    public string GetNodeValue(int index)
    {
        try
        {
            // An index past the end, a missing attribute or a null NodeList all throw here, and
            // the caller gets the empty string.
            return NodeList[index].Attributes[StringTable5.Lookup(-844728622)].Value;
        }
        catch (Exception e)
        {
            ErrorLogger2.Log(e);
            return string.Empty;
        }
    }
    #endregion

    #region"Method to split the text at the given position"
    /// <summary>
    /// Splits the text at the given position into head, separator and tail
    /// when the characters around the position allow it.
    /// </summary>
    public static string[] WrapText(int position, ActionBase3 node, string text, string format)
    {
        try
        {
            // Three slots: head, separator and tail; an unsplit result keeps the text in slot 0
            // and leaves the others null.
            string[] parts = new string[3];
            string firstPattern = StringTable5.Lookup(-844677210);
            string secondPattern = StringTable5.Lookup(-844677199);
            string separator = StringTable5.Lookup(-844748075);
            // Default minimum characters before and after the split point; node properties can
            // replace either.
            int minBefore = 2;
            int minAfter = 2;
            if (node.cqmk.Contains(StringTable5.Lookup(-844679069)))
            {
                minBefore = Convert.ToInt32((node.cqmk[StringTable5.Lookup(-844679069)] as FactoryProduct124).ancr);
            }
            if (node.cqmk.Contains(StringTable5.Lookup(-844679156)))
            {
                minAfter = Convert.ToInt32((node.cqmk[StringTable5.Lookup(-844679156)] as FactoryProduct125).ancr);
            }
            // Too close to either end: for a 10-character text, position 1 or 9 leaves it whole.
            if (position < minBefore || text.Length - position < minAfter)
            {
                parts[0] = text;
                return parts;
            }
            // Catches positions at the last character or beyond when the minimum after has been
            // set below 2.
            if (position >= text.Length - 1)
            {
                parts[0] = text;
                return parts;
            }
            if (node.cqmk.Contains(StringTable5.Lookup(-844679117)))
            {
                separator = (node.cqmk[StringTable5.Lookup(-844679117)] as FactoryProduct121).ancr;
            }
            // The characters two before, one before and at the position are tested against both
            // patterns, and the head and tail against the first; a minimum before of 0 or 1 lets
            // position - 2 go negative, which throws and gives the one-element result.
            Match firstAtSecondBefore = Regex.Match(new String(text[position - 2], 1), firstPattern);
            Match firstAtPrevious = Regex.Match(new String(text[position - 1], 1), firstPattern);
            Match firstAtPosition = Regex.Match(new String(text[position], 1), firstPattern);
            Match secondAtSecondBefore = Regex.Match(new String(text[position - 2], 1), secondPattern);
            Match secondAtPrevious = Regex.Match(new String(text[position - 1], 1), secondPattern);
            Match secondAtPosition = Regex.Match(new String(text[position], 1), secondPattern);
            Match firstInHead = Regex.Match(text.Substring(0, position), firstPattern);
            Match firstInTail = Regex.Match(text.Substring(position, text.Length - position), firstPattern);
            // Unless one of these combinations of matches holds, the text stays whole.
            if (!(firstAtPrevious.Success && firstAtPosition.Success && secondAtSecondBefore.Success && position > text.Length)
                && !(secondAtPrevious.Success && secondAtPosition.Success && firstAtSecondBefore.Success && firstInTail.Success)
                && !(firstAtPrevious.Success && firstInTail.Success)
                && !(secondAtPrevious.Success && firstAtSecondBefore.Success && secondAtPosition.Success && firstInTail.Success)
                && !(secondAtPrevious.Success && secondAtPosition.Success && firstInHead.Success && firstInTail.Success))
            {
                parts[0] = text;
                return parts;
            }
            // Only the format equal to DefaultFormat's string splits; any other format returns all
            // three slots null.
            if (format.Equals(StringTable5.Lookup(-844710216)))
            {
                if (position < minBefore)
                {
                    position = minBefore;
                }
                // A 10-character text split at 4 with a minimum after of 2 gives a 4-character
                // head, the separator and a 6-character tail starting at index 4.
                if (text.Length < (position + minAfter))
                {
                    parts[0] = text;
                }
                else
                {
                    parts[0] = text.Substring(0, position);
                    parts[1] = separator;
                    parts[2] = text.Substring(parts[0].Length, text.Length - parts[0].Length);
                }
            }
            return parts;
        }
        catch (Exception e)
        {
            ErrorLogger2.Log(e);
            // An exception, including one from a null format, gives a one-element array rather
            // than three slots.
            string[] parts = new string[1];
            parts[0] = text;
            return parts;
        }
    }
    #endregion

    #region"Method to copy the entries of one Hashtable into another"
    private static void CopyEntries(Hashtable source, Hashtable target)
    {
        try
        {
            foreach (System.Collections.DictionaryEntry entry in source)
            {
                // An entry whose key is already in target replaces the earlier value.
                target[entry.Key] = entry.Value;
            }
        }
        catch (Exception e)
        {
            ErrorLogger2.Log(e);
        }
    }
    #endregion

    #region "named items"
    public void BuildNodeText()
    {
        try
        {
            // One texts table is reused for all containers, so CollectText keeps appending and
            // each copy into SharedItems writes the whole table so far. Containers are visited in
            // the Hashtable's enumeration order, which need not follow insertion order.
            Hashtable texts = new Hashtable();
            if (ContainerNodes.Count > 0)
            {
                foreach (DictionaryEntry entry in ContainerNodes)
                {
                    CollectText(texts, entry.Value as ActionBase3);
                    if (texts.Count > 0)
                    {
                        CopyEntries(texts, SharedItems);
                    }
                }
            }
        }
        catch (Exception e)
        {
            ErrorLogger2.Log(e);
        }
    }

    public void RegisterNamedItems()
    {
        try
        {
            // Indexes 0 to Count - 1 match the count keys that BuildTree and ParseXml use.
            for (int index = 0; index < ItemNodes.Count; index++)
            {
                object item = ItemNodes[index];
                // Only items with children take Description from their id attribute; an item that
                // is not a ControlItem makes the cast null and the catch ends the loop for the
                // remaining items.
                if ((item as ActionBase3).bney.Count > 0 && (item as ControlItem).cqmi.ContainsKey(StringTable5.Lookup(-844729603)))
                {
                    (item as ControlItem).Description = (item as ControlItem).cqmi[StringTable5.Lookup(-844729603)] as string;
                }
                if ((item as ControlItem).Description != null && !NamedItems.Contains((item as ControlItem).Description))
                {
                    // The first item with a given Description is registered, and later items
                    // with the same Description are skipped.
                    NamedItems.Add((item as ControlItem).Description, item as ItemRecord2);
                }
            }
        }
        catch (Exception e)
        {
            ErrorLogger2.Log(e);
        }
    }
    #endregion

    #region"Method to load the image referenced by the content"
    /// <summary>
    /// Loads the referenced image from its own path or from the given folder;
    /// returns a single white pixel when it cannot be found.
    /// </summary>
    public System.Drawing.Bitmap LoadImage(string name, String reference, String folder)
    {
        try
        {
            // Only references containing the looked-up marker are loaded; the first four
            // characters and the last one are cut off to get the path, so a 12-character reference
            // keeps characters 4 to 10.
            if (reference.IndexOf(StringTable5.Lookup(-844703277)) != -1)
            {
                string path = reference.Remove(0, 4);
                path = path.Remove(path.Length - 1, 1);
                if (File.Exists(path))
                {
                    // Image.FromFile keeps the file open for the lifetime of the returned image;
                    // an image that does not cast to Bitmap throws and gives the blank pixel.
                    return (System.Drawing.Bitmap)System.Drawing.Image.FromFile(path);
                }
                // Next the path is tried relative to folder, joined with a looked-up separator.
                if (File.Exists(folder + StringTable5.Lookup(-844751177) + path))
                {
                    return (System.Drawing.Bitmap)System.Drawing.Image.FromFile(folder + StringTable5.Lookup(-844751177) + path);
                }
            }
            // Callers always receive a bitmap, never null.
            System.Drawing.Bitmap blank = new System.Drawing.Bitmap(1, 1);
            blank.SetPixel(0, 0, Color.White);
            return blank;
        }
        catch (Exception e)
        {
            ErrorLogger2.Log(e);
            System.Drawing.Bitmap blank = new System.Drawing.Bitmap(1, 1);
            blank.SetPixel(0, 0, Color.White);
            return blank;
        }
    }
    #endregion

    #region "Method to check the value is whether digit or not"
    /// <summary>
    /// Method to check the value is whether digit or not.
    /// </summary>
    /// <param name="value"></param>
    /// <returns></returns>
    public static bool IsNumericValue(String value)
    {
        try
        {
            if (value == null)
            {
                return false;
            }
            // For a value ending in one of seven looked-up suffixes, the character third from the
            // end decides: for a 5-character value that is index 2. A value shorter than 3
            // characters throws in Substring and gives false through the outer catch.
            if (value.EndsWith(StringTable5.Lookup(-844752525)) || value.EndsWith(StringTable5.Lookup(-844740173)) || value.EndsWith(StringTable5.Lookup(-844740001)) || value.EndsWith(StringTable5.Lookup(-844740166)) || value.EndsWith(StringTable5.Lookup(-844740031)) || value.EndsWith(StringTable5.Lookup(-844740024)) || value.EndsWith(StringTable5.Lookup(-844740187)))
            {
                String digit = value.Substring(value.Length - 3, 1);
                // A result other than Int32.MinValue from Conversions.ParseIntOrMin counts as a
                // parsed digit.
                if (Conversions.ParseIntOrMin(digit) != Int32.MinValue)
                {
                    return true;
                }
            }
            // Text that really is Int32.MinValue falls through to Convert.ToDecimal, which accepts
            // it, so it still gives true.
            if (Conversions.ParseIntOrMin(value) != Int32.MinValue)
            {
                return true;
            }
            else
            {
                try
                {
                    // Parsed with the current culture; empty or non-numeric text throws and gives
                    // false.
                    Convert.ToDecimal(value);
                    return true;
                }
                catch (Exception)
                {
                    return false;
                }
            }
        }
        catch (Exception e)
        {
            ErrorLogger2.Log(StringTable5.Lookup(-844678953) + value);
            ErrorLogger2.Log(e);
            return false;
        }
    }
    #endregion

    #region "ParseNode"
    /// <summary>
    /// A slice of markup with its kind, parsed attributes and child slices; tagStart, tagName and
    /// tagEnd form a cursor that successive ParseChildren calls move forward through Content.
    /// </summary>
    private sealed class ParseNode
    {
        public int StartIndex;
        public int EndIndex;
        public string Kind;
        public string Content;
        private int tagStart;
        private string tagName;
        /// <summary>
        /// The value 2 marks that ParseChildren has not run yet; a real tag end at index 2 would be
        /// read the same way.
        /// </summary>
        private int tagEnd = 2;
        public ArrayList Children = new ArrayList();
        public AttributeMap Attributes = new AttributeMap();

        public ParseNode()
        {
        }

        public ParseNode(string content, string kind)
        {
            Content = content;
            Kind = kind;
        }

        public bool HasMarkup()
        {
            // Both markers must be present, and IndexOf's third argument is a count, so the first
            // marker must occur before the first position of the second.
            return StreamCopier.bequ(Content, StringTable5.Lookup(-844677469), true)
                && StreamCopier.bequ(Content, StringTable5.Lookup(-844753855), true)
                && Content.IndexOf(StringTable5.Lookup(-844677469), 0, Content.IndexOf(StringTable5.Lookup(-844753855))) > -1;
        }

        /// <summary>
        /// Reads the name/value pairs of the opening tag into the attributes.
        /// </summary>
        public void ParseAttributes()
        {
            try
            {
                // Only the text before the first closing marker is read; four looked-up strings
                // are removed from it and a trailing '/' is dropped.
                int headerEnd = Content.IndexOf(StringTable5.Lookup(-844753855));
                string header = Content.Substring(0, headerEnd);
                header = header.Replace(StringTable5.Lookup(-844745277), string.Empty).Replace(StringTable5.Lookup(-844706391), string.Empty).Replace(StringTable5.Lookup(-844756039), string.Empty).Replace(StringTable5.Lookup(-844753855), string.Empty);
                if (header[header.Length - 1].Equals('/'))
                {
                    header = header.Substring(0, header.Length - 1);
                }
                // Splitting on '=' gives pieces P0, P1 and P2 for two pairs: the first takes its
                // name from the end of P0 after the last separator and its value from P1 up to
                // P1's last separator; the second takes its name from the rest of P1 and all of P2
                // as its value.
                string[] pairs = header.Split('=');
                for (int i = 0; i < pairs.Length - 1; i++)
                {
                    int nameStart = pairs[i].LastIndexOf(StringTable5.Lookup(-844756260));
                    string name = pairs[i].Substring(nameStart, pairs[i].Length - nameStart);
                    int valueEnd;
                    if (i < pairs.Length - 2)
                    {
                        valueEnd = pairs[i + 1].LastIndexOf(StringTable5.Lookup(-844756260)) - 1;
                    }
                    else
                    {
                        valueEnd = pairs[i + 1].Length - 1;
                    }
                    // A separator at index 0 of the next piece gives -1 here, and the whole piece
                    // becomes the value.
                    if (valueEnd == -1)
                    {
                        valueEnd = pairs[i + 1].Length - 1;
                    }
                    string value = pairs[i + 1].Substring(0, valueEnd + 1);
                    // Names and values are trimmed, and a repeated name keeps its first value.
                    if (!Attributes.Contains(name.Trim()))
                    {
                        Attributes.Add(name.Trim(), value.Trim());
                    }
                }
            }
            catch (Exception e)
            {
                ErrorLogger2.Log(e);
            }
        }

        public bool HasBinding()
        {
            // The search starts at index 1, so an occurrence at the very first character does not
            // count.
            return Content.IndexOf(StringTable5.Lookup(-844677461), 1) > -1;
        }

        /// <summary>
        /// Splits the content into text and element children.
        /// </summary>
        public void ParseChildren()
        {
            try
            {
                // Each call adds at most the text before the next element and that element, then
                // recurses from the element's end; on the first call the text starts after the
                // first closing marker.
                int textStart = tagEnd;
                if (tagEnd == 2)
                {
                    textStart = Content.IndexOf(StringTable5.Lookup(-844753855));
                }
                // tagEnd is -1 after FindTagEnd found no end, which stops the scan.
                if (tagEnd == -1)
                {
                    return;
                }
                tagStart = Content.IndexOf(StringTable5.Lookup(-844677461), tagEnd);
                // No further element: the text between the last end and the next occurrence of the
                // looked-up marker becomes a final text child.
                if (tagStart == -1)
                {
                    int textEnd = Content.IndexOf(StringTable5.Lookup(-844756039), tagEnd);
                    int length = textEnd - tagEnd - 1;
                    if (length > 0)
                    {
                        string text = Content.Substring(tagEnd + 1, length);
                        if (text.Length > 0)
                        {
                            Children.Add(new ParseNode(text, StringTable5.Lookup(-844702568)));
                        }
                    }
                    return;
                }
                int spaceIndex = Content.IndexOf(StringTable5.Lookup(-844756260), tagStart);
                int closeIndex = Content.IndexOf(StringTable5.Lookup(-844753855), tagStart);
                int nameEnd = closeIndex;
                // The name ends at the first separator or closing marker, whichever comes first.
                if (spaceIndex != -1 && spaceIndex < closeIndex)
                {
                    nameEnd = spaceIndex;
                }
                string name = Content.Substring(tagStart, nameEnd - tagStart);
                tagName = name.Replace(StringTable5.Lookup(-844677461), string.Empty).Replace(StringTable5.Lookup(-844751364), string.Empty).Trim();
                FindTagEnd();
                // Leading text runs from textStart + 1 to tagStart - 1: with textStart 5 and
                // tagStart 9 it is the three characters at 6, 7 and 8, with comments removed.
                int textLength = tagStart - 1 - textStart;
                if (textLength > 0)
                {
                    string leading = Content.Substring(textStart + 1, textLength);
                    leading = RemoveComments(leading);
                    if (leading.Length > 0)
                    {
                        Children.Add(new ParseNode(leading, StringTable5.Lookup(-844702568)));
                    }
                }
                string element = string.Empty;
                // The element slice runs from tagStart to tagEnd inclusive; when tagEnd is -1 the
                // length is not positive, nothing is added and the next call stops at the -1
                // check.
                if (tagEnd - tagStart + 1 > 0)
                {
                    element = Content.Substring(tagStart, tagEnd - tagStart + 1);
                }
                if (element.Length > 0)
                {
                    Children.Add(new ParseNode(element, tagName));
                }
                // One level of recursion per child, so the call depth grows with the number of
                // children.
                if (tagEnd < Content.Length)
                {
                    ParseChildren();
                }
            }
            catch (Exception e)
            {
                ErrorLogger2.Log(e);
            }
        }

        private static string RemoveComments(string text)
        {
            try
            {
                if (text.IndexOf(StringTable5.Lookup(-844677456)) == -1)
                {
                    return text;
                }
                int start = text.IndexOf(StringTable5.Lookup(-844677456));
                int end = text.IndexOf(StringTable5.Lookup(-844677307));
                // Each round removes from the first start marker through three characters past the
                // first end marker: with start 4 and end 10, the nine characters at 4 to 12. It
                // stops when either marker is missing or the end comes before the start.
                while (start != -1 && end != -1 && start < end)
                {
                    text = text.Remove(start, end - start + 3);
                    start = text.IndexOf(StringTable5.Lookup(-844677456));
                    end = text.IndexOf(StringTable5.Lookup(-844677307));
                }
                return text;
            }
            catch (Exception e)
            {
                ErrorLogger2.Log(e);
                return text;
            }
        }

        private void FindTagEnd()
        {
            try
            {
                int selfCloseIndex = Content.IndexOf(StringTable5.Lookup(-844706391), tagStart);
                // A self-closing marker with neither of two markers between the tag start and it
                // belongs to this tag, and tagEnd becomes the character after it.
                if (selfCloseIndex != -1)
                {
                    string inner = Content.Substring(tagStart + 1, selfCloseIndex - tagStart - 1);
                    if (inner.IndexOf(StringTable5.Lookup(-844756039)) == -1 && inner.IndexOf(StringTable5.Lookup(-844753855)) == -1)
                    {
                        tagEnd = selfCloseIndex + 1;
                        return;
                    }
                }
                string closeTag = StringTable5.Lookup(-844677301) + tagName + StringTable5.Lookup(-844753855);
                // Otherwise the close tag built from tagName is searched; without one, the next
                // self-closing marker is used, or -1 when there is none.
                tagEnd = Content.IndexOf(closeTag, tagStart);
                if (tagEnd == -1)
                {
                    tagEnd = Content.IndexOf(StringTable5.Lookup(-844706391), tagStart);
                    if (tagEnd != -1)
                    {
                        tagEnd++;
                    }
                    return;
                }
                // Same-named tags nested inside push the end further: the close found counts as
                // one, and while opens in the segment outnumber closes the search moves to the
                // next close, at most 1025 times. For an outer element holding one same-named
                // inner element, the first close gives two opens against one close, so the second
                // close is taken.
                int openCount = CountOpenTags();
                int closeCount = CountCloseTags() + 1;
                int attempts = 0;
                if (openCount > closeCount)
                {
                    do
                    {
                        attempts++;
                        // When no further close exists, tagEnd becomes -1, the counts become -1
                        // and 0, and the loop stops with tagEnd still -1.
                        tagEnd = Content.IndexOf(closeTag, tagEnd + tagName.Length);
                        openCount = CountOpenTags();
                        closeCount = CountCloseTags() + 1;
                    } while (attempts <= 1024 && openCount > closeCount);
                }
                if (tagEnd != -1)
                {
                    // tagEnd then points at the last character of the close tag.
                    tagEnd += closeTag.Length - 1;
                }
            }
            catch (Exception e)
            {
                // Only the message is logged; tagEnd keeps whatever value it had reached.
                ErrorLogger2.Log(e.Message);
            }
        }

        private int CountOpenTags()
        {
            try
            {
                // -1 when the end lies before the start; FindTagEnd then sees fewer opens than
                // closes and stops.
                if (tagEnd - tagStart < 0)
                {
                    return -1;
                }
                StringBuilder builder = new StringBuilder();
                builder.Append(Content, tagStart, tagEnd - tagStart);
                string segment = builder.ToString();
                // Openings are counted in two forms, the name followed by the separator and the
                // name followed by the closing marker; the search steps one character past each
                // hit and stops counting after 80000.
                string openWithAttributes = string.Concat(StringTable5.Lookup(-844677461), tagName, StringTable5.Lookup(-844756260));
                int index = 0;
                int withAttributes = 0;
                while (index != -1)
                {
                    index = segment.IndexOf(openWithAttributes, index);
                    if (index != -1)
                    {
                        withAttributes++;
                        index++;
                    }
                    if (withAttributes > 80000)
                    {
                        break;
                    }
                }
                string openPlain = string.Concat(StringTable5.Lookup(-844677461), tagName, StringTable5.Lookup(-844753855));
                index = 0;
                int plain = 0;
                while (index != -1)
                {
                    index = segment.IndexOf(openPlain, index);
                    if (index != -1)
                    {
                        plain++;
                        index++;
                    }
                    if (plain > 80000)
                    {
                        break;
                    }
                }
                return withAttributes + plain;
            }
            catch (Exception e)
            {
                ErrorLogger2.Log(e);
                return -1;
            }
        }

        private int CountCloseTags()
        {
            try
            {
                if (tagEnd - tagStart < 0)
                {
                    return -1;
                }
                // Counts close tags for tagName from tagStart up to, but not including, tagEnd;
                // the close found at tagEnd is added by the caller.
                string segment = Content.Substring(tagStart, tagEnd - tagStart);
                string closeTag = StringTable5.Lookup(-844677301) + tagName + StringTable5.Lookup(-844753855);
                int index = 0;
                int count = 0;
                while (index != -1)
                {
                    index = segment.IndexOf(closeTag, index);
                    if (index != -1)
                    {
                        count++;
                        index++;
                    }
                    if (count > 80000)
                    {
                        break;
                    }
                }
                return count;
            }
            catch (Exception e)
            {
                ErrorLogger2.Log(e);
                return -1;
            }
        }
    }
    #endregion
}
