/*
 * Implements an element node: it holds the element's qualified name, an attribute list that is
 * cloned before it is changed whenever it is shared, a class token list created on first use, and
 * an optional shadow root. Script-facing members turn strings into interned keys through the owner
 * session's name table, and lowercase attribute names when Accessors.IsDefaultEnabled is true.
 * Every attribute change goes through the static helpers below. A helper finds the entry's index,
 * gets a writable list from GetWritableAttributeList, and adds, replaces or removes the entry. It
 * keeps any bound DomAttribute node in step through the ElementContext store, then calls
 * NotifyAttributeChange, which publishes to the session and runs RunAttributeChangeSteps. Selector
 * queries and HTML fragment parsing are handed to the document session.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Text;

[ComVisible(true)]
[Scriptable]
[Tag("Element")]
[Scope(ElementKind.Type)]
internal class Element6 : Node4, INodeFactory2, IElementTraversal, IChildNode
{
    /// <summary>
    /// Set once by AttachShadow, which rejects a second call; the ShadowRoot getter returns null
    /// for a closed root even though this field holds it.
    /// </summary>
    private ShadowRootElement _shadowRoot;
    /// <summary>
    /// Its caches are released by RunAttributeChangeSteps whenever the attribute keyed by
    /// CatalogKey103 changes.
    /// </summary>
    internal readonly IResourceHandle _resourceHandle;
    private readonly QualifiedName _qualifiedName;
    /// <summary>
    /// Null until the first write. The list may be the shared ItemSet5.Empty, or one whose
    /// GetThirdId() is above 1. Readers use it as is, but writers must go through
    /// GetWritableAttributeList, which clones it first in those cases.
    /// </summary>
    private ItemSet5 _attributes;
    /// <summary>
    /// Created only on the first ClassList read, so RunAttributeChangeSteps updates it only when it
    /// already exists.
    /// </summary>
    private TokenList _customClassList;
    /// <summary>
    /// AttachShadow accepts an element only if its name's Component1 appears here by NullableText
    /// equality and its Component3 equals MarkerKey1.
    /// </summary>
    private static readonly List<NullableText> NamespacesSupportingShadowRoot = new List<NullableText>
    {
        Config2.ActionKeys.ActionKey009,
        Config2.ActionKeys.ActionKey012,
        Config2.ActionKeys.ActionKey025,
        Config2.ActionKeys.ActionKey008,
        Config2.ActionKeys.ActionKey034,
        Config2.ActionKeys.ActionKey020,
        Config2.ActionKeys.ActionKey013,
        Config2.ActionKeys.ActionKey014,
        Config2.ActionKeys.ActionKey015,
        Config2.ActionKeys.ActionKey016,
        Config2.ActionKeys.ActionKey017,
        Config2.ActionKeys.ActionKey018,
        Config2.ActionKeys.ActionKey019,
        Config2.ActionKeys.ActionKey035,
        Config2.ActionKeys.ActionKey011,
        Config2.ActionKeys.ActionKey022,
        Config2.ActionKeys.ActionKey010,
        Config2.ActionKeys.ActionKey064
    };

    internal QualifiedName GetQualifiedName()
    {
        return _qualifiedName;
    }

    [Tag("classList")]
    public TokenList ClassList
    {
        get
        {
            // Creates the token list on first access and returns the same instance afterwards.
            return GetClassListInternal();
        }
    }

    public override string LocalName
    {
        get
        {
            return _qualifiedName.NamespaceUri();
        }
    }

    [Tag("namespaceURI")]
    [Exposed]
    public override string NamespaceURI
    {
        get
        {
            return _qualifiedName.Prefix();
        }
    }

    [Tag("prefix")]
    [Exposed]
    public override string Prefix
    {
        get
        {
            return _qualifiedName.LocalName();
        }
    }

    public override string NodeName
    {
        get
        {
            // Same value as TagName: the full qualified name's Value().
            return TagName;
        }
    }

    /// <summary>
    /// Returns 1
    /// </summary>
    public override ushort NodeType
    {
        get
        {
            // Element walkers such as FirstElementChild and NextElementSibling test NodeType
            // against this same value, 1, to skip non-element children.
            return 1;
        }
    }

    [Tag("tagName")]
    public string TagName
    {
        get
        {
            return _qualifiedName.Value();
        }
    }

    [Tag("id")]
    public string Id
    {
        get
        {
            // A missing attribute gives an empty string here, whereas GetAttribute returns null
            // for the same case.
            string value = GetAttributeValue(this, Config2.CatalogKeys.CatalogKey102);
            return value != null ? value : string.Empty;
        }

        set
        {
            // Goes through SetNamedAttribute, which matches the existing entry by name pair, not
            // by the lowercased-name lookup that SetAttribute uses.
            QualifiedName name = QualifiedName.Create(Config2.CatalogKeys.CatalogKey102, Owner.Session.GetConfiguration());
            SetNamedAttribute(this, name, value);
        }
    }

    [Tag("className")]
    public string ClassName
    {
        get
        {
            string value = GetAttributeValue(this, Config2.CatalogKeys.CatalogKey004);
            return value != null ? value : string.Empty;
        }

        set
        {
            QualifiedName name = QualifiedName.Create(Config2.CatalogKeys.CatalogKey004, Owner.Session.GetConfiguration());
            // Interns the new value and stores it directly; RunAttributeChangeSteps then re-parses
            // the class tokens from it.
            NullableText key = Owner.Session.GetConfiguration().Intern(value);

            SetAttributeEntry(this, name, key);
        }
    }

    public override string TextContent
    {
        get
        {
            // Walks descendants with what-to-show mask 4 and appends each visited node's
            // CurrentNode2 in tree order; the builder is rented and returned to the pool after
            // ToString.
            ITreeWalker descendants = Owner.CreateTreeWalker(this, 4L, null);
            StringBuilder sb = StringBuilderPool.Rent();

            while (descendants.NextNode() != null)
            {
                sb.Append(descendants.CurrentNode2);
            }

            string text = sb.ToString();
            StringBuilderPool.Return(sb);

            return text;
        }

        set
        {
            Node4 node = null;

            // For a null or empty value no text node is created, and null is passed to
            // ReplaceChildrenWith.
            if (!string.IsNullOrEmpty(value))
            {
                node = new TextNode5(value, Owner);
            }

            Node4.ReplaceChildrenWith(node, this);
        }
    }

    [Tag("attributes")]
    public AttributeNodeMap Attributes
    {
        get
        {
            // GetAttributeStore creates the store on demand, so reading Attributes allocates it
            // even if the element has no attributes.
            return GetAttributeStore().GetContext();
        }
    }

    [Tag("getAttributeNames")]
    public string[] GetAttributeNames()
    {
        // Returns the shared empty array without allocating, both when no list exists yet and when
        // the list has no items.
        if (_attributes == null)
        {
            return ArrayUtil.EmptyStrings;
        }

        ItemSet5 attributeList = GetAttributeList();
        if (!attributeList.HasItems())
        {
            return ArrayUtil.EmptyStrings;
        }

        int count = attributeList.Count();
        string[] result = new string[count];

        for (int i = 0; i < count; i++)
        {
            // Each name is the text of the entry's qualified-name Component2, taken in list order.
            result[i] = attributeList.GetItem(i).GetScope().Data().Component2.GetText();
        }

        return result;
    }

    [Tag("hasAttributes")]
    public bool HasAttributes()
    {
        ItemSet5 collection = GetAttributeList();
        if (collection == null)
        {
            return false;
        }

        return collection.HasItems();
    }

    [Tag("getAttribute")]
    [Exposed]
    public string GetAttribute(string qualifiedName)
    {
        // Absent attributes give null; GetAttributeValue applies the lowercasing rule before the
        // lookup.
        NullableText key = Owner.Session.GetConfiguration().Intern(qualifiedName);
        return GetAttributeValue(this, key);
    }

    [Tag("getAttributeNS")]
    [Exposed]
    public string GetAttributeNS(string ns, string localName)
    {
        // FindAttributeByNamespace treats an empty namespace like null.
        LookupKey2 entry = FindAttributeByNamespace(this, ns, localName);
        if (entry == null)
        {
            return null;
        }

        return entry.GetQualifier().GetText();
    }

    [Tag("setAttribute")]
    public void SetAttribute(string qualifiedName, string value)
    {
        // Validates before interning. The key must be lowered here, not only at lookup, because
        // SetAttributeValue builds any new entry's QualifiedName from the key exactly as passed.
        QualifiedName.ValidateName(qualifiedName);

        NameTable5 resolver = Owner.Session.GetConfiguration();
        NullableText key = resolver.Intern(qualifiedName);

        if (Accessors.IsDefaultEnabled(this))
        {
            key = key.InternLowered(resolver.GetLowerTable());
        }

        SetAttributeByName(this, key, value);
    }

    [Tag("setAttributeNS")]
    public void SetAttributeNS(string ns, string qualifiedName, string value)
    {
        NameTable5 resolver = Owner.Session.GetConfiguration();
        // Unlike SetAttribute, the name is not lowercased. The value is interned, and matching is
        // by the parsed name's Component3/Component1 pair.
        QualifiedName name = QualifiedName.Parse(ns, qualifiedName, Owner.Session.GetConfiguration());
        NullableText key = resolver.Intern(value);

        SetAttributeEntry(this, name, key);
    }

    [Tag("removeAttribute")]
    public void RemoveAttribute(string qualifiedName)
    {
        // Removing a name that is not present does nothing, because GetAttributeIndex returns -1.
        NullableText key = Owner.Session.GetConfiguration().Intern(qualifiedName);
        RemoveAttributeEntry(this, key);
    }

    [Tag("removeAttributeNS")]
    public void RemoveAttributeNS(string ns, string localName)
    {
        RemoveAttributeEntryNS(this, ns, localName);
    }

    [Tag("hasAttribute")]
    public bool HasAttribute(string qualifiedName)
    {
        NullableText key = Owner.Session.GetConfiguration().Intern(qualifiedName);
        return AttributeExists(this, key);
    }

    [Tag("hasAttributeNS")]
    public bool HasAttributeNS(string ns, string localName)
    {
        return FindAttributeByNamespace(this, ns, localName) != null;
    }

    /// <summary>
    /// The toggleAttribute(qualifiedName, force) method, when used without second argument.
    /// </summary>
    [Tag("toggleAttribute")]
    public bool ToggleAttribute(string qualifiedName)
    {
        // Uses the same validation and lowering as SetAttribute; a null force flips the
        // attribute's presence.
        QualifiedName.ValidateName(qualifiedName);
        NameTable5 resolver = Owner.Session.GetConfiguration();
        NullableText key = resolver.Intern(qualifiedName);
        if (Accessors.IsDefaultEnabled(this))
        {
            key = key.InternLowered(resolver.GetLowerTable());
        }
        return ToggleAttributeInternal(this, key, default(bool?));
    }

    /// <summary>
    /// The toggleAttribute(qualifiedName, force) method, when used with second argument.
    /// </summary>
    [Tag("toggleAttribute")]
    public bool ToggleAttributeWithForce(string qualifiedName, bool force)
    {
        QualifiedName.ValidateName(qualifiedName);
        NameTable5 resolver = Owner.Session.GetConfiguration();
        NullableText key = resolver.Intern(qualifiedName);
        if (Accessors.IsDefaultEnabled(this))
        {
            key = key.InternLowered(resolver.GetLowerTable());
        }
        // With force true an absent attribute is added with an empty value and a present one is
        // kept; with force false a present one is removed. See ToggleAttributeInternal.
        return ToggleAttributeInternal(this, key, new bool?(force));
    }

    [Tag("getAttributeNode")]
    public DomAttribute GetAttributeNode(string qualifiedName)
    {
        NullableText key = Owner.Session.GetConfiguration().Intern(qualifiedName);
        // Repeated calls for the same attribute return the same DomAttribute, because
        // GetOrCreateAttributeNode reuses any binding already in the store.
        LookupKey2 attribute = FindAttributeByName(this, key);
        if (attribute == null)
        {
            return null;
        }
        return GetOrCreateAttributeNode(this, attribute.GetScope());
    }

    [Tag("setAttributeNode")]
    public DomAttribute SetAttributeNode(DomAttribute attr)
    {
        return SetAttributeNodeInternal(this, attr);
    }

    [Tag("removeAttributeNode")]
    public DomAttribute RemoveAttributeNode(DomAttribute attr)
    {
        // There are three guards, each calling ThrowHelper.ThrowError8: the element has no list
        // yet, the node belongs to another element, or its local name is not in the list.
        if (_attributes == null)
        {
            ThrowHelper.ThrowError8();
        }

        if (this != attr.OwnerElement)
        {
            ThrowHelper.ThrowError8();
        }

        // The index is found in the readable list and then used on the list returned by
        // GetWritableAttributeList.
        int index = GetAttributeList().IndexOfKind(attr.GetOwnerNode().Data().Component2);

        if (index == -1)
        {
            ThrowHelper.ThrowError8();
        }

        ItemSet5 attributeList = GetWritableAttributeList();
        LookupKey2 entry = attributeList.GetItem(index);
        // The node is detached with the current value before the entry is removed, so the returned
        // node still carries its value; listeners then see NullableText.Null as the new value.
        DetachAttributeNode(this, attr, entry.GetQualifier());
        attributeList.RemoveAt(index);
        NotifyAttributeChange(this, entry, entry.GetQualifier(), NullableText.Null, ChangeContext.Attributes);

        return attr;
    }

    [Tag("getAttributeNodeNS")]
    public DomAttribute GetAttributeNodeNS(string ns, string localName)
    {
        LookupKey2 attribute = FindAttributeByNamespace(this, ns, localName);
        if (attribute == null)
        {
            return null;
        }
        return GetOrCreateAttributeNode(this, attribute.GetScope());
    }

    [Tag("setAttributeNodeNS")]
    public DomAttribute SetAttributeNodeNS(DomAttribute attr)
    {
        return SetAttributeNodeInternal(this, attr);
    }

    [Tag("getElementsByTagName")]
    public HtmlCollection GetElementsByTagName(string qualifiedName)
    {
        NameTable5 resolver = Owner.Session.GetConfiguration();
        // The name is interned but not lowercased here; matching is left to NodeMatchFilter.
        return CreateTagNameCollection(resolver.Intern(qualifiedName));
    }

    internal HtmlCollection CreateTagNameCollection(NullableText qualifiedName)
    {
        NodeMatchFilter filter = NodeMatchFilter.Create(qualifiedName, this);
        // Returns a new collection rooted at this element on each call.
        return new ItemList10(this, filter);
    }

    [Tag("getElementsByTagNameNS")]
    public HtmlCollection GetElementsByTagNameNS(string ns, string localName)
    {
        NamespaceFilter2 filter = new NamespaceFilter2(ns, localName, Config2.CatalogKeys.CatalogKey001.GetText());
        return new ItemList10(this, filter);
    }

    public void Detach()
    {
        // Does nothing when the element has no parent.
        if (ParentNode == null)
        {
            return;
        }
        ParentNode.RemoveChild(this);
    }

    public Element6 FirstElementChild
    {
        get
        {
            // If no element child exists the loop ends with current null, and the 'as' cast then
            // gives null.
            Node4 current = FirstChild;

            for (; current != null; current = current.NextSibling)
            {
                if (current.NodeType == 1)
                {
                    break;
                }
            }

            return current as Element6;
        }
    }

    public Element6 LastElementChild
    {
        get
        {
            Node4 current = LastChild;

            for (; current != null; current = current.PreviousSibling)
            {
                if (current.NodeType == 1)
                {
                    break;
                }
            }

            return current as Element6;
        }
    }

    public Element6 PreviousElementSibling
    {
        get
        {
            for (Node4 current = PreviousSibling; current != null; current = current.PreviousSibling)
            {
                if (current.NodeType == 1)
                {
                    return (Element6) current;
                }
            }

            return null;
        }
    }

    public Element6 NextElementSibling
    {
        get
        {
            for (Node4 current = NextSibling; current != null; current = current.NextSibling)
            {
                if (current.NodeType == 1)
                {
                    return (Element6) current;
                }
            }

            return null;
        }
    }

    public int ChildElementCount
    {
        get
        {
            // Builds a new Children collection on each call just to read its Length.
            return Children.Length;
        }
    }

    public HtmlCollection Children
    {
        get
        {
            // Builds a new collection filtered by ParentScorer on every access.
            return new ItemList10(this, new ParentScorer(this));
        }
    }

    public NodeList4 QuerySelectorAll(string selectors)
    {
        // All four selector methods cast Owner.Context to DocumentSession2 and delegate to its
        // render-state factory: Create for all matches, Open for the first, Matches for a test,
        // and Replace for Closest.
        IResourceFactory factory = ((DocumentSession2) Owner.Context).GetRenderState();
        return factory.Create(selectors, this);
    }

    public Element6 QuerySelector2(string selectors)
    {
        IResourceFactory factory = ((DocumentSession2) Owner.Context).GetRenderState();
        return factory.Open(selectors, this);
    }

    public bool Matches(string selectors)
    {
        IResourceFactory factory = ((DocumentSession2) Owner.Context).GetRenderState();
        return factory.Matches(selectors, this);
    }

    public Element6 Closest(string selectors)
    {
        IResourceFactory factory = ((DocumentSession2) Owner.Context).GetRenderState();
        return factory.Replace(selectors, this);
    }

    [Tag("innerHTML")]
    public string InnerHTML
    {
        set
        {
            Node4 parent = this;
            // The fragment is parsed with this element as context. If the element is an
            // IContentHolder, the fragment replaces the children of its Content instead of the
            // element's own children.
            DocumentFragmentNode fragment = ((DocumentSession2) Owner.Context).ParseFragment(this, value);

            IContentHolder holder = this as IContentHolder;
            if (holder != null)
            {
                parent = holder.Content;
            }

            Node4.ReplaceChildrenWith(fragment, parent);
        }
    }

    [Tag("outerHTML")]
    public string OuterHTML
    {
        set
        {
            // Setting outerHTML on a parentless element is a no-op. A document parent (node type
            // 9) leads to ThrowError7, and a fragment parent (type 11) is swapped for a new
            // element made with MarkerKey1 and ActionKey008 so parsing has an element context.
            Node4 parent = ParentNode;
            if (parent == null)
            {
                return;
            }

            if (parent.NodeType == 9)
            {
                ThrowHelper.ThrowError7();
            }

            if (parent.NodeType == 11)
            {
                parent = Owner.CreateElementNS(Config2.MarkerKeys.MarkerKey1.GetText(), Config2.ActionKeys.ActionKey008.GetText());
            }

            // The cast needs parent to be an element at this point; the substitute element covers
            // the fragment case.
            DocumentFragmentNode fragment = ((DocumentSession2) Owner.Context).ParseFragment((Element6) parent, value);
            // Uses the real ParentNode, not the substitute parsing context, so the replacement
            // happens in the actual tree.
            ParentNode.ReplaceChild(fragment, this);
        }
    }

    [Tag("attachShadow")]
    public ShadowRootElement AttachShadow(ShadowRootMode shadowRootInit)
    {
        ComponentKey key = _qualifiedName.Data();
        // Both name checks and the already-attached check call ThrowHelper before the root is
        // created.
        if (!Config2.MarkerKeys.MarkerKey1.Equals(key.Component3))
        {
            ThrowHelper.ThrowError9();
        }

        if (!NamespacesSupportingShadowRoot.Contains(key.Component1))
        {
            ThrowHelper.ThrowError9();
        }

        if (_shadowRoot != null)
        {
            ThrowHelper.ThrowError11Default();
        }

        _shadowRoot = new ShadowRootElement(Owner, shadowRootInit, this);

        return _shadowRoot;
    }

    [Tag("shadowRoot")]
    public ShadowRootElement ShadowRoot
    {
        get
        {
            if (_shadowRoot == null)
            {
                return null;
            }

            // A closed root stays attached but is hidden from this getter.
            if (_shadowRoot.Mode == ShadowRootMode.Closed)
            {
                return null;
            }

            return _shadowRoot;
        }
    }

    [Tag("getElementsByClassName")]
    public HtmlCollection GetElementsByClassName(string className)
    {
        // Returns a new collection per call, filtered by ClassListFilter with the raw class
        // string.
        return new ItemList10(this, new ClassListFilter(className));
    }

    [Tag("getClientRects")]
    internal IDomRectList GetClientRects()
    {
        return new ItemList13(new List<IDomRect>());
    }

    [Tag("getBoundingClientRect")]
    internal IDomRect GetBoundingClientRect()
    {
        IDomRectList rects = GetClientRects();
        if (rects != null)
        {
            _ = rects.Length5;
        }
        return new Bounds3(0d, 0d, 0d, 0d);
    }

    [Scope(ElementKind.Member)]
    internal virtual void RunAttributeChangeSteps(QualifiedName name, NullableText oldValue, NullableText value, ChangeContext context)
    {
        // Reads _attributes directly with no null check, because every caller in this file has
        // just written through GetWritableAttributeList.
        ItemSet5 attributeList = _attributes;
        ComponentKey key = name.Data();
        NullableText localName = key.Component2;

        // Id, class and CatalogKey103 handling runs only when the context has the Attributes flag;
        // every call in this file passes ChangeContext.Attributes.
        if ((context & ChangeContext.Attributes) != 0)
        {
            if (Config2.CatalogKeys.CatalogKey102.Equals(localName))
            {
                // Caches the id value on the list through SetKind, skipping the call when it is
                // unchanged.
                if (!attributeList.GetKind().Equals(value))
                {
                    attributeList.SetKind(value);
                }
            }
            else if (Config2.CatalogKeys.CatalogKey004.Equals(localName))
            {
                NameTable5 resolver = Owner.Session.GetConfiguration();
                // The class value is split into an ItemList8 of interned tokens and stored as the
                // list's source. An existing class token list is told the new value; if none
                // exists, nothing is created.
                ItemList8 classes = ItemList8.Parse(value.GetText(), resolver);
                attributeList.SetSource(classes);
                TokenList tokenList = GetClassListInternal2();
                if (tokenList != null)
                {
                    tokenList.OnAttributeChanged(value);
                }
            }
            else if (Config2.CatalogKeys.CatalogKey103.Equals(localName))
            {
                _resourceHandle.ReleaseAllCaches();
            }
        }

        string attributeName = key.Component1.GetText();
        // Reflection runs for any attribute whose Component1 text is in GetReflectedNames,
        // whatever the context flags. A null value clears the reflector's label.
        if (GetReflectedNames().Contains(attributeName))
        {
            LabeledItem2 reflector = GetReflectors().Get(this, attributeName);
            if (!NullableText.IsNull(value))
            {
                reflector.SetLabel(value.GetText());
            }
            else
            {
                reflector.SetLabel(null);
            }
        }

        // Runs on every notification, including when SetAttributeValue or SetAttributeEntry found
        // the value unchanged.
        Owner.Version++;
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    private TokenList GetClassListInternal()
    {
        if (_customClassList == null)
        {
            // Binds the list to this element and the same key ClassName uses.
            _customClassList = TokenList.Create(this, Config2.CatalogKeys.CatalogKey004);
        }
        return _customClassList;
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    private TokenList GetClassListInternal2()
    {
        // Returns the list without creating it, so attribute changes never allocate one.
        return _customClassList;
    }

    internal void SetUserData(string key, object v)
    {
        // User data lives in the attribute store, which is created on the first call.
        GetAttributeStore().SetProperty(key, v);
    }

    internal object GetUserData(string key)
    {
        return GetAttributeStore().GetProperty(key);
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    internal static string GetAttributeValue(Element6 elt, NullableText name)
    {
        // Returns null for a missing attribute; the lowering rule is applied inside
        // FindAttributeByName.
        LookupKey2 entry = FindAttributeByName(elt, name);
        if (entry == null)
        {
            return null;
        }

        return entry.GetQualifier().GetText();
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    internal static bool AttributeExists(Element6 e, NullableText a)
    {
        return FindAttributeByName(e, a) != null;
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    internal static LookupKey2 FindAttributeByName(Element6 e, NullableText a)
    {
        ItemSet5 attrCollection = e.GetAttributeList();

        if (attrCollection == null)
        {
            return null;
        }

        NameTable5 resolver = e.Owner.Session.GetConfiguration();

        // Example: with IsDefaultEnabled true, a query for "DATA-X" is lowered to "data-x" before
        // FindByKind. Stored names were lowered the same way by SetAttribute.
        if (Accessors.IsDefaultEnabled(e))
        {
            a = a.InternLowered(resolver.GetLowerTable());
        }

        return attrCollection.FindByKind(a);
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    internal static LookupKey2 FindAttributeByQualifiedName(Element6 elt, QualifiedName name)
    {
        ItemSet5 collection = elt.GetAttributeList();
        if (collection == null)
        {
            return null;
        }

        // Matches by the whole QualifiedName through FindByRef, with no lowering.
        return collection.FindByRef(name);
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    internal static int GetAttributeIndex(Element6 e, NullableText a)
    {
        ItemSet5 collection = e.GetAttributeList();
        if (collection == null)
        {
            return -1;
        }

        NameTable5 resolver = e.Owner.Session.GetConfiguration();

        if (Accessors.IsDefaultEnabled(e))
        {
            a = a.InternLowered(resolver.GetLowerTable());
        }

        return collection.IndexOfKind(a);
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    internal static LookupKey2 FindAttributeByNamespace(Element6 e, string ns, string localName)
    {
        ItemSet5 attrCollection = e.GetAttributeList();
        if (attrCollection == null)
        {
            return null;
        }

        // Empty namespace is turned into null so that "" and null find the same attributes.
        if (string.IsNullOrEmpty(ns))
        {
            ns = null;
        }

        NameTable5 resolver = e.Owner.Session.GetConfiguration();

        return attrCollection.FindByPair(resolver.Intern(ns), resolver.Intern(localName));
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    internal static int GetAttributeIndexNS(Element6 e, string ns, string localName)
    {
        ItemSet5 attrCollection = e.GetAttributeList();
        if (attrCollection == null)
        {
            return -1;
        }

        if (string.IsNullOrEmpty(ns))
        {
            ns = null;
        }

        NameTable5 resolver = e.Owner.Session.GetConfiguration();

        // Same pair lookup as FindAttributeByNamespace, but it returns the position (-1 when
        // absent or when no list exists).
        return attrCollection.IndexOfPair(resolver.Intern(ns), resolver.Intern(localName));
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    internal static void SetAttributeByName(Element6 e, NullableText a, string value)
    {
        NullableText valueKey = e.Owner.Session.GetConfiguration().Intern(value);

        // Interns the string value and then follows the name-keyed path of SetAttributeValue.
        SetAttributeValue(e, a, valueKey);
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    internal static void SetAttributeValue(Element6 e, NullableText a, NullableText value)
    {
        NameTable5 resolver = e.Owner.Session.GetConfiguration();

        // GetAttributeIndex lowers only its own copy of a; the name of any new entry below comes
        // from a as passed in.
        int index = GetAttributeIndex(e, a);

        ItemSet5 collection = e.GetWritableAttributeList();

        if (index == -1)
        {
            // No match: creates a new entry from a and appends it, and notifies with a null old
            // value.
            LookupKey2 attr = LookupKey2.Create(QualifiedName.Create(a, resolver), value, resolver);

            LookupKey2 added = collection.Add(attr);

            NotifyAttributeChange(e, added, null, value, ChangeContext.Attributes);
            return;
        }

        LookupKey2 existing = collection.GetItem(index);

        NullableText oldValueKey = existing.GetQualifier();

        // The entry is rebuilt only when the value differs, but notification happens either way
        // with the old and new values.
        if (!oldValueKey.Equals(value))
        {
            existing = LookupKey2.Create(existing.GetScope(), value, resolver);
            collection.SetAt(index, existing);
        }

        NotifyAttributeChange(e, existing, oldValueKey, value, ChangeContext.Attributes);
    }

    internal static void AppendAttribute(Element6 e, string a, string value)
    {
        // Appends without searching for an existing entry, so the caller decides whether the name
        // is already present.
        NameTable5 resolver = e.Owner.Session.GetConfiguration();
        ItemSet5 collection = e.GetWritableAttributeList();
        NullableText valueKey = resolver.Intern(value);

        LookupKey2 attr = LookupKey2.Create(QualifiedName.Create(a, resolver), valueKey, resolver);

        LookupKey2 added = collection.Add(attr);

        NotifyAttributeChange(e, added, null, valueKey, ChangeContext.Attributes);
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    internal static void SetNamedAttribute(Element6 e, QualifiedName name, string value)
    {
        SetAttributeEntry(e, name, e.Owner.Session.GetConfiguration().Intern(value));
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    internal static void SetAttributeEntry(Element6 e, QualifiedName name, NullableText value)
    {
        ItemSet5 collection = e.GetWritableAttributeList();

        NameTable5 resolver = e.Owner.Session.GetConfiguration();

        ComponentKey key = name.Data();
        // Matches by the name's Component3/Component1 pair, the same pair form that FindByPair and
        // IndexOfPair take for (namespace, local name).
        int index = collection.IndexOfPair(key.Component3, key.Component1);

        if (index == -1)
        {
            LookupKey2 attr = LookupKey2.Create(name, value, resolver);

            collection.Add(attr);

            NotifyAttributeChange(e, attr, null, value, ChangeContext.Attributes);
            return;
        }

        LookupKey2 existing = collection.GetItem(index);

        NullableText oldValue = existing.GetQualifier();

        if (!oldValue.Equals(value))
        {
            existing = LookupKey2.Create(existing.GetScope(), value, resolver);
            collection.SetAt(index, existing);
        }

        NotifyAttributeChange(e, existing, oldValue, value, ChangeContext.Attributes);
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    internal static LookupKey2 RemoveAttributeEntry(Element6 e, NullableText a)
    {
        int index = GetAttributeIndex(e, a);

        if (index != -1)
        {
            ItemSet5 attrCollection = e.GetWritableAttributeList();

            LookupKey2 attr = attrCollection.GetItem(index);

            // A bound DomAttribute is detached with the old value before removal, so a script-held
            // node keeps that value.
            UpdateAttributeNode(e, attr.GetScope(), attr.GetQualifier());

            attrCollection.RemoveAt(index);

            NotifyAttributeChange(e, attr, attr.GetQualifier(), NullableText.Null, ChangeContext.Attributes);

            return attr;
        }

        return null;
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    private static LookupKey2 RemoveAttributeEntryNS(Element6 e, string ns, string localName)
    {
        // Same removal steps as RemoveAttributeEntry, but it finds the index by namespace and
        // local name instead of the lowered name.
        int index = GetAttributeIndexNS(e, ns, localName);

        if (index != -1)
        {
            ItemSet5 attrCollection = e.GetWritableAttributeList();

            LookupKey2 attr = attrCollection.GetItem(index);

            UpdateAttributeNode(e, attr.GetScope(), attr.GetQualifier());

            attrCollection.RemoveAt(index);

            NotifyAttributeChange(e, attr, attr.GetQualifier(), NullableText.Null, ChangeContext.Attributes);

            return attr;
        }

        return null;
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    private static DomAttribute SetAttributeNodeInternal(Element6 elt, DomAttribute recvMsg)
    {
        // Null arguments lead to ThrowError10.
        if (recvMsg == null || elt == null)
        {
            ThrowHelper.ThrowError10();
        }

        // If this exact node is already bound under its name, it is returned at once with no
        // change or notification.
        DomAttribute oldAttribute = elt.GetAttributeStore().FindBinding(recvMsg.GetOwnerNode());

        if (oldAttribute == recvMsg)
        {
            return recvMsg;
        }

        NameTable5 resolver = elt.Owner.Session.GetConfiguration();
        ItemSet5 collection = elt.GetWritableAttributeList();

        QualifiedName qualifiedName = recvMsg.GetOwnerNode();
        ComponentKey key = qualifiedName.Data();
        NullableText value = recvMsg.ResolveValue();

        int index = collection.IndexOfPair(key.Component3, key.Component1);
        if (index == -1)
        {
            // New name: the node is bound first, then an entry with its resolved value is appended
            // and listeners get a null old value.
            AttachAttributeNode(elt, recvMsg);
            LookupKey2 attr = LookupKey2.Create(qualifiedName, value, resolver);
            elt.GetWritableAttributeList().Add(attr);
            NotifyAttributeChange(elt, attr, null, value, ChangeContext.Attributes);
        }
        else
        {
            LookupKey2 attr = collection.GetItem(index);
            NullableText oldValue = attr.GetQualifier();

            // Existing name: any previously bound node is detached with the old value before the
            // new node is bound and the entry is replaced.
            if (oldAttribute != null)
            {
                DetachAttributeNode(elt, oldAttribute, attr.GetQualifier());
            }

            AttachAttributeNode(elt, recvMsg);
            attr = LookupKey2.Create(attr.GetScope(), value, resolver);
            collection.SetAt(index, attr);
            NotifyAttributeChange(elt, attr, oldValue, value, ChangeContext.Attributes);
        }

        // Returns the node previously bound to that name. This is null when the name was new, or
        // when the entry existed without a bound node.
        return oldAttribute;
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    internal static DomAttribute GetOrCreateAttributeNode(Element6 e, QualifiedName name)
    {
        ElementContext store = e.GetAttributeStore();
        // Reuses the bound node if there is one; otherwise adds a binding to the store and
        // attaches the node to this element.
        DomAttribute attr = store.FindBinding(name);
        if (attr == null)
        {
            attr = store.AddBinding(name);
            attr.AttachTo(e);
        }
        return attr;
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    private static void AttachAttributeNode(Element6 e, DomAttribute attr)
    {
        // Already owned by this element: it is neither re-attached nor bound twice.
        if (attr.OwnerElement == e)
        {
            return;
        }

        attr.AttachTo(e);
        e.GetAttributeStore().AddBinding(attr);
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    private static void DetachAttributeNode(Element6 e, DomAttribute attr, NullableText value)
    {
        // The node takes the given value as it leaves, then its binding is removed from the store.
        attr.DetachWithValue(e, value);
        e.GetAttributeStore().RemoveBinding(attr);
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    internal static void UpdateAttributeNode(Element6 e, QualifiedName name, NullableText value)
    {
        ElementContext store = e.GetAttributeStore();
        // No bound node means nothing to do; the list entry itself is left to the caller.
        DomAttribute attr = store.FindBinding(name);
        if (attr != null)
        {
            attr.DetachWithValue(e, value);
            store.RemoveBinding(attr);
        }
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    internal static DomAttribute TakeAttributeNodeAt(Element6 e, int i)
    {
        ItemSet5 collection = e.GetWritableAttributeList();
        ElementContext store = e.GetAttributeStore();

        LookupKey2 entry = collection.GetItem(i);
        QualifiedName qualifiedName = entry.GetScope();
        NullableText value = entry.GetQualifier();

        DomAttribute attr = store.FindBinding(qualifiedName);
        // With no bound node, a new standalone DomAttribute carrying the entry's value is
        // returned; the list entry is removed only in the bound-node branch below.
        if (attr == null)
        {
            attr = new DomAttribute(qualifiedName, e.Owner);
            attr.WriteValue(value);
            return attr;
        }

        attr.DetachWithValue(e, value);
        collection.RemoveAt(i);
        return attr;
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    internal static bool ToggleAttributeInternal(Element6 e, NullableText name, bool? force)
    {
        // Results: absent with force null or true adds an empty value and returns true; absent
        // with force false returns false; present with force null or false removes and returns
        // false; present with force true returns true.
        if (GetAttributeIndex(e, name) == -1)
        {
            if (!force.HasValue || force.Value)
            {
                QualifiedName qualifiedName = QualifiedName.Create(name, e.Owner.Session.GetConfiguration());

                SetAttributeEntry(e, qualifiedName, NullableText.Empty);

                return true;
            }

            return false;
        }

        if (!force.HasValue || !force.Value)
        {
            RemoveAttributeEntry(e, name);

            return false;
        }

        return true;
    }

    internal static void NotifyAttributeChange(Element6 e, LookupKey2 attr, NullableText oldValue, NullableText newValue, ChangeContext f)
    {
        DocumentSession2 session = e.Owner.Session;
        QualifiedName name = attr.GetScope();

        // A null old value, as on insertion, is published as null text.
        string oldText = oldValue != null ? oldValue.GetText() : null;

        // The session is told about the change before RunAttributeChangeSteps updates the cached
        // id, class and reflector state.
        session.PublishText(e, name.NamespaceUri(), name.Prefix(), oldText);
        e.RunAttributeChangeSteps(name, oldValue, newValue, f);
    }

    internal bool IsQualifiedName(QualifiedName name)
    {
        if (name == null)
        {
            return false;
        }

        // Null gives false; otherwise it compares the whole qualified name by Equals.
        return GetQualifiedName().Equals(name);
    }

    internal bool IsLocalName(NullableText name)
    {
        if (name == null)
        {
            return false;
        }

        // Compares only the name's Component1 against the given key.
        return _qualifiedName.Data().Component1.Equals(name);
    }

    internal ElementContext GetAttributeStore()
    {
        // GetOrCreateStore creates the store on first use; the cast assumes that store is an
        // ElementContext.
        return (ElementContext) GetOrCreateStore();
    }

    internal ItemSet5 GetAttributeList()
    {
        return _attributes;
    }

    internal void SetAttributeList(ItemSet5 list)
    {
        // Swaps the list through DisposableHelper<ItemSet5>.Replace, the same helper the write
        // path uses.
        _attributes = DisposableHelper<ItemSet5>.Replace(_attributes, list);
    }

    private ItemSet5 GetWritableAttributeList()
    {
        if (_attributes == null)
        {
            // An element with no list starts from the shared Empty list, which the check below
            // always clones.
            _attributes = DisposableHelper<ItemSet5>.Retain(ItemSet5.Empty);
        }

        ItemSet5 list = _attributes;
        // Clones when the list is the shared Empty instance or when GetThirdId() is above 1, so
        // the change never reaches a list that other holders see.
        if (ReferenceEquals(ItemSet5.Empty, list) || list.GetThirdId() > 1)
        {
            list = list.Clone();
            _attributes = DisposableHelper<ItemSet5>.Replace(_attributes, list);
        }

        return list;
    }

    protected override void Dispose2(bool f)
    {
        base.Dispose2(f);

        // On disposal the attribute store is disposed too; GetAttributeStore creates one if none
        // exists yet.
        if (f)
        {
            GetAttributeStore().Dispose();
        }
    }
}
