using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using GalnoRas.Editor.HtmlCss.Css.DataTypes;
using GalnoRas.Editor.HtmlCss.Serialization;

///<summary>Implementation of <see cref="IDocumentWriter" /> that wraps a base element.</summary>
///<typeparam name="T0">Base element type.</typeparam>
///
internal abstract partial class ElementWrapper<T0> : IDocumentWriter where T0 : HtmlNode, new()
{
    #region Protected Fields

    ///<summary>Initializes a new instance of the ElementWrapper&lt;T0&gt;
    ///class.</summary>
    protected ElementWrapper() : base()
    {
        // With no parent, the calls that forward to the parent (Stylesheets, WordDocument,
        // WriteTo) will fail, so this form only suits wrappers that override them.
        _baseElement = System.Activator.CreateInstance<T0>();
    }

    ///<summary>Initializes a new instance of the ElementWrapper&lt;T0&gt;
    ///class with specified parent element.</summary>
    ///
    ///<param name="a">Parent element.</param>
    protected ElementWrapper(IDocumentWriter a)
    {
        _parentElement = a;
        // The new base element is added through the parent writer, and the node that comes back is
        // kept; a parent whose base is not a container returns it unattached.
        _baseElement = (T0)(object)a.PrependElement((HtmlNode)System.Activator.CreateInstance<T0>());
    }

    ///<summary>Initializes a new instance of the ElementWrapper&lt;T0&gt;
    ///class with specified base element and no parent element.</summary>
    ///
    ///<param name="a">Base element.</param>
    protected ElementWrapper(T0 a)
    {
        _baseElement = a;
        // Only the constructors that take a base element create the child list; the other two
        // leave it null.
        _children = new System.Collections.Generic.List<IDocumentWriter>();
    }

    ///<summary>Initializes a new instance of the ElementWrapper&lt;T0&gt;
    ///class with specified base element and parent element.</summary>
    ///
    ///<param name="a">Base element.</param>
    ///<param name="b">Parent element.</param>
    protected ElementWrapper(T0 a, IDocumentWriter b) : this(a)
    {
        _parentElement = b;
        _children = new System.Collections.Generic.List<IDocumentWriter>();
    }
    #endregion Protected Fields

    #region Public Methods

    ///<summary>Retrieves the name associated with the namespace declaration for this element.</summary>
    ///
    ///<value>An empty string.</value>
    internal virtual string TagName()
    {
        return string.Empty;
    }

    #endregion Public Methods
    #region g

    ///<summary>Gets the stylesheets of the parent element.</summary>
    ///
    ///<value>The stylesheets of the parent element.</value>
    public virtual CssTextCollection Stylesheets()
    {
        return _parentElement.Stylesheets();
    }

    ///<summary>Gets the target document.</summary>
    ///
    ///<value>The target document.</value>
    public virtual ZenbeMex.Document WordDocument()
    {
        return _parentElement.WordDocument();
    }

    ///<summary>Sets the target document.</summary>
    ///
    ///<param name="a">The target document.</param>
    public virtual void WriteTo(ZenbeMex.Document a)
    {
        _parentElement.WriteTo(a);
    }

    #endregion g

    #region p

    public virtual StyleNode CreateRules(EditPermission a)
    {
        // The rules built for the base element decide whether anything is written for the given
        // permission.
        return ValueNode<T0>.Create(_baseElement, a);
    }

    public virtual void WriteToBuilder(System.Text.StringBuilder textBuilder, EditPermission context)
    {
        // Nothing is appended when the rules have no child at this permission level, so the
        // builder may come back unchanged.
        if (!CreateRules(context).HasChildAtLevel(context))
        {
            return;
        }

        SerializeContents(textBuilder);
    }

    public virtual void ApplyPermission(EditPermission a)
    {
    }
    #endregion p

    #region t

    static void AppendStyles(DeclarationCollection stylesBuilder, DeclarationBlock mergedStyle)
    {
        // A null target is an error, while a null source has nothing to merge and is ignored.
        if (mergedStyle == null)
        {
            throw new System.ArgumentNullException(StringResolver.GetString(-1069183861), StringResolver.GetString(-1069183872));
        }

        if (stylesBuilder == null)
        {
            return;
        }

        foreach (IOptionalValue declaration in stylesBuilder)
        {
            if (!declaration.GetPropertyName().Equals(StringResolver.GetString(-1069136448)))
            {
                mergedStyle.Declarations().Contains2(declaration);
                continue;
            }

            // Only the property checked above is cast to LineHeightValue, so any declaration
            // carrying that name must be of that type.
            LineHeightValue sizeDeclaration = (LineHeightValue)declaration;
            if (!sizeDeclaration.IsPercent())
            {
                mergedStyle.Declarations().Contains2(declaration);
                continue;
            }

            Length length = sizeDeclaration.GetLength();
            // A percent value is turned into points by dividing by 1.1666…(7/6); for example 140%
            // gives 120 pt.
            double fontSize = length.FloatValue / 1.1666666666666667;
            mergedStyle.Declarations().Contains2((IOptionalValue)LineHeightValue.FromLength(Length.FromValueWithUnit(fontSize, Length.Unit.Pt)));
        }
    }

    internal static void SerializeNode(StringBuilder textBuilder, IStringSerializable node)
    {
        if (node == null)
            return;

        // Output uses double outer quotes, single inner quotes, no minifying and unchanged letter
        // case.
        FormatOptions options = new FormatOptions();
        options.SetOuterQuote(QuoteType.DoubleQuote);
        options.SetInnerQuote(QuoteType.SingleQuote);
        options.SetMinify(false);
        options.SetWriter(TextCase.None);

        // The writer appends straight into the caller's builder, so any existing text stays in
        // front.
        using (StringWriter writer = new StringWriter(textBuilder))
        {
            node.SerializeTo(options, writer);
        }
    }

    static void AppendStyles(NodeWrapper paragraph, CssTextCollection visitor)
    {
        HtmlNode localTag = paragraph as HtmlNode;
        // Elements with no attributes are skipped entirely, so they never get a merged style.
        if (localTag == null || !localTag.GetAttributes().HasAttributes())
        {
            return;
        }

        CssClassList fontList = localTag.GetAttributes().GetClassList().ToClassList();
        DeclarationBlock inheritedStyle = new DeclarationBlock();
        // Every stylesheet is read in turn, and matches from later sheets are appended after
        // earlier ones into the same block.
        foreach (CssStylesheet textRun in visitor)
        {
            if (fontList != null)
            {
                foreach (string size in fontList)
                {
                    // For each class the bare class rule is merged first, then the tag-qualified
                    // rule, so the more specific rule is appended later.
                    StyleBlock inheritedStyleBlock = textRun.GetDeclaration(new IdSelector(size), false);
                    if (inheritedStyleBlock != null)
                        ElementWrapper<T0>.AppendStyles(inheritedStyleBlock.GetContents(), inheritedStyle);

                    SelectorGroup cs = SelectorGroup.FromAttribute(new ValueList2(new LiteralValue(localTag.GetTagName()), new IdSelector(size), null, null));
                    StyleBlock overrideStyleBlock = textRun.GetDeclaration(cs, false);
                    if (overrideStyleBlock != null)
                        ElementWrapper<T0>.AppendStyles(overrideStyleBlock.GetContents(), inheritedStyle);

                    // For this one tag name, rules written as parent-class > tag-class are also
                    // merged, but only when the parent has one of the two tag names below.
                    if (localTag.GetTagName() == StringResolver.GetString(-1069091911))
                    {
                        HtmlNode parent = ((NodeWrapper)localTag).As();

                        if (parent.GetTagName() == StringResolver.GetString(-1069092309) || parent.GetTagName() == StringResolver.GetString(-1069092318))
                        {
                            CssClassList parentFont = parent.GetAttributes().GetClassList().ToClassList();

                            if (parentFont != null)
                            {
                                foreach (string parentSize in parentFont)
                                {
                                    TermSequence parentSelector = new TermSequence(new ValueList2(new LiteralValue(parent.GetTagName()), new IdSelector(parentSize), null, null));
                                    parentSelector.Append(Combinator.Child, new ValueList2(new LiteralValue(localTag.GetTagName()), new IdSelector(size)));

                                    StyleBlock parentComputed = textRun.GetDeclaration(parentSelector, false);
                                    if (parentComputed != null)
                                    {
                                        ElementWrapper<T0>.AppendStyles(parentComputed.GetContents(), inheritedStyle);
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // A style attribute value that matches neither as an identifier nor as a tag-qualified
            // selector skips the rest of this stylesheet through continue.
            string specificStylingString = localTag.GetAttributes().GetValueOrFail(false);
            if (!string.IsNullOrEmpty(specificStylingString))
            {
                StyleBlock specificStyle = textRun.GetDeclaration(new Identifier(specificStylingString), false);
                if (specificStyle == null)
                {
                    SelectorGroup cs = SelectorGroup.FromAttribute(new ValueList2(new LiteralValue(localTag.GetTagName()), new IdSelector(specificStylingString), null, null));
                    specificStyle = textRun.GetDeclaration(cs, false);
                    if (specificStyle == null)
                    {
                        continue;
                    }
                }

                ElementWrapper<T0>.AppendStyles(specificStyle.GetContents(), inheritedStyle);
            }
        }

        // previous elements may have added a merged style; if so, merge it and replace it
        if (localTag.GetAttributes().Contains(StringResolver.GetString(-1069087677)))
        {
            DeclarationBlock ms = localTag.GetAttributes()[StringResolver.GetString(-1069087677)] as DeclarationBlock;
            if (ms != null)
            {
                ElementWrapper<T0>.AppendStyles(ms.Declarations(), inheritedStyle);
                localTag.GetAttributes().Remove(ms);
            }
        }

        // add result to the attribute collection
        localTag.GetAttributes().ReplaceAttribute(inheritedStyle);
    }
    #endregion t

    #region x

    ///<summary>Adds the specified node to the base element when it is a container.</summary>
    ///
    ///<param name="a">The node to add.</param>
    ///
    ///<returns>The added node, or <paramref name="a" /> when the base element is not a container.</returns>
    public HtmlNode PrependElement(HtmlNode a)
    {
        // Elements that are not containers cannot hold children, so the node comes back without
        // being added.
        Element3 bloc = _baseElement as Element3;
        if (bloc == null)
        {
            return a;
        }

        return bloc.PrependElement<HtmlNode>(a);
    }
    #endregion x

    #region z

    internal void SerializeContents(StringBuilder textBuilder)
    {
        Element3 bloc = _baseElement as Element3;
        if (bloc == null) { return; }

        // A null builder is replaced by a local one, so the caller gets no output in that case.
        if (textBuilder == null)
        {
            textBuilder = new StringBuilder();
        }

        foreach (HtmlNode node in bloc.ChildElements())
        {
            Element3 node2 = node as Element3;

            if (node2 == null)
            {
                SerializeNode(textBuilder, node);
            }
            else
            {
                // Styles are merged into every descendant before the container is written, so the
                // written markup carries them.
                foreach (NodeWrapper xulElement in node2.GetDescendants())
                {
                    ElementWrapper<T0>.AppendStyles(xulElement, Stylesheets());
                }
                SerializeNode(textBuilder, node);
            }
        }
    }

    ///<summary>Serializes to string all child nodes of the tokenized subtree that do not satisfy the specified filter.</summary>
    ///<typeparam name="TElement">Element type to filter.</typeparam>
    ///
    ///<param name="textBuilder">Text builder to serialize the nodes that do not satisfy the filter</param>
    ///<param name="filter">Criteria that specify which nodes to skip</param>
    ///
    ///<returns>A string containing the serialized child nodes.</returns>
    internal string SerializeFiltered<TElement>(StringBuilder textBuilder, Predicate<TElement> filter) where TElement : NodeWrapper
    {
        Element3 bloc = _baseElement as Element3;
        if (bloc == null) { return string.Empty; }

        foreach (HtmlNode node in bloc.ChildElements())
        {
            // Because of the as-cast, nodes that are not TElement reach the filter as null, so the
            // filter must handle null input.
            if (!filter(node as TElement))
            {
                Element3 node2 = node as Element3;

                if (node2 == null)
                {
                    SerializeNode(textBuilder, node);
                }
                else
                {
                    foreach (NodeWrapper xulElement in node2.GetDescendants())
                    {
                        ElementWrapper<T0>.AppendStyles(xulElement, Stylesheets());
                    }
                    SerializeNode(textBuilder, node);
                }
            }
        }

        return textBuilder.ToString();
    }

    ///<summary>Finds all matching child nodes (@Predicate must be true)</summary>
    ///<typeparam name="TElement">Element type to find.</typeparam>
    ///<param name="filter">Criteria that specify how to select nodes (only element nodes)</param>
    ///
    ///<returns>A list containing all matching child nodes (@filter is true).</returns>
    internal List<TElement> FindAll<TElement>(Predicate<TElement> filter) where TElement : NodeWrapper
    {
        List<TElement> result = new System.Collections.Generic.List<TElement>();

        Element3 bloc = _baseElement as Element3;
        if (bloc == null) { return result; }

        foreach (HtmlNode child in bloc.ChildElements())
        {
            // Children of other types are never passed to the filter, and only direct children are
            // searched.
            if (child is TElement && filter(child as TElement))
            {
                result.Add(child as TElement);
            }
        }

        return result;
    }

    ///<summary>Finds the first matching child node (@Predicate first true)</summary>
    ///<typeparam name="TElement">Element type to find.</typeparam>
    ///<param name="filter">Criteria that specify how to select nodes (only element nodes)</param>
    ///
    ///<returns>A child node (@filter is true) or @default if no match is found</returns>
    internal TElement FindFirst<TElement>(Predicate<TElement> filter) where TElement : NodeWrapper
    {
        Element3 bloc = _baseElement as Element3;
        if (bloc == null) { return default(TElement); }

        foreach (HtmlNode child in bloc.ChildElements())
        {
            if (child is TElement && filter(child as TElement))
            {
                return child as TElement;
            }
        }

        return default(TElement);
    }
    #endregion z
}
