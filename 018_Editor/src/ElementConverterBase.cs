using System;
using System.Collections.Generic;
using System.Text;
using ZenbeMex;

/// <summary>
/// Base converter of a document node.
/// </summary>
/// <typeparam name="TNode">Type of the converted node.</typeparam>
internal abstract class ElementConverterBase<TNode> : Context where TNode : DocumentNode, new()
{
    #region Fields

    /// <summary>
    /// Converted node.
    /// </summary>
    protected TNode node;

    /// <summary>
    /// Parent context.
    /// </summary>
    protected Context parent;

    /// <summary>
    /// Child converters.
    /// </summary>
    protected List<Context> children;

    #endregion

    #region Constructors

    /// <summary>
    /// Initializes a new instance of the <see cref="ElementConverterBase{TNode}"/> class.
    /// </summary>
    protected ElementConverterBase()
    {
        // Leaves parent and children null, so Items, Document and any loop over children need them
        // set elsewhere.
        node = Activator.CreateInstance<TNode>();
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="ElementConverterBase{TNode}"/> class.
    /// </summary>
    /// <param name="parent">Parent context.</param>
    protected ElementConverterBase(Context parent)
    {
        this.parent = parent;
        // The parent's return value is cast to TNode, so anything else throws
        // InvalidCastException. This constructor leaves children null.
        node = (TNode)parent.__n0d2d028be6cdcedecd8000a1(Activator.CreateInstance<TNode>());
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="ElementConverterBase{TNode}"/> class.
    /// </summary>
    /// <param name="node">Element node.</param>
    protected ElementConverterBase(TNode node)
    {
        this.node = node;
        // The children list is created only in this constructor and the one chained to it.
        children = new List<Context>();
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="ElementConverterBase{TNode}"/> class.
    /// </summary>
    /// <param name="node">Element node.</param>
    /// <param name="parent">Parent context.</param>
    protected ElementConverterBase(TNode node, Context parent) : this(node)
    {
        this.parent = parent;
        children = new List<Context>();
    }

    #endregion

    #region Properties

    /// <summary>
    /// Gets the collection of the lists.
    /// </summary>
    public virtual NamedItemCollection Items
    {
        // A converter without a parent must override Items and Document, otherwise every access
        // throws NullReferenceException.
        get { return parent.Items; }
    }

    /// <summary>
    /// Gets or sets the target document.
    /// </summary>
    public virtual Document Document
    {
        get { return parent.Document; }
        set { parent.Document = value; }
    }

    #endregion

    #region Methods

    /// <summary>
    /// Gets the element name.
    /// </summary>
    /// <returns>Name of the element.</returns>
    internal virtual string GetElementName()
    {
        return string.Empty;
    }

    /// <summary>
    /// Checks the node.
    /// </summary>
    /// <param name="options">Format options.</param>
    /// <returns>Result of the check.</returns>
    public virtual NodeBase2 Validate(FormatOptions options)
    {
        return CheckResult<TNode>.bfk(node, options);
    }

    /// <summary>
    /// Writes the content of the node.
    /// </summary>
    /// <param name="builder">String builder.</param>
    /// <param name="options">Format options.</param>
    public virtual void WriteContent(StringBuilder builder, FormatOptions options)
    {
        // A failed check skips the children silently, with no exception.
        if (!Validate(options).hkz(options))
        {
            return;
        }

        AppendChildren(builder);
    }

    /// <summary>
    /// Processes the node.
    /// </summary>
    /// <param name="options">Format options.</param>
    public virtual void Process(FormatOptions options)
    {
    }

    /// <summary>
    /// Copies the declarations to the target, scaling the line height.
    /// </summary>
    /// <param name="declarations">Source declarations.</param>
    /// <param name="target">Target options.</param>
    private static void MergeDeclarations(DeclarationCollection declarations, RequestOptions target)
    {
        // target is checked before declarations. A null declarations collection is a no-op.
        if (target == null)
        {
            throw new ArgumentNullException(StringTable.Lookup(2080131057), StringTable.Lookup(2080131068));
        }

        if (declarations == null)
        {
            return;
        }

        foreach (IKeywordValue2 declaration in declarations)
        {
            // Every declaration except the one with this fixed name is copied unchanged.
            if (!declaration.__n3349d510ca4b4f584fdbb76c().Equals(StringTable.Lookup(2080135130)))
            {
                target.dlk().cdd(declaration);
            }
            else
            {
                var lineHeight = (LineHeightValue)declaration;
                if (!lineHeight.fcm())
                {
                    target.dlk().cdd(declaration);
                }
                else
                {
                    // The numeric line height is divided by 7/6: 1.4 becomes 1.2, and 1.75 becomes
                    // 1.5.
                    target.dlk().cdd(LineHeightValue.fcl(CssValue.czn(lineHeight.jwq().jjm() / 1.1666666666666667, CssValue.nq.Number)));
                }
            }
        }
    }

    /// <summary>
    /// Appends the serialized element.
    /// </summary>
    /// <param name="builder">String builder.</param>
    /// <param name="element">Element to serialize.</param>
    internal static void AppendElementText(StringBuilder builder, un element)
    {
        if (element == null)
        {
            return;
        }

        // Every element is serialized with double-quoted attributes and indentation.
        var state = new LayoutState2();
        var flags = new PropertyFlags();
        flags.dnj(QuoteKind.DoubleQuote);
        state.ema(flags);
        var mergeState = new MergeState();
        mergeState.hlp(false);
        mergeState.hlp(QuoteKind.DoubleQuote);
        state.ema(mergeState);
        state.ema(adt.Indented);
        state.ema(true);
        string text = element.Serialize(state);
        // AppendLine ends each serialized element with a newline.
        builder.AppendLine(text);
    }

    /// <summary>
    /// Collects the style rules that match the item and stores them on it.
    /// </summary>
    /// <param name="item">Node.</param>
    /// <param name="lists">Collection of the lists.</param>
    private static void ApplyStyles(NodeBase item, NamedItemCollection lists)
    {
        var documentNode = item as DocumentNode;
        // Only DocumentNodes whose flag check passes get styles. Any other node is left untouched.
        if (documentNode == null || !documentNode.bbk().fce())
        {
            return;
        }

        StringSet classNames = documentNode.bbk().jwm().cvq();
        var merged = new RequestOptions();
        BoundValueSet values;
        // Declarations merge list by list. Within each list the order is class, then element plus
        // class, then the sibling combination, then id.
        foreach (ListState list in lists)
        {
            if (classNames != null)
            {
                foreach (string className in classNames)
                {
                    values = list.dud(new bo(className), false);
                    if (values != null)
                    {
                        MergeDeclarations(values.khs(), merged);
                    }

                    var selector = new SelectorList(new EntryRecord[] { new wn(new TextKey(documentNode.__nd9f63d9e7b33714c8f78e855()), new bo(className), null, null) });
                    values = list.dud(selector, false);
                    if (values != null)
                    {
                        MergeDeclarations(values.khs(), merged);
                    }

                    // The combined selector is tried only when this node and its previous sibling
                    // have the fixed element names.
                    if (documentNode.__nd9f63d9e7b33714c8f78e855() == StringTable.Lookup(2080130604))
                    {
                        DocumentNode previous = documentNode.__n2522dd4cd09fcdf647ea9567();
                        if (previous != null && (previous.__nd9f63d9e7b33714c8f78e855() == StringTable.Lookup(2080130613) || previous.__nd9f63d9e7b33714c8f78e855() == StringTable.Lookup(2080130626)))
                        {
                            StringSet previousClasses = previous.bbk().jwm().cvq();
                            if (previousClasses != null)
                            {
                                foreach (string previousClass in previousClasses)
                                {
                                    var combined = new pi(new wn(new TextKey(previous.__nd9f63d9e7b33714c8f78e855()), new bo(previousClass), null, null));
                                    // This pairs the previous sibling's element and class with
                                    // this node's element and class, joined by a combinator.
                                    combined.dfy(TextDecorationStyle.Dashed, new wn(new TextKey(documentNode.__nd9f63d9e7b33714c8f78e855()), new bo(className)));
                                    values = list.dud(combined, false);
                                    if (values != null)
                                    {
                                        MergeDeclarations(values.khs(), merged);
                                    }
                                }
                            }
                        }
                    }
                }
            }

            string id = documentNode.bbk().jwl().gtk(false);
            if (!string.IsNullOrEmpty(id))
            {
                values = list.dud(new aks(id), false);
                // If the id selector misses, an element-plus-id selector is tried. If both miss,
                // that list adds nothing for the id.
                if (values == null)
                {
                    var idSelector = new SelectorList(new EntryRecord[] { new wn(new TextKey(documentNode.__nd9f63d9e7b33714c8f78e855()), new bo(id), null, null) });
                    values = list.dud(idSelector, false);
                    if (values == null)
                    {
                        continue;
                    }
                }

                MergeDeclarations(values.khs(), merged);
            }
        }

        // Inline options already on the node merge last, after all stylesheet matches. They are
        // removed first, so the node ends with one merged set.
        if (documentNode.bbk().Contains(StringTable.Lookup(2080133370)))
        {
            var existing = documentNode.bbk()[StringTable.Lookup(2080133370)] as RequestOptions;
            if (existing != null)
            {
                MergeDeclarations(existing.dlk(), merged);
                documentNode.bbk().Remove(existing);
            }
        }

        documentNode.bbk().fcc(merged);
    }

    /// <summary>
    /// Appends all child nodes.
    /// </summary>
    /// <param name="builder">String builder.</param>
    internal void AppendChildren(StringBuilder builder)
    {
        var element = node as ElementNodeBase;
        if (element == null)
        {
            return;
        }

        // On a null builder the text goes to a local builder that the caller never sees.
        if (builder == null)
        {
            builder = new StringBuilder();
        }

        foreach (DocumentNode child in element.Children)
        {
            var childElement = child as ElementNodeBase;
            if (childElement == null)
            {
                // A non-element child is serialized without styles being applied.
                AppendElementText(builder, child);
            }
            else
            {
                // Styles are stored on every node from jve() before serialization, so the text
                // carries the merged declarations.
                foreach (NodeBase item in childElement.jve())
                {
                    ApplyStyles(item, Items);
                }

                AppendElementText(builder, child);
            }
        }
    }

    /// <summary>
    /// Appends the child nodes that the predicate does not skip.
    /// </summary>
    /// <typeparam name="TElement">Type of the skipped element.</typeparam>
    /// <param name="builder">The builder.</param>
    /// <param name="skip">Predicate of the nodes to skip.</param>
    /// <returns>Content of the builder.</returns>
    internal string AppendFilteredChildren<TElement>(StringBuilder builder, Predicate<TElement> skip) where TElement : NodeBase
    {
        var composite = node as ElementNodeBase;
        if (composite == null)
        {
            return string.Empty;
        }

        foreach (DocumentNode keep in composite.Children)
        {
            // skip gets null for a child that is not TElement, so the predicate has to accept
            // null.
            if (skip(keep as TElement))
            {
                continue;
            }

            var compositeNode = keep as ElementNodeBase;
            if (compositeNode == null)
            {
                AppendElementText(builder, keep);
                continue;
            }

            foreach (NodeBase element in compositeNode.jve())
            {
                ApplyStyles(element, Items);
            }

            AppendElementText(builder, keep);
        }

        // Returns the builder's whole content, including any text it held before the call.
        return builder.ToString();
    }

    /// <summary>
    /// Finds the elements.
    /// </summary>
    /// <typeparam name="TElement">The type of the element.</typeparam>
    /// <param name="match">The validate function.</param>
    /// <returns>Matching child elements.</returns>
    internal List<TElement> FindAllChildren<TElement>(Predicate<TElement> match) where TElement : NodeBase
    {
        // Never returns null. A node that is not an element gives an empty list.
        var elements = new List<TElement>();

        var composite = node as ElementNodeBase;
        if (composite == null)
        {
            return elements;
        }

        foreach (DocumentNode keep in composite.Children)
        {
            // Only direct children are tested. The search does not descend further.
            var newEl = keep as TElement;
            if (newEl != null && match(newEl))
            {
                elements.Add(newEl);
            }
        }

        return elements;
    }

    /// <summary>
    /// Finds the first matching element.
    /// </summary>
    /// <typeparam name="TElement">The type of the element.</typeparam>
    /// <param name="match">The validate function.</param>
    /// <returns>First matching child element or default.</returns>
    internal TElement FindFirstChild<TElement>(Predicate<TElement> match) where TElement : NodeBase
    {
        var composite = node as ElementNodeBase;
        if (composite == null)
        {
            return default(TElement);
        }

        foreach (DocumentNode keep in composite.Children)
        {
            var newEl = keep as TElement;
            if (newEl != null && match(newEl))
            {
                return newEl;
            }
        }

        return default(TElement);
    }

    #endregion
}
