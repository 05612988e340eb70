/*
 * Implements the DOM Element interface on top of a fixed qualified name, an attribute map that is
 * created on first write, and per-element data from GetElementData. Every attribute write goes
 * through the static helpers. They find an entry either by qualified name or by namespace and
 * local name, get a writable map from GetWritableAttributeMap, replace or append an
 * AttributeEntry, and then call NotifyAttributeChange. That call tells the BrowserWindow first and
 * then runs the virtual AttributeChanged, which keeps the map's cached values, the class list and
 * the inline style in step. Attr2 node objects are cached in the element data and are attached or
 * detached along with the entries they mirror.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Text;

/// <summary>
/// Element node exposed to script as "Element". NodeType is fixed at 1, and the sibling and child
/// walkers below rely on that when they cast matching nodes to Element3.
/// </summary>
[ComVisible(true)]
[Exposed]
[DomName("Element")]
[RemoteAccess(AccessFlags.ReadWrite)]
internal class Element3 : ChildNode, IElementParent, IElementTraversal, IChildNode
{
    /// <summary>
    /// Qualified name fixed for the element's lifetime. LocalName, NamespaceURI, Prefix and TagName
    /// each read a part of it.
    /// </summary>
    private readonly IFillSettings elementName;

    /// <summary>
    /// Set only by AttachShadow, which rejects a second attach while this field is non-null.
    /// </summary>
    private ShadowRootNode shadowRoot;

    /// <summary>
    /// AttributeChanged clears this whenever the attribute named DocumentTypes.dxn.bhcs changes.
    /// </summary>
    internal readonly IStyleCache inlineStyle;

    /// <summary>
    /// Stays null until the first attribute write, so every read path checks for null. Writers
    /// obtain the map through GetWritableAttributeMap, which may swap a copy into this field.
    /// </summary>
    private AttributeMap2 attributeMap;

    /// <summary>
    /// Created on the first ClassList read. AttributeChanged refreshes it only if it already
    /// exists.
    /// </summary>
    private TokenList classList;

    /// <summary>
    /// Local names accepted by AttachShadow, in addition to its namespace check. An element whose
    /// local name is not listed cannot host a shadow root.
    /// </summary>
    private static readonly List<Atom> shadowHostNames = new List<Atom>{ DocumentTypes.dxf.bgle, DocumentTypes.dxf.bglh, DocumentTypes.dxf.bglu, DocumentTypes.dxf.bgld, DocumentTypes.dxf.bgmd, DocumentTypes.dxf.bglp, DocumentTypes.dxf.bgli, DocumentTypes.dxf.bglj, DocumentTypes.dxf.bglk, DocumentTypes.dxf.bgll, DocumentTypes.dxf.bglm, DocumentTypes.dxf.bgln, DocumentTypes.dxf.bglo, DocumentTypes.dxf.bgme, DocumentTypes.dxf.bglg, DocumentTypes.dxf.bglr, DocumentTypes.dxf.bglf, DocumentTypes.dxf.bgnh };

    internal IFillSettings GetQualifiedName()
    {
        return elementName;
    }

    [DomName("classList")]
    public TokenList ClassList
    {
        get
        {
            return GetOrCreateClassList();
        }
    }

    public override string LocalName
    {
        get
        {
            return elementName.fawl();
        }
    }

    [DomName("namespaceURI")]
    [NullableMarker]
    public override string NamespaceURI
    {
        get
        {
            return elementName.fawn();
        }
    }

    [DomName("prefix")]
    [NullableMarker]
    public override string Prefix
    {
        get
        {
            return elementName.fawm();
        }
    }

    public override string NodeName
    {
        get
        {
            return TagName;
        }
    }

    public override ushort NodeType
    {
        get
        {
            return 1;
        }
    }

    [DomName("tagName")]
    public string TagName
    {
        get
        {
            return elementName.fawo();
        }
    }

    [DomName("id")]
    public string Id
    {
        get
        {
            string text = GetAttributeValue(this, DocumentTypes.dxn.bhcr);
            // A missing attribute reads as the empty string rather than null.
            return (text != null) ? (text ?? "") : string.Empty;
        }
        set
        {
            // Written through the namespace and local-name lookup in SetAttributeValue, so an
            // existing entry with that name is replaced rather than added again.
            IFillSettings name = IFillSettings.fawj(DocumentTypes.dxn.bhcr, amjp.ekyu.Atom);
            SetAttributeValue(this, name, value);
        }
    }

    [DomName("className")]
    public string ClassName
    {
        get
        {
            string text = GetAttributeValue(this, DocumentTypes.dxn.bgyy);
            return (text != null) ? (text ?? "") : string.Empty;
        }
        set
        {
            IFillSettings name = IFillSettings.fawj(DocumentTypes.dxn.bgyy, amjp.ekyu.Atom);
            // The value is turned into an atom here, so the Atom overload of SetAttributeValue is
            // the one called.
            Atom atomValue = amjp.ekyu.Atom.afyv(value);
            SetAttributeValue(this, name, atomValue);
        }
    }

    public override string TextContent
    {
        get
        {
            // Walks the descendants with what-to-show mask 4, the DOM filter bit for text nodes,
            // and appends each visited node in order. The builder is pooled and goes back to the
            // pool only after ToString.
            ITreeWalker walker = amjp.__nc7ab0225fc30dcee7d798c5f(this, 4L, (INodeFilter)null);
            StringBuilder stringBuilder = StringBuilderPool.Rent();
            while (walker.GetNextNode() != null)
            {
                stringBuilder.Append(walker.CurrentNode);
            }
            string result = stringBuilder.ToString();
            StringBuilderPool.Return(stringBuilder);
            return result;
        }
        set
        {
            ChildNode text = null;
            // A null or empty value sends null to amkw instead of creating an empty text node.
            if (!string.IsNullOrEmpty(value))
            {
                text = new TextNode(value, amjp);
            }
            amkw(text, this);
        }
    }

    [DomName("attributes")]
    public ssu Attributes
    {
        get
        {
            return GetElementData().fqjg();
        }
    }

    [DomName("getAttributeNames")]
    public string[] GetAttributeNames()
    {
        // Checks the field directly, so an element that never had attributes returns without
        // touching a map.
        if (this.attributeMap == null)
        {
            return pg.afrs;
        }
        AttributeMap2 attributes = GetAttributeMap();
        // When bcsc reports false on an existing map, the same early result is returned.
        if (!attributes.bcsc())
        {
            return pg.afrs;
        }
        int length = attributes.bcsb();
        string[] array = new string[length];
        for (int i = 0; i < length; i++)
        {
            // Each name is the text of the entry's full qualified-name part cfvs, the same part
            // AttributeChanged compares against.
            array[i] = attributes.bcsd(i).dpcb().fawq().cfvs.duax();
        }
        return array;
    }

    [DomName("hasAttributes")]
    public bool HasAttributes()
    {
        AttributeMap2 attributes = GetAttributeMap();
        if (attributes == null)
        {
            return false;
        }
        return attributes.bcsc();
    }

    [DomName("getAttribute")]
    [NullableMarker]
    public string GetAttribute(string qualifiedName)
    {
        // Only turns the name into an atom. FindAttributeNode applies the NodeInspector.chtw
        // adjustment afterwards.
        Atom name = amjp.ekyu.Atom.afyv(qualifiedName);
        return GetAttributeValue(this, name);
    }

    [DomName("getAttributeNS")]
    [NullableMarker]
    public string GetAttributeNS(string namespace_, string localName)
    {
        // An empty namespace is treated like null. A missing pair yields null here, not the empty
        // string.
        AttributeEntry attrib = FindAttributeNodeNS(this, namespace_, localName);
        if (attrib == null)
        {
            return null;
        }
        return attrib.dpca().duax();
    }

    [DomName("setAttribute")]
    public void SetAttribute(string qualifiedName, string value)
    {
        IFillSettings.fawp(qualifiedName);
        AtomHolder atom = amjp.ekyu.Atom;
        Atom name = atom.afyv(qualifiedName);
        // When NodeInspector.chtw holds, the name is rewritten with dubc(atom.afza()).
        // FindAttributeNode and GetAttributeIndex apply the same condition, so reads and writes
        // look for the same key.
        if (NodeInspector.chtw(this))
        {
            name = name.dubc(atom.afza());
        }
        SetAttributeInternal(this, name, value);
    }

    [DomName("setAttributeNS")]
    public void SetAttributeNS(string namespace_, string qualifiedName, string value)
    {
        AtomHolder atom = amjp.ekyu.Atom;
        // Unlike SetAttribute, the match is made by namespace and local name through
        // SetAttributeValue, with no chtw adjustment.
        IFillSettings name = IFillSettings.fawk(namespace_, qualifiedName, amjp.ekyu.Atom);
        Atom atomValue = atom.afyv(value);
        SetAttributeValue(this, name, atomValue);
    }

    [DomName("removeAttribute")]
    public void RemoveAttribute(string qualifiedName)
    {
        Atom name = amjp.ekyu.Atom.afyv(qualifiedName);
        // The entry returned by DetachAttribute is discarded, so removing a missing name does
        // nothing and reports nothing.
        DetachAttribute(this, name);
    }

    [DomName("removeAttributeNS")]
    public void RemoveAttributeNS(string namespace_, string localName)
    {
        DetachAttributeNS(this, namespace_, localName);
    }

    [DomName("hasAttribute")]
    public bool HasAttribute(string qualifiedName)
    {
        Atom name = amjp.ekyu.Atom.afyv(qualifiedName);
        return HasAttribute(this, name);
    }

    [DomName("hasAttributeNS")]
    public bool HasAttributeNS(string namespace_, string localName)
    {
        AttributeEntry entry = FindAttributeNodeNS(this, namespace_, localName);
        return entry != null;
    }

    [DomName("toggleAttribute")]
    public bool ToggleAttribute(string name)
    {
        IFillSettings.fawp(name);
        AtomHolder atom = amjp.ekyu.Atom;
        Atom atomName = atom.afyv(name);
        if (NodeInspector.chtw(this))
        {
            atomName = atomName.dubc(atom.afza());
        }
        // A null force means a plain toggle; ToggleAttributeValue traces each case.
        return ToggleAttributeValue(this, atomName, null);
    }

    [DomName("toggleAttribute")]
    public bool ToggleAttribute(string name, bool force)
    {
        IFillSettings.fawp(name);
        AtomHolder atom = amjp.ekyu.Atom;
        Atom atomName = atom.afyv(name);
        if (NodeInspector.chtw(this))
        {
            atomName = atomName.dubc(atom.afza());
        }
        return ToggleAttributeValue(this, atomName, force);
    }

    [DomName("getAttributeNode")]
    public Attr2 GetAttributeNode(string qualifiedName)
    {
        Atom name = amjp.ekyu.Atom.afyv(qualifiedName);
        AttributeEntry entry = FindAttributeNode(this, name);
        if (entry == null)
        {
            return null;
        }
        // Reuses the Attr2 already cached for this name, so repeated calls return the same object.
        return GetOrCreateAttributeNode(this, entry.dpcb());
    }

    [DomName("setAttributeNode")]
    public Attr2 SetAttributeNode(Attr2 attr)
    {
        return SetAttributeNodeInternal(this, attr);
    }

    [DomName("removeAttributeNode")]
    public Attr2 RemoveAttributeNode(Attr2 attr)
    {
        // Each of the three checks calls CssExceptions.bbuf: no attribute map, attr owned by
        // another element, or no entry with attr's qualified name.
        if (attributeMap == null)
        {
            CssExceptions.bbuf();
        }
        if (this != attr.OwnerElement)
        {
            CssExceptions.bbuf();
        }
        // The index is found on the current map and then used on the map that
        // GetWritableAttributeMap returns.
        int index = GetAttributeMap().bcsh(attr.aygf().fawq().cfvs);
        if (index == -1)
        {
            CssExceptions.bbuf();
        }
        AttributeMap2 attributes = GetWritableAttributeMap();
        AttributeEntry entry = attributes.bcsd(index);
        // The node receives the entry's value through DetachAttributeNode before the entry itself
        // is removed.
        DetachAttributeNode(this, attr, entry.dpca());
        attributes.bcsm(index);
        // Removal is reported with Atom.duau as the new value, the same value DetachAttribute
        // reports.
        NotifyAttributeChange(this, entry, entry.dpca(), Atom.duau, sfp.varj);
        return attr;
    }

    [DomName("getAttributeNodeNS")]
    public Attr2 GetAttributeNodeNS(string namespace_, string localName)
    {
        AttributeEntry entry = FindAttributeNodeNS(this, namespace_, localName);
        if (entry == null)
        {
            return null;
        }
        return GetOrCreateAttributeNode(this, entry.dpcb());
    }

    [DomName("setAttributeNodeNS")]
    public Attr2 SetAttributeNodeNS(Attr2 attr)
    {
        return SetAttributeNodeInternal(this, attr);
    }

    [DomName("getElementsByTagName")]
    public HtmlCollection GetElementsByTagName(string qualifiedName)
    {
        AtomHolder atom = amjp.ekyu.Atom;
        Atom name = atom.afyv(qualifiedName);
        return GetElementsByTagName(name);
    }

    internal HtmlCollection GetElementsByTagName(Atom name)
    {
        // The collection keeps the root and the filter rather than a snapshot, so it reflects
        // later changes to the tree.
        hfq filter = hfq.bzwo(name, this);
        return new LiveElementCollection(this, filter);
    }

    [DomName("getElementsByTagNameNS")]
    public HtmlCollection GetElementsByTagNameNS(string namespace_, string localName)
    {
        // The third argument is the text of DocumentTypes.dxn.bgyv, passed together with the
        // requested namespace and local name.
        vmh charData = new vmh(namespace_, localName, DocumentTypes.dxn.bgyv.duax());
        return new LiveElementCollection(this, charData);
    }

    public void Remove()
    {
        // A detached element is left alone. Otherwise the parent's amkl is called with this
        // element.
        if (ParentNode != null)
        {
            ParentNode.amkl(this);
        }
    }

    public Element3 FirstElementChild
    {
        get
        {
            ChildNode node = FirstChild;
            // Skips every child whose NodeType is not 1 and returns null when no element child
            // exists.
            while (node != null && node.NodeType != 1)
            {
                node = node.NextSibling;
            }
            return node as Element3;
        }
    }

    public Element3 LastElementChild
    {
        get
        {
            ChildNode node = LastChild;
            // Same walk as FirstElementChild, but backwards from the last child.
            while (node != null && node.NodeType != 1)
            {
                node = node.PreviousSibling;
            }
            return node as Element3;
        }
    }

    public Element3 PreviousElementSibling
    {
        get
        {
            for (ChildNode node = PreviousSibling; node != null; node = node.PreviousSibling)
            {
                if (node.NodeType == 1)
                {
                    return (Element3)node;
                }
            }
            return null;
        }
    }

    public Element3 NextElementSibling
    {
        get
        {
            for (ChildNode node = NextSibling; node != null; node = node.NextSibling)
            {
                if (node.NodeType == 1)
                {
                    return (Element3)node;
                }
            }
            return null;
        }
    }

    public int ChildElementCount
    {
        get
        {
            // Builds a new live collection on each read and takes its Length, so the cost grows
            // with the number of children.
            return Children.Length;
        }
    }

    public HtmlCollection Children
    {
        get
        {
            // Each read returns a new collection object, so two reads are never the same
            // reference.
            return new LiveElementCollection(this, new fpj(this));
        }
    }

    public neq QuerySelectorAll(string selectors)
    {
        // Assumes amjp.Context is a BrowserWindow. Its CSSEngine parses the selectors and matches
        // them within this element.
        return ((BrowserWindow)amjp.Context).CSSEngine.__n0b2da62a464a0ab75c49d21e(selectors, this);
    }

    public Element3 QuerySelector(string selectors)
    {
        return ((BrowserWindow)amjp.Context).CSSEngine.__n696cd418f2519ffd8d2e8928(selectors, this);
    }

    [DomName("innerHTML")]
    public string InnerHTML
    {
        set
        {
            ChildNode target = this;
            // The markup is parsed with this element as the context before the insertion target is
            // chosen.
            IResolvedNode fragment = ((BrowserWindow)amjp.Context).akcq(this, value);
            IHasContent container = this as IHasContent;
            // Elements that implement IHasContent get the parsed nodes in their Content instead of
            // as direct children.
            if (container != null)
            {
                target = container.Content;
            }
            amkw(fragment, target);
        }
    }

    [DomName("outerHTML")]
    public string OuterHTML
    {
        set
        {
            ChildNode parentNode = ParentNode;
            // Without a parent, the setter does nothing.
            if (parentNode == null)
            {
                return;
            }
            // A document parent (node type 9) is rejected through CssExceptions.bbue.
            if (parentNode.NodeType == 9)
            {
                CssExceptions.bbue();
            }
            // For a document-fragment parent (node type 11), a newly created element named by
            // dyb.bhfe and dxf.bgld serves only as the parsing context.
            if (parentNode.NodeType == 11)
            {
                ChildNode body = amjp.ekzv(DocumentTypes.dyb.bhfe.duax(), DocumentTypes.dxf.bgld.duax());
                parentNode = body;
            }
            IResolvedNode fragment = ((BrowserWindow)amjp.Context).akcq((Element3)parentNode, value);
            // Insertion uses the real ParentNode, not the substitute context, with this element as
            // the reference node. So a fragment parent still receives the parsed nodes.
            ParentNode.amkk(fragment, this);
        }
    }

    [DomName("attachShadow")]
    public ShadowRootNode AttachShadow(ShadowRootMode mode)
    {
        QualifiedNameInfo info = elementName.fawq();
        // Three guards run in order. The namespace must equal dyb.bhfe and the local name must be
        // in shadowHostNames, both reported through bbug; then no root may already be attached,
        // reported through bbui.
        if (!DocumentTypes.dyb.bhfe.Equals(info.cfvr))
        {
            CssExceptions.bbug();
        }
        if (!shadowHostNames.Contains(info.cfvq))
        {
            CssExceptions.bbug();
        }
        if (this.shadowRoot != null)
        {
            CssExceptions.bbui();
        }
        this.shadowRoot = new ShadowRootNode(amjp, mode, this);
        return shadowRoot;
    }

    [DomName("shadowRoot")]
    public ShadowRootNode ShadowRoot
    {
        get
        {
            // A closed root stays attached in the field but is hidden by this getter.
            if (shadowRoot == null || shadowRoot.Mode == ShadowRootMode.Closed)
            {
                return null;
            }
            return shadowRoot;
        }
    }

    [DomName("getElementsByClassName")]
    public HtmlCollection GetElementsByClassName(string classes)
    {
        return new LiveElementCollection(this, new yjv(classes));
    }

    [DomName("getClientRects")]
    internal IDomRectList GetClientRects()
    {
        // Always an empty list, and GetBoundingClientRect returns a rectangle of all zeros
        // whatever this list holds.
        return new fru(new List<IDomRect>());
    }

    [DomName("getBoundingClientRect")]
    internal IDomRect GetBoundingClientRect()
    {
        IDomRectList rects = GetClientRects();
        if (rects != null)
        {
            _ = rects.Length;
        }
        return new huj(0.0, 0.0, 0.0, 0.0);
    }

    [RemoteAccess(AccessFlags.None)]
    internal virtual void AttributeChanged(IFillSettings name, Atom oldValue, Atom newValue, sfp flags)
    {
        AttributeMap2 attributes = attributeMap;
        QualifiedNameInfo info = name.fawq();
        Atom qualifiedName = info.cfvs;
        // The id, class and style upkeep runs only when flags include sfp.varj, which every helper
        // in this file passes.
        if ((flags & sfp.varj) != 0)
        {
            if (DocumentTypes.dxn.bhcr.Equals(qualifiedName))
            {
                // Compares against the name the Id property uses. The map's cached value is
                // written only when it differs from the new value.
                if (!attributes.bcrw().Equals(newValue))
                {
                    attributes.bcrv(newValue);
                }
            }
            else if (DocumentTypes.dxn.bgyy.Equals(qualifiedName))
            {
                AtomHolder atom = amjp.ekyu.Atom;
                // The class text is parsed into a qih and stored on the map. An existing TokenList
                // is told the new value, but none is created here.
                qih value = qih.eeei(newValue.duax(), atom);
                attributes.bcry(value);
                TokenList tokens = GetClassList();
                if (tokens != null)
                {
                    tokens.crpj(newValue);
                }
            }
            else if (DocumentTypes.dxn.bhcs.Equals(qualifiedName))
            {
                inlineStyle.Clear();
            }
        }
        string localName = info.cfvq.duax();
        // When aygr().fqnt accepts this local name, its handler receives null if
        // Atom.dubo(newValue) holds and the value's text otherwise.
        if (aygr().fqnt(localName))
        {
            zgy handler = aygs().fqnn(this, localName);
            if (Atom.dubo(newValue))
            {
                handler.__n0381e3766fb443d891c4b37d(null);
            }
            else
            {
                handler.__n0381e3766fb443d891c4b37d(newValue.duax());
            }
        }
        // Incremented on every notified change, including writes that keep the same value.
        amjp.ekyt++;
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    private TokenList GetOrCreateClassList()
    {
        if (classList == null)
        {
            // Bound to DocumentTypes.dxn.bgyy, the attribute ClassName reads and writes.
            classList = TokenList.crox(this, DocumentTypes.dxn.bgyy);
        }
        return classList;
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    private TokenList GetClassList()
    {
        // Returns null if ClassList was never read, which lets AttributeChanged skip the token
        // update.
        return classList;
    }

    internal void SetUserData(string key, object value)
    {
        ElementData data = GetElementData();
        data.fqjl(key, value);
    }

    internal object GetUserData(string key)
    {
        return GetElementData().fqjm(key);
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    internal static string GetAttributeValue(Element3 element, Atom name)
    {
        // Returns null for a missing attribute; Id and ClassName turn that null into "".
        AttributeEntry entry = FindAttributeNode(element, name);
        if (entry == null)
        {
            return null;
        }
        return entry.dpca().duax();
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    internal static bool HasAttribute(Element3 element, Atom qualifiedName)
    {
        return FindAttributeNode(element, qualifiedName) != null;
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    internal static AttributeEntry FindAttributeNode(Element3 element, Atom qualifiedName)
    {
        // An element without a map yields null and no map is allocated.
        AttributeMap2 attributes = element.GetAttributeMap();
        if (attributes == null)
        {
            return null;
        }
        AtomHolder atom = element.amjp.ekyu.Atom;
        if (NodeInspector.chtw(element))
        {
            qualifiedName = qualifiedName.dubc(atom.afza());
        }
        return attributes.bcse(qualifiedName);
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    internal static AttributeEntry FindAttributeNodeByName(Element3 element, IFillSettings name)
    {
        AttributeMap2 attributes = element.GetAttributeMap();
        if (attributes == null)
        {
            return null;
        }
        // Matches the whole IFillSettings name through bcsg, with no chtw adjustment.
        return attributes.bcsg(name);
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    internal static int GetAttributeIndex(Element3 element, Atom qualifiedName)
    {
        AttributeMap2 attributes = element.GetAttributeMap();
        if (attributes == null)
        {
            // -1 means not found, the same value bcsh returns for a missing name, which
            // RemoveAttributeNode checks.
            return -1;
        }
        AtomHolder atom = element.amjp.ekyu.Atom;
        if (NodeInspector.chtw(element))
        {
            qualifiedName = qualifiedName.dubc(atom.afza());
        }
        return attributes.bcsh(qualifiedName);
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    internal static AttributeEntry FindAttributeNodeNS(Element3 element, string namespace_, string localName)
    {
        AttributeMap2 attributes = element.GetAttributeMap();
        if (attributes == null)
        {
            return null;
        }
        // "" and null both become null before being turned into atoms, so getAttributeNS("", "x")
        // and getAttributeNS(null, "x") find the same entry.
        if (string.IsNullOrEmpty(namespace_))
        {
            namespace_ = null;
        }
        AtomHolder atom = element.amjp.ekyu.Atom;
        return attributes.bcsi(atom.afyv(namespace_), atom.afyv(localName));
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    internal static int GetAttributeIndexNS(Element3 element, string namespace_, string localName)
    {
        AttributeMap2 attributes = element.GetAttributeMap();
        if (attributes == null)
        {
            return -1;
        }
        if (string.IsNullOrEmpty(namespace_))
        {
            namespace_ = null;
        }
        AtomHolder atom = element.amjp.ekyu.Atom;
        return attributes.bcsj(atom.afyv(namespace_), atom.afyv(localName));
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    internal static void SetAttributeInternal(Element3 element, Atom qualifiedName, string value)
    {
        Atom atomValue = element.amjp.ekyu.Atom.afyv(value);
        SetAttributeEntry(element, qualifiedName, atomValue);
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    internal static void SetAttributeEntry(Element3 element, Atom qualifiedName, Atom value)
    {
        AtomHolder atom = element.amjp.ekyu.Atom;
        // The index is read before GetWritableAttributeMap runs. An element with no map gets -1,
        // and its first entry is appended to the map created just below.
        int index = GetAttributeIndex(element, qualifiedName);
        AttributeMap2 attributes = element.GetWritableAttributeMap();
        if (index == -1)
        {
            // A new entry's name is built by IFillSettings.fawj from the qualified name.
            AttributeEntry entry = AttributeEntry.dpbw(IFillSettings.fawj(qualifiedName, atom), value, atom);
            AttributeEntry added = attributes.bcsk(entry);
            NotifyAttributeChange(element, added, null, value, sfp.varj);
        }
        else
        {
            AttributeEntry entry = attributes.bcsd(index);
            Atom oldValue = entry.dpca();
            // Entries are replaced rather than changed in place, and only when the value differs.
            // The notification below still fires for an equal value: setting "a" over "a" reports
            // old "a" and new "a".
            if (!oldValue.Equals(value))
            {
                entry = AttributeEntry.dpbw(entry.dpcb(), value, atom);
                attributes.bcsl(index, entry);
            }
            NotifyAttributeChange(element, entry, oldValue, value, sfp.varj);
        }
    }

    internal static void AddAttribute(Element3 element, string qualifiedName, string value)
    {
        // Does not search for an existing entry; the new one goes straight to bcsk and is reported
        // with a null old value.
        AtomHolder atom = element.amjp.ekyu.Atom;
        Atom atomValue = atom.afyv(value);
        AttributeMap2 attributes = element.GetWritableAttributeMap();
        AttributeEntry entry = AttributeEntry.dpbw(IFillSettings.fawj(qualifiedName, atom), atomValue, atom);
        AttributeEntry added = attributes.bcsk(entry);
        NotifyAttributeChange(element, added, null, atomValue, sfp.varj);
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    internal static void SetAttributeValue(Element3 element, IFillSettings name, string value)
    {
        SetAttributeValue(element, name, element.amjp.ekyu.Atom.afyv(value));
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    internal static void SetAttributeValue(Element3 element, IFillSettings name, Atom value)
    {
        AttributeMap2 attributes = element.GetWritableAttributeMap();
        AtomHolder atom = element.amjp.ekyu.Atom;
        QualifiedNameInfo info = name.fawq();
        // The lookup uses the (cfvr, cfvq) pair, the same pair GetAttributeIndexNS passes to bcsj.
        int index = attributes.bcsj(info.cfvr, info.cfvq);
        if (index == -1)
        {
            AttributeEntry added = AttributeEntry.dpbw(name, value, atom);
            attributes.bcsk(added);
            NotifyAttributeChange(element, added, null, value, sfp.varj);
            return;
        }
        AttributeEntry entry = attributes.bcsd(index);
        Atom oldValue = entry.dpca();
        if (!oldValue.Equals(value))
        {
            entry = AttributeEntry.dpbw(entry.dpcb(), value, atom);
            attributes.bcsl(index, entry);
        }
        NotifyAttributeChange(element, entry, oldValue, value, sfp.varj);
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    internal static AttributeEntry DetachAttribute(Element3 element, Atom qualifiedName)
    {
        int index = GetAttributeIndex(element, qualifiedName);
        if (index != -1)
        {
            AttributeMap2 attributes = element.GetWritableAttributeMap();
            AttributeEntry entry = attributes.bcsd(index);
            // Any cached Attr2 receives the current value through UpdateAttribute before the entry
            // leaves the map. The notification then reports that value as old and Atom.duau as
            // new.
            UpdateAttribute(element, entry.dpcb(), entry.dpca());
            attributes.bcsm(index);
            NotifyAttributeChange(element, entry, entry.dpca(), Atom.duau, sfp.varj);
            return entry;
        }
        return null;
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    private static AttributeEntry DetachAttributeNS(Element3 element, string namespace_, string localName)
    {
        int index = GetAttributeIndexNS(element, namespace_, localName);
        if (index != -1)
        {
            AttributeMap2 attributes = element.GetWritableAttributeMap();
            AttributeEntry entry = attributes.bcsd(index);
            // Same order as DetachAttribute: update the cached node, remove the entry, then
            // notify.
            UpdateAttribute(element, entry.dpcb(), entry.dpca());
            attributes.bcsm(index);
            NotifyAttributeChange(element, entry, entry.dpca(), Atom.duau, sfp.varj);
            return entry;
        }
        return null;
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    private static Attr2 SetAttributeNodeInternal(Element3 element, Attr2 attr)
    {
        if (attr == null || element == null)
        {
            // A null attr or element is reported through CssExceptions.bbuh.
            CssExceptions.bbuh();
        }
        // Looks up the cached node by attr's own name. Passing the node that is already in place
        // returns it with no change or notification.
        Attr2 existing = element.GetElementData().fqjh(attr.aygf());
        if (existing == attr)
        {
            return attr;
        }
        AttributeMap2 attributes = element.GetWritableAttributeMap();
        AtomHolder atom = element.amjp.ekyu.Atom;
        IFillSettings name = attr.aygf();
        QualifiedNameInfo info = name.fawq();
        Atom value = attr.aygg();
        int index = attributes.bcsj(info.cfvr, info.cfvq);
        if (index == -1)
        {
            // No matching entry: the node is attached, a new entry is appended, and the
            // notification carries a null old value.
            AttachAttributeNode(element, attr);
            AttributeEntry added = AttributeEntry.dpbw(name, value, atom);
            element.GetWritableAttributeMap().bcsk(added);
            NotifyAttributeChange(element, added, null, value, sfp.varj);
        }
        else
        {
            AttributeEntry entry = attributes.bcsd(index);
            Atom oldValue = entry.dpca();
            // The replaced node, if one was cached, is detached holding the old value before attr
            // is attached. The entry keeps its original name object but takes attr's value.
            if (existing != null)
            {
                DetachAttributeNode(element, existing, entry.dpca());
            }
            AttachAttributeNode(element, attr);
            entry = AttributeEntry.dpbw(entry.dpcb(), value, atom);
            attributes.bcsl(index, entry);
            NotifyAttributeChange(element, entry, oldValue, value, sfp.varj);
        }
        // Returns the node that was replaced, or null when none was cached, even if an entry
        // already existed.
        return existing;
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    internal static Attr2 GetOrCreateAttributeNode(Element3 element, IFillSettings name)
    {
        ElementData data = element.GetElementData();
        Attr2 attr = data.fqjh(name);
        if (attr == null)
        {
            // Created only on demand, and its owner is set through aygi so later lookups return
            // this same node.
            attr = data.fqji(name);
            attr.aygi(element);
        }
        return attr;
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    private static void AttachAttributeNode(Element3 element, Attr2 attr)
    {
        // Attaching a node this element already owns does nothing, so fqji is not called again for
        // it.
        if (attr.OwnerElement != element)
        {
            attr.aygi(element);
            element.GetElementData().fqji(attr);
        }
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    private static void DetachAttributeNode(Element3 element, Attr2 attr, Atom value)
    {
        // The node receives the value and is then dropped from the element data.
        attr.aygj(element, value);
        element.GetElementData().fqjj(attr);
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    internal static void UpdateAttribute(Element3 element, IFillSettings name, Atom value)
    {
        ElementData data = element.GetElementData();
        Attr2 attr = data.fqjh(name);
        // With no cached node there is nothing to update, and the map is never touched here.
        if (attr != null)
        {
            attr.aygj(element, value);
            data.fqjj(attr);
        }
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    internal static Attr2 CreateAttributeNode(Element3 element, int index)
    {
        AttributeMap2 attributes = element.GetWritableAttributeMap();
        AttributeEntry entry = attributes.bcsd(index);
        IFillSettings name = entry.dpcb();
        Atom value = entry.dpca();
        ElementData data = element.GetElementData();
        Attr2 attr = data.fqjh(name);
        // With no cached node, a new Attr2 holding the value is returned and the map is left
        // unchanged. With a cached node, that node receives the value and the entry at index is
        // removed.
        if (attr == null)
        {
            attr = new Attr2(name, element.amjp);
            attr.aygh(value);
            return attr;
        }
        attr.aygj(element, value);
        attributes.bcsm(index);
        return attr;
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    internal static bool ToggleAttributeValue(Element3 element, Atom name, bool? force)
    {
        // Absent with force null or true: adds the attribute with Atom.duav and returns true.
        // Absent with force false: returns false. Present with force null or false: removes it and
        // returns false. Present with force true: changes nothing and returns true.
        if (GetAttributeIndex(element, name) == -1)
        {
            if (!force.HasValue || force.Value)
            {
                IFillSettings fullName = IFillSettings.fawj(name, element.amjp.ekyu.Atom);
                SetAttributeValue(element, fullName, Atom.duav);
                return true;
            }
            return false;
        }
        if (!force.HasValue || !force.Value)
        {
            DetachAttribute(element, name);
            return false;
        }
        return true;
    }

    internal static void NotifyAttributeChange(Element3 element, AttributeEntry attr, Atom oldValue, Atom newValue, sfp flags)
    {
        BrowserWindow window = element.amjp.ekyu;
        IFillSettings name = attr.dpcb();
        string localName = name.fawl();
        string namespaceUri = name.fawn();
        string oldText;

        // A new attribute has a null old value, so null text is sent. The window is told before
        // AttributeChanged updates the cached id, the class data and the inline style.
        if (oldValue == null)
        {
            oldText = null;
        }
        else
        {
            oldText = oldValue.duax();
        }

        window.NotifyAttributeChange(element, localName, namespaceUri, oldText);
        element.AttributeChanged(name, oldValue, newValue, flags);
    }

    internal bool MatchesQualifiedName(IFillSettings name)
    {
        // A null name never matches; otherwise the element's full qualified name is compared.
        if (name == null)
        {
            return false;
        }
        return GetQualifiedName().Equals(name);
    }

    internal bool MatchesLocalName(Atom localName)
    {
        if (localName == null)
        {
            return false;
        }
        // Compares only the cfvq part, the part AttachShadow checks against shadowHostNames.
        return elementName.fawq().cfvq.Equals(localName);
    }

    internal ElementData GetElementData()
    {
        // Casts the result of amkn, so that result is expected to be an ElementData.
        return (ElementData)amkn();
    }

    internal AttributeMap2 GetAttributeMap()
    {
        // Returns the field as it is, possibly null. Callers only read from it; every change goes
        // through GetWritableAttributeMap.
        if (attributeMap == null)
        {
            return null;
        }
        return attributeMap;
    }

    internal void SetAttributeMap(AttributeMap2 attributes)
    {
        // Replacement goes through dpk<AttributeMap2>.betm with the old map, the same call
        // GetWritableAttributeMap makes after copying.
        attributeMap = dpk<AttributeMap2>.betm(attributeMap, attributes);
    }

    private AttributeMap2 GetWritableAttributeMap()
    {
        if (attributeMap == null)
        {
            // On the first write the field starts from AttributeMap2.bcrp through dpk.betl.
            attributeMap = dpk<AttributeMap2>.betl(AttributeMap2.bcrp);
        }
        AttributeMap2 attributes = attributeMap;

        // The static bcrp instance is never changed in place. It, and any map whose
        // __nec6726240d2ef1c7efef1b1e result exceeds 1, is first copied with bcso. Callers must
        // use the returned map, not a reference to the field taken earlier.
        if (AttributeMap2.bcrp == attributes || attributes.__nec6726240d2ef1c7efef1b1e() > 1)
        {
            attributes = this.attributeMap.bcso();

            this.attributeMap = dpk<AttributeMap2>.betm(this.attributeMap, attributes);
        }

        return attributes;
    }

    protected override void Dispose4(bool disposing)
    {
        // The base disposes first. The element data is disposed only when disposing is true.
        base.Dispose4(disposing);
        if (disposing)
        {
            GetElementData().Dispose();
        }
    }
}
