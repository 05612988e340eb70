/// <summary>
/// Base script-exposed SVG element. It provides id, owner and viewport ancestors, a lazily built
/// animated class name, and a style taken from the element's state. It also keeps lazily created
/// lists of pending text metadata and attribute-change observers, which the overridden change hook
/// notifies before the base element handles the change. Focus, blur and tabIndex exist for scripts
/// but do nothing.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[Scriptable]
[Tag("SVGElement")]
[Scope(ElementKind.Svg)]
internal class SvgElement : Element6, IHasStyle2
{
    private AnimatedStringValue     classNameValue;
    private System.Collections.Generic.List<ITextMetadata>  pendingItems;
    private ObserverGroup<QualifiedName>  attributeObservers;
    internal SvgElement(QualifiedName  name, DomDocument  document) : base(name, document)
    {
        Accessors.SetDisplayMode(this, NameList.cuty);
    }

    [Tag("id")]
    public string Id
    {
        get
        {
            // A missing id attribute reads as the empty string, not null.
            return this.HasAttribute(StringDecoder2.GetString(1580718051)) ? this.GetAttribute(StringDecoder2.GetString(1580718051)) : string.Empty;
        }
        set
        {
            // Setting the id fails through ThrowError7 while the NameChanged flag is set in the
            // node's user data.
            if (Node4.NodeAccess.GetUserData(this).HasFlag(Node4.NodeMutationEvents.NameChanged))
            {
                ThrowHelper.ThrowError7();
            }
            this.SetAttribute(StringDecoder2.GetString(1580718051), value);
        }
    }

    [Tag("ownerSVGElement")]
    public Document7 OwnerSVGElement
    {
        get
        {
            // Walks upward from the parent, never the element itself, and returns the nearest
            // ancestor whose TagName equals the decoded name, cast to Document7.
            for (Element6  element = this.ParentElement; element != null; element = element.ParentElement)
            {
                if (element.TagName == StringDecoder2.GetString(1580724941))
                {
                    return (Document7)element;
                }
            }

            return null;
        }
    }

    [Tag("viewportElement")]
    public SvgElement ViewportElement
    {
        get
        {
            for (Element6  element = this.ParentElement; element != null; element = element.ParentElement)
            {
                // Stops at the nearest ancestor that matches either of two decoded tag names.
                if (element.TagName == StringDecoder2.GetString(1580724941) || element.TagName == StringDecoder2.GetString(1580665779))
                {
                    return (SvgElement)element;
                }
            }

            return null;
        }
    }

    [Tag("className")]
    public SvgAnimatedString ClassName
    {
        get
        {
            if (classNameValue == null)
            {
                // Built on first read and reused afterwards.
                classNameValue = new AnimatedStringValue(this,  StringDecoder2.GetString(1580382758));
            }
            return this.classNameValue.GetTypedValue();
        }
    }

    public ICssStyleDeclaration Style
    {
        get
        {
            return  ((IResourceScope)Accessors.GetState(this)).GetDocument();
        }
    }

    [Tag("tabIndex")]
    internal long TabIndex
    {
        get
        {
            return 0;
        }
        set
        {
        }
    }

    [Tag("focus")]
    internal void Focus()
    {
    }

    [Tag("blur")]
    internal void Blur()
    {
    }

    internal virtual ResourceHandle GetRootViewport()
    {
        // Null when no owner ancestor exists.
        return this.OwnerSVGElement?.GetRootViewport();
    }

    internal bool HasEnabledFeature()
    {
        return Node4.NodeAccess.GetUserData(this).HasFlag(Node4.NodeMutationEvents.NameChanged);
    }

    internal bool IsFeatureDisabled()
    {
        // True while StateChanged is absent from the node's user data.
        return !Node4.NodeAccess.GetUserData(this).HasFlag(Node4.NodeMutationEvents.StateChanged);
    }

    internal void AddPending(ITextMetadata  item)
    {
        if (this.pendingItems == null)
        {
            this.pendingItems = new System.Collections.Generic.List<ITextMetadata>();
        }

        this.pendingItems.Add(item);
    }

    internal System.Collections.Generic.IEnumerable<ITextMetadata> GetPending()
    {
        // Creates the list if needed, so callers always get a non-null live list that later
        // AddPending calls extend.
        if (this.pendingItems == null)
        {
            this.pendingItems = new System.Collections.Generic.List<ITextMetadata>();
        }

        return  this.pendingItems;
    }

    internal override void __n0e87162b213badbabac31660(QualifiedName  name, NullableText  oldValue, NullableText  newValue, ChangeContext  context)
    {
        if (this.attributeObservers == null)
        {
            this.attributeObservers = new ObserverGroup<QualifiedName>();
        }
        // Observers are told the attribute name before the base class handles the change.
        this.attributeObservers.__n530f44cd1b8b7dceeab6275b(name);
        base.__n0e87162b213badbabac31660(name, oldValue, newValue, context);
    }

    internal System.IDisposable Subscribe(IValueObserver<QualifiedName>  observer)
    {
        if (this.attributeObservers == null)
        {
            this.attributeObservers = new ObserverGroup<QualifiedName>();
        }

        return this.attributeObservers.Subscribe(observer);
    }
}
