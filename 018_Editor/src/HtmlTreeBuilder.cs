/*
 * Turns a linked list of parsed tokens into an HtmlCssDocument element tree. BuildTree is the
 * strict path: it keeps one stack of open containers, nests each new element under the top one,
 * and throws on any end tag that does not match. BuildTreeWithHandler is the forgiving path: an
 * InsertionMode state machine with separate head, body and ignored stacks that moves, merges or
 * drops misplaced tokens and records a NamedOwner warning for each. Both turn start tags into
 * elements through CreateElement and the ElementFactories table. Both hand text-only elements to
 * ReadElementContent and select elements to ParseNestedContent, which consume tokens themselves
 * and return the token the caller resumes from.
 */
using System;
using System.Collections.Generic;
using System.Text;
using GalnoRas.Editor.HtmlCss.Resources.Images;
using GalnoRas.Editor.HtmlCss.Resources.Images.Vector;
using GalnoRas.Editor.HtmlCss.Serialization;

internal static partial class HtmlTreeBuilder
{
    /// <summary>
    /// Built once, when the class is first used. The initializer adds entries one by one, so a
    /// repeated key would throw while the type initializes and make every member of this class
    /// unusable. CreateElement lowercases the tag with ToLowerInvariant before the lookup, and the
    /// dictionary uses the default ordinal comparer, so a key only matches if it is itself written
    /// in lower case. Each factory receives the start tag and that lowercased name.
    /// </summary>
    private static readonly Dictionary<string, Func<CssDeclaration, string, HtmlNode>> ElementFactories = CreateElementFactories();

    /// <summary>
    /// Strict builder. With createDocument true, the result is a new HtmlCssDocument whose
    /// GetStyleFactory() container receives all top-level content. With false, the tokens must form
    /// one element whose closing end tag is the last token and whose name is the one
    /// ElementFactories maps to UnsupportedNode; that element is wrapped by HtmlCssDocument.hhl.
    /// Any end tag that does not match the innermost open element, any unknown token type and any
    /// unknown tag name throw InvalidOperationException. In document mode the caller's token list
    /// may be modified.
    /// </summary>
    internal static HtmlCssDocument BuildTree(LinkedNodeList tokens, bool createDocument)
    {
        HtmlNode2 token;
        Stack<Element3> openElements = new Stack<Element3>();
        CssDeclaration startTag;
        HtmlNode2 current;
        HtmlNode element;
        HtmlCssDocument document;
        DeclarationItem endTag;
        int depth;
        CssDeclaration firstTag;
        Element3 closed;
        TextToken text;
        // Set only at the final end tag of a fragment. It stays null in document mode, and
        // whenever a fragment does not end with its root closing, which makes the check after the
        // loop throw.
        UnsupportedNode htmlRoot = null;
        DeclarationItem lastTag;
        if (!createDocument)
        {
            // Fragment mode: the stack starts empty, so the first element has no parent. It is
            // reachable only through the stack until its end tag assigns htmlRoot.
            document = null;
        }
        else
        {
            document = new HtmlCssDocument();
            // The document's GetStyleFactory() container sits at the bottom of the stack, so
            // top-level elements and text are added to it.
            openElements.Push(document.GetStyleFactory());
            // A leading start tag with the name that ElementFactories maps to SectionElement2 is
            // not built as an element. Its attributes go onto the bottom container and the token
            // is removed from the caller's list, so its children are added straight to that
            // container.
            firstTag = tokens.First() as CssDeclaration;
            if (firstTag != null && firstTag.GetIdentifier().Equals(StringResolver.bsm(-1069087600), StringComparison.OrdinalIgnoreCase))
            {
                AttributeCollection.CopyAttributesExcept(firstTag.GetValue(), document.GetStyleFactory().GetAttributes(), null);
                tokens.Remove(firstTag);
                // The matching end tag is removed only when it is the very last token. Anywhere
                // else it stays in the list and the main loop handles it like any other end tag.
                lastTag = tokens.Last() as DeclarationItem;
                if (lastTag != null && lastTag.GetIdentifier().Equals(StringResolver.bsm(-1069087600), StringComparison.OrdinalIgnoreCase))
                {
                    tokens.Remove(lastTag);
                }
            }
        }
        // Stays Unknown unless a ProviderDescriptor token is seen. The loop overwrites it for
        // every such token, so the last one wins, and only fragment mode copies it onto the
        // result.
        DocTypeInfo docType = DocTypeInfo.Unknown;
        token = tokens.First();
        // Only the first token is checked, and only in fragment mode; a leading EncodedFileInfo is
        // stepped over with dik() before the loop starts.
        if (!createDocument && token is EncodedFileInfo)
        {
            token = token.dik();
        }
        LiteralRule literal;
        StringBuilder svgMarkup;
        // Counts inline SVG blocks in this call. It is incremented before use, so the first
        // block's image name ends in 1 and the second in 2.
        int svgCount = 0;
        // Each branch consumes one token, or a run of tokens for SVG and text-content elements,
        // and sets token to the one that follows, taken from dik() or from a reader's return
        // value. The loop ends when token is null or at one of the two break statements.
        while (token != null)
        {
            ProviderDescriptor doctype;
            if ((doctype = token as ProviderDescriptor) != null)
            {
                docType = DocTypeInfo.ParseNode(doctype);
                token = doctype.dik();
            }
            else if ((literal = token as LiteralRule) != null)
            {
                // With nothing open, as in fragment mode before the first start tag, the
                // LiteralRule is skipped.
                if (openElements.Count == 0)
                {
                    token = literal.dik();
                }
                else
                {
                    Element3 parent = openElements.Peek();
                    if (parent != null)
                    {
                        // The label is passed to PrependText of the innermost open container, the
                        // same container that receives elements.
                        parent.PrependText(literal.GetLabel());
                    }
                    token = literal.dik();
                }
            }
            else
            {
                SvgResource svg;
                if ((svg = token as SvgResource) != null)
                {
                    // The token is advanced first. The SVG image is then wrapped in ImageElement2
                    // and added to the innermost open container, or dropped when nothing is open.
                    token = svg.dik();
                    if (openElements.Count > 0)
                    {
                        openElements.Peek().PrependElement(new ImageElement2((IImageResource)svg.GetSvgImage()));
                    }
                }
                else if ((startTag = token as CssDeclaration) != null)
                {
                    CssDeclaration nestedStart;
                    DeclarationItem nestedEnd;
                    // A start tag with this name begins a raw capture. The tokens up to its
                    // matching end tag are not built as elements; each is serialized back through
                    // idg().hyd() and the result is stored as one SvgImage.
                    if (startTag.GetIdentifier().Equals(StringResolver.bsm(-1069087481), StringComparison.OrdinalIgnoreCase))
                    {
                        // depth counts open tags of the same name, so nested blocks do not end the
                        // capture early. Trace for start, start, end, end: depth goes 1, 2, 1, 0
                        // and all four tokens are appended. The for increment then moves current
                        // past the last end tag before the condition stops the loop.
                        depth = 1;
                        svgMarkup = StringBuilderPool.Acquire();
                        svgMarkup.Append(startTag.idg().hyd());
                        current = startTag.dik();
                        // If the tokens run out before depth reaches 0, current becomes null. The
                        // image is still built from what was collected, and token = current then
                        // ends the outer loop.
                        for (; current != null && depth != 0; current = current.dik())
                        {
                            if ((nestedStart = current as CssDeclaration) != null)
                            {
                                if (nestedStart.GetIdentifier().Equals(StringResolver.bsm(-1069087481), StringComparison.OrdinalIgnoreCase))
                                {
                                    depth++;
                                }
                            }
                            else
                            {
                                nestedEnd = current as DeclarationItem;
                                if (nestedEnd != null && nestedEnd.GetIdentifier().Equals(StringResolver.bsm(-1069087481), StringComparison.OrdinalIgnoreCase))
                                {
                                    depth--;
                                }
                            }
                            svgMarkup.Append(current.idg().hyd());
                        }
                        svgCount++;
                        // The image name is the capture's tag name followed by svgCount formatted
                        // with the resolved format string. StringBuilderPool.Release supplies the
                        // collected markup text.
                        element = new ImageElement2(new SvgImage(string.Concat(StringResolver.bsm(-1069087481), svgCount.ToString(StringResolver.bsm(-1069216915))), StringBuilderPool.Release(svgMarkup)));
                        token = current;
                    }
                    else
                    {
                        // Any other start tag goes through CreateElement, which throws for names
                        // it cannot build.
                        element = CreateElement(startTag);
                        token = startTag.dik();
                    }
                    // The new element is attached before it is known whether it becomes a
                    // container, so it keeps its place among its parent's children in token order.
                    // In fragment mode the first element finds the stack empty and is attached
                    // nowhere.
                    if (openElements.Count > 0)
                    {
                        openElements.Peek().PrependElement(element);
                    }
                    Element3 container;
                    if ((container = element as Element3) != null)
                    {
                        // When IsImportant() is true, the container is attached but not pushed.
                        // Following tokens then go to the same parent and no end tag is expected
                        // for it. Pushing it would make the next unrelated end tag fail the name
                        // check.
                        if (!startTag.IsImportant())
                        {
                            openElements.Push(container);
                        }
                    }
                    else
                    {
                        StringContentElement textElement;
                        if ((textElement = element as StringContentElement) != null)
                        {
                            // ReadElementContent consumes the element's content through its end
                            // tag and returns the token after it. null is passed for warnings, so
                            // any warnings it produces are added to ValueItemList.Empty.
                            HtmlNode2 next = ReadElementContent(textElement, startTag, null);
                            // A null return means the tokens ran out. The loop stops, so in
                            // fragment mode htmlRoot is still null and the method throws after the
                            // loop.
                            if (next == null)
                            {
                                break;
                            }
                            token = next;
                        }
                        else if (!(element is StyleBase))
                        {
                            throw new InvalidOperationException(string.Format(StringResolver.bsm(-1069216901), element.GetType().FullName, element.GetType().Assembly.FullName));
                        }
                    }
                }
                else
                {
                    if ((endTag = token as DeclarationItem) != null)
                    {
                        // An end tag with nothing open throws its own message here instead of
                        // calling Stack.Pop, which would throw a plain InvalidOperationException.
                        if (openElements.Count == 0)
                        {
                            throw new InvalidOperationException(string.Format(StringResolver.bsm(-1069217065), endTag.GetIdentifier()));
                        }
                        closed = openElements.Pop();
                        // Names are compared with OrdinalIgnoreCase, so a start and end tag that
                        // differ only in case are accepted. Any other mismatch throws with the end
                        // tag's name, its idg().bxu() and idg().bxv() values, and the expected
                        // name.
                        if (!string.Equals(closed.__n342493f2bae857b2e029ccec(), endTag.GetIdentifier(), StringComparison.OrdinalIgnoreCase))
                        {
                            throw new InvalidOperationException(string.Format(StringResolver.bsm(-1069217105), endTag.GetIdentifier(), endTag.idg().bxu(), endTag.idg().bxv(), closed.__n342493f2bae857b2e029ccec()));
                        }
                        token = endTag.dik();
                        // The fragment root is taken only when all four conditions hold: this was
                        // the last token, this is fragment mode, the stack is now empty, and the
                        // closed element has the name ElementFactories maps to UnsupportedNode.
                        // Otherwise the loop continues; in document mode that also covers the last
                        // token.
                        if (token != null || createDocument || openElements.Count != 0 || !closed.__n342493f2bae857b2e029ccec().Equals(StringResolver.bsm(-1069087602), StringComparison.OrdinalIgnoreCase))
                        {
                            continue;
                        }
                        // The cast relies on that name's factory producing UnsupportedNode. break
                        // ends the loop even though token is already null.
                        htmlRoot = (UnsupportedNode)closed;
                        break;
                    }
                    if ((text = token as TextToken) != null)
                    {
                        // Text that StringHelpers.IsBlank reports as blank is dropped, so
                        // whitespace between tags adds no nodes.
                        if (StringHelpers.IsBlank(text.GetText()))
                        {
                            token = text.dik();
                        }
                        else
                        {
                            // Non-blank text goes to the innermost open container. If the stack is
                            // empty, as in fragment mode before the first start tag, Stack.Peek
                            // throws InvalidOperationException.
                            openElements.Peek().Append(text.GetText());
                            token = text.dik();
                        }
                    }
                    else
                    {
                        StyleElement styleToken;
                        // StyleElement, BoxNode and CustomIdentifier tokens are skipped with no
                        // other effect.
                        if ((styleToken = token as StyleElement) != null)
                        {
                            token = styleToken.dik();
                        }
                        else
                        {
                            BoxNode boxToken;
                            if ((boxToken = token as BoxNode) != null)
                            {
                                token = boxToken.dik();
                            }
                            else
                            {
                                CustomIdentifier identifierToken;
                                if ((identifierToken = token as CustomIdentifier) != null)
                                {
                                    token = identifierToken.dik();
                                }
                                else
                                {
                                    // Any token type not handled above stops the build. The
                                    // message carries the type name and the token's idg().hyd()
                                    // text.
                                    throw new InvalidOperationException(string.Format(StringResolver.bsm(-1069217259), token.GetType().FullName, token.idg().hyd()));
                                }
                            }
                        }
                    }
                }
            }
        }
        if (!createDocument)
        {
            // Fragment mode needs the root found by the end-tag branch; without it there is
            // nothing to wrap.
            if (htmlRoot == null)
            {
                throw new InvalidOperationException(StringResolver.bsm(-1069216279));
            }
            document = HtmlCssDocument.hhl(htmlRoot);
            // The doctype is applied only when a ProviderDescriptor was seen; otherwise the
            // document is left as hhl returned it.
            if (docType != DocTypeInfo.Unknown)
            {
                document.SetDocumentType(docType);
            }
        }
        return document;
    }

    /// <summary>
    /// Resolves a start tag to an element in three steps. First it tries the ElementFactories entry
    /// for the lowercased name. Next, for a name that passes IsPrefixedName, it builds a TextNode2
    /// once IdentifierValidator accepts the name. Otherwise it throws an InvalidOperationException
    /// that describes the tag. Table entries take precedence, so a prefixed name that is also a key
    /// uses its factory. Example: a tag written Foo is looked up as foo.
    /// </summary>
    internal static HtmlNode CreateElement(CssDeclaration startTag)
    {
        string name = startTag.GetIdentifier().ToLowerInvariant();
        Func<CssDeclaration, string, HtmlNode> factory;
        if (ElementFactories.TryGetValue(name, out factory))
        {
            return factory(startTag, name);
        }
        KeyValuePair<bool, string> validation;
        TextNode2 customElement;
        if (IsPrefixedName(name))
        {
            // ValidateName reports validity in Key; when the name is invalid, Value holds the text
            // used in the exception.
            validation = IdentifierValidator.ValidateName(name);
            if (!validation.Key)
            {
                throw new InvalidOperationException(string.Format(StringResolver.bsm(-1069216340), name, validation.Value));
            }
            customElement = new TextNode2(name);
            // Every attribute of the tag is copied onto the custom element, as WithAttributes does
            // for table entries.
            AttributeCollection.CopyAttributesExcept(startTag.GetValue(), customElement.GetAttributes(), null);
            return customElement;
        }
        FormatOptions options;
        string tokensText;
        // The error text includes the attribute count and their serialization with double outer
        // quotes when the tag has attributes, or a fixed text when it has none. It is followed by
        // the tag's idg().bxu(), idg().bxv() and idg().hyd() values.
        if (startTag.GetValue() != null && startTag.GetValue().Count > 0)
        {
            options = new FormatOptions();
            options.SetOuterQuote(QuoteType.DoubleQuote);
            tokensText = string.Format(StringResolver.bsm(-1069216409), startTag.GetValue().Count, startTag.GetValue().Serialize(options));
        }
        else
        {
            tokensText = StringResolver.bsm(-1069216500);
        }
        throw new InvalidOperationException(string.Format(StringResolver.bsm(-1069216492), name, tokensText, startTag.idg().bxu(), startTag.idg().bxv(), startTag.idg().hyd()));
    }

    /// <summary>
    /// Builds the name-to-factory table. Most entries create a fresh element and copy every
    /// attribute through WithAttributes. The rest pass the raw attribute collection to a static
    /// FromAttributes, Parse, Create or ReadAttributes method that builds and configures the
    /// element itself. Six entries share HeadingElement.FromTagName, which receives the lowercased
    /// name to choose its variant; the two FlagElement entries differ only in the constructor flag.
    /// </summary>
    private static Dictionary<string, Func<CssDeclaration, string, HtmlNode>> CreateElementFactories()
    {
        // A new dictionary is returned on each call, and the static field initializer calls this
        // once. Adding a key that is already present makes the collection initializer throw
        // ArgumentException.
        return new Dictionary<string, Func<CssDeclaration, string, HtmlNode>>
        {
            { StringResolver.bsm(-1069087602), (tag, name) => WithAttributes(new UnsupportedNode(), tag) },
            { StringResolver.bsm(-1069087589), (tag, name) => WithAttributes(new EncodedTextElement(), tag) },
            { StringResolver.bsm(-1069087712), (tag, name) => MetadataNode.FromAttributes(tag.GetValue()) },
            { StringResolver.bsm(-1069086742), (tag, name) => MetaElement2.FromAttributes(tag.GetValue()) },
            { StringResolver.bsm(-1069073416), (tag, name) => WithAttributes(new MetaElement(), tag) },
            { StringResolver.bsm(-1069087571), (tag, name) => LinkElement.Parse(tag.GetValue()) },
            { StringResolver.bsm(-1069087600), (tag, name) => WithAttributes(new SectionElement2(), tag) },
            { StringResolver.bsm(-1069089815), (tag, name) => WithAttributes(new FragmentElement(), tag) },
            { StringResolver.bsm(-1069089911), (tag, name) => WithAttributes(new Division(), tag) },
            { StringResolver.bsm(-1069091961), (tag, name) => WithAttributes(new CommentElement(), tag) },
            { StringResolver.bsm(-1069091403), (tag, name) => ObjectElement.Parse(tag.GetValue()) },
            { StringResolver.bsm(-1069086773), (tag, name) => ImageElement.ReadAttributes(tag.GetValue()) },
            { StringResolver.bsm(-1069089259), (tag, name) => PreformattedElement.FromAttributes(tag.GetValue()) },
            { StringResolver.bsm(-1069101682), (tag, name) => AudioElement.FromAttributes(tag.GetValue()) },
            { StringResolver.bsm(-1069086733), (tag, name) => StyleAttributesElement.Parse(tag.GetValue()) },
            { StringResolver.bsm(-1069090960), (tag, name) => WithAttributes(new FlowOnlyElement(), tag) },
            { StringResolver.bsm(-1069109721), (tag, name) => WithAttributes(new TemplateElement(), tag) },
            { StringResolver.bsm(-1069048349), (tag, name) => WithAttributes(new FlowNode(), tag) },
            { StringResolver.bsm(-1069091050), (tag, name) => WithAttributes(new InlineContainerElement(), tag) },
            { StringResolver.bsm(-1069091041), (tag, name) => WithAttributes(new TextNode(), tag) },
            { StringResolver.bsm(-1069091072), (tag, name) => WithAttributes(new CommentNode(), tag) },
            { StringResolver.bsm(-1069094587), (tag, name) => WithAttributes(new WbrElement(), tag) },
            { StringResolver.bsm(-1069094574), (tag, name) => WithAttributes(new LineBreak(), tag) },
            { StringResolver.bsm(-1069097427), (tag, name) => WithAttributes(new Paragraph2(), tag) },
            { StringResolver.bsm(-1069087558), (tag, name) => WithAttributes(new ElementContainer(), tag) },
            { StringResolver.bsm(-1069091323), (tag, name) => WithAttributes(new ParagraphElement(), tag) },
            { StringResolver.bsm(-1069094401), (tag, name) => WithAttributes(new ContainerElement2(), tag) },
            { StringResolver.bsm(-1069091311), (tag, name) => WithAttributes(new FlowContainer(), tag) },
            { StringResolver.bsm(-1069087479), (tag, name) => WithAttributes(new SectionElement(), tag) },
            { StringResolver.bsm(-1069103205), (tag, name) => WithAttributes(new ListElement(), tag) },
            { StringResolver.bsm(-1069090461), (tag, name) => WithAttributes(new BlockNode(), tag) },
            { StringResolver.bsm(-1069103220), (tag, name) => WithAttributes(new RawTextElement(), tag) },
            { StringResolver.bsm(-1069049597), (tag, name) => WithAttributes(new MarkElement(), tag) },
            { StringResolver.bsm(-1069093330), (tag, name) => WithAttributes(new Emphasis(), tag) },
            { StringResolver.bsm(-1069104384), (tag, name) => WithAttributes(new SpanElement(), tag) },
            { StringResolver.bsm(-1069089171), (tag, name) => WithAttributes(new PhrasingElement(), tag) },
            { StringResolver.bsm(-1069091125), (tag, name) => WithAttributes(new FlagElement(false), tag) },
            { StringResolver.bsm(-1069091016), (tag, name) => WithAttributes(new FlagElement(true), tag) },
            { StringResolver.bsm(-1069094894), (tag, name) => WithAttributes(new InlineElement2(), tag) },
            { StringResolver.bsm(-1069109680), (tag, name) => WithAttributes(new SpanElement3(), tag) },
            { StringResolver.bsm(-1069093891), (tag, name) => WithAttributes(new InlineSpan(), tag) },
            { StringResolver.bsm(-1069092706), (tag, name) => WithAttributes(new ContentElement(), tag) },
            { StringResolver.bsm(-1069103114), (tag, name) => WithAttributes(new HorizontalRule(), tag) },
            { StringResolver.bsm(-1069096504), (tag, name) => WithAttributes(new PhrasingNode(), tag) },
            { StringResolver.bsm(-1069091091), (tag, name) => WithAttributes(new TextElement3(), tag) },
            { StringResolver.bsm(-1069092716), (tag, name) => WithAttributes(new InlineElement(), tag) },
            { StringResolver.bsm(-1069103145), (tag, name) => WithAttributes(new TimeElement(), tag) },
            { StringResolver.bsm(-1069091384), (tag, name) => WithAttributes(new DocumentTypeElement(), tag) },
            { StringResolver.bsm(-1069093225), (tag, name) => LabelElement.Parse(tag.GetValue()) },
            { StringResolver.bsm(-1069104050), (tag, name) => WithAttributes(new PhraseElement(), tag) },
            { StringResolver.bsm(-1069091064), (tag, name) => SourceElement.Parse(tag.GetValue()) },
            { StringResolver.bsm(-1069103976), (tag, name) => CiteElement.Parse(tag.GetValue()) },
            { StringResolver.bsm(-1069104182), (tag, name) => IdentifierElement.Parse(tag.GetValue()) },
            { StringResolver.bsm(-1069086777), (tag, name) => WithAttributes(new GenericBlockElement(), tag) },
            { StringResolver.bsm(-1069087716), (tag, name) => WithAttributes(new FlowElement(), tag) },
            { StringResolver.bsm(-1069086822), (tag, name) => WithAttributes(new InlineElement3(), tag) },
            { StringResolver.bsm(-1069094810), (tag, name) => WithAttributes(new TextElement2(), tag) },
            { StringResolver.bsm(-1069089492), (tag, name) => WithAttributes(HeadingElement.FromTagName(name), tag) },
            { StringResolver.bsm(-1069089477), (tag, name) => WithAttributes(HeadingElement.FromTagName(name), tag) },
            { StringResolver.bsm(-1069089486), (tag, name) => WithAttributes(HeadingElement.FromTagName(name), tag) },
            { StringResolver.bsm(-1069089591), (tag, name) => WithAttributes(HeadingElement.FromTagName(name), tag) },
            { StringResolver.bsm(-1069089600), (tag, name) => WithAttributes(HeadingElement.FromTagName(name), tag) },
            { StringResolver.bsm(-1069089569), (tag, name) => WithAttributes(HeadingElement.FromTagName(name), tag) },
            { StringResolver.bsm(-1069089871), (tag, name) => WithAttributes(new HeadingElement2(), tag) },
            { StringResolver.bsm(-1069087498), (tag, name) => ButtonElement2.Parse(tag.GetValue()) },
            { StringResolver.bsm(-1069089879), (tag, name) => WithAttributes(new FlowContainerElement(), tag) },
            { StringResolver.bsm(-1069089894), (tag, name) => WithAttributes(new TextAreaElement(), tag) },
            { StringResolver.bsm(-1069087629), (tag, name) => ImageElement2.FromAttributes(tag.GetValue()) },
            { StringResolver.bsm(-1069086754), (tag, name) => InputElement.FromAttributes(tag.GetValue()) },
            { StringResolver.bsm(-1069104012), (tag, name) => ButtonElement.FromAttributes(tag.GetValue()) },
            { StringResolver.bsm(-1069092860), (tag, name) => NamedElement.FromAttributes(tag.GetValue()) },
            { StringResolver.bsm(-1069094538), (tag, name) => WithAttributes(new SelectElement(), tag) },
            { StringResolver.bsm(-1069090971), (tag, name) => WithAttributes(new EmptyElement(), tag) },
            { StringResolver.bsm(-1069091577), (tag, name) => OptionElement.FromAttributes(tag.GetValue()) },
            { StringResolver.bsm(-1069093242), (tag, name) => InputElement2.FromAttributes(tag.GetValue()) },
            { StringResolver.bsm(-1069087677), (tag, name) => MetaElement3.FromAttributes(tag.GetValue()) },
            { StringResolver.bsm(-1069091178), (tag, name) => TitleElement.FromAttributes(tag.GetValue()) },
            { StringResolver.bsm(-1069092309), (tag, name) => OrderedListElement.Parse(tag.GetValue()) },
            { StringResolver.bsm(-1069092318), (tag, name) => BulletStyleElement.FromAttributes(tag.GetValue()) },
            { StringResolver.bsm(-1069091911), (tag, name) => ColumnSpan.FromAttributes(tag.GetValue()) },
            { StringResolver.bsm(-1069106013), (tag, name) => AlignAttribute.FromAttributes(tag.GetValue()) },
            { StringResolver.bsm(-1069093973), (tag, name) => WithAttributes(new FormElement(), tag) },
            { StringResolver.bsm(-1069093519), (tag, name) => WithAttributes(new ContainerElement3(), tag) },
            { StringResolver.bsm(-1069093864), (tag, name) => WithAttributes(new PlainMarkerElement(), tag) },
            { StringResolver.bsm(-1069093876), (tag, name) => WithAttributes(new NavElement(), tag) },
            { StringResolver.bsm(-1069092987), (tag, name) => PositionElement.FromAttributes(tag.GetValue()) },
            { StringResolver.bsm(-1069092964), (tag, name) => WithAttributes(new ContainerNode(), tag) },
            { StringResolver.bsm(-1069092978), (tag, name) => ContainerElement.Create(tag.GetValue()) },
            { StringResolver.bsm(-1069087683), (tag, name) => LengthStyle.FromAttributes(tag.GetValue()) },
            { StringResolver.bsm(-1069094185), (tag, name) => SpanElement2.FromAttributes(tag.GetValue()) },
            { StringResolver.bsm(-1069089884), (tag, name) => WithAttributes(new LineBreakElement(), tag) },
            { StringResolver.bsm(-1069104333), (tag, name) => Span.FromAttributes(tag.GetValue()) },
            { StringResolver.bsm(-1069104505), (tag, name) => DirectionalElement.Parse(tag.GetValue()) },
        };
    }

    /// <summary>
    /// Generic so that each lambda returns its concrete type. It copies every attribute of the
    /// start tag onto the element, passing null as the third argument as the other callers do, and
    /// returns the same instance.
    /// </summary>
    private static T WithAttributes<T>(T element, CssDeclaration startTag) where T : HtmlNode
    {
        AttributeCollection.CopyAttributesExcept(startTag.GetValue(), element.GetAttributes(), null);
        return element;
    }

    /// <summary>
    /// Ordinal, case-insensitive prefix test. CreateElement reaches it only after lowercasing the
    /// name and after a table miss.
    /// </summary>
    private static bool IsPrefixedName(string name)
    {
        return name.StartsWith(StringResolver.bsm(-1069216521), StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// Shortens text for warning messages. Null becomes the empty string, text of 30 characters or
    /// fewer is returned unchanged, and a 45-character text yields its first 30 characters.
    /// </summary>
    private static string Preview(string text)
    {
        if (text == null)
        {
            return string.Empty;
        }
        return text.Length > 30 ? text.Substring(0, 30) : text;
    }

    /// <summary>
    /// Forgiving builder. It walks the tokens once through the InsertionMode states, keeping
    /// headStack rooted at document.GetElementFactory(), bodyStack rooted at
    /// document.GetStyleFactory(), and ignoredStack for repeated structural start tags that are
    /// noted but not built. Misplaced tokens are moved, merged or dropped, and each such choice
    /// adds a NamedOwner carrying the token's idg() and a message to warnings. Hard failures are
    /// limited to the throws marked below and those raised by CreateElement and the readers. The
    /// token list itself is not changed.
    /// </summary>
    internal static HtmlCssDocument BuildTreeWithHandler(LinkedNodeList tokens, ValueItemList warnings)
    {
        // A null list and an empty list are both rejected before any document is created.
        if (tokens == null)
        {
            throw new ArgumentNullException(StringResolver.bsm(-1069216626));
        }
        if (tokens.IsEmpty())
        {
            throw new ArgumentException(StringResolver.bsm(-1069216613), StringResolver.bsm(-1069216590));
        }
        HtmlCssDocument document = new HtmlCssDocument();
        HtmlNode2 token = tokens.First();
        // Parsing starts before the root element; the mode changes only through the assignments in
        // the cases below.
        InsertionMode mode = InsertionMode.BeforeRoot;
        // A null warnings list is replaced by ValueItemList.Empty, so every warnings.Add below
        // runs without a null check.
        if (warnings == null)
        {
            warnings = ValueItemList.Empty;
        }
        // headStack holds the head root plus open DocumentTypeElement containers, and bodyStack
        // holds the body root plus open ordinary containers. ignoredStack holds UnsupportedNode,
        // EncodedTextElement or SectionElement2 start tags that were not built.
        Stack<Element3> headStack = new Stack<Element3>();
        headStack.Push(document.GetElementFactory());
        Stack<Element3> bodyStack = new Stack<Element3>();
        bodyStack.Push(document.GetStyleFactory());
        Stack<Element3> ignoredStack = new Stack<Element3>();
        // Each state starts as NotMeet. Together they record whether the SectionElement2,
        // UnsupportedNode and EncodedTextElement start tags have been met, which decides whether a
        // later repeat merges attributes or only warns.
        ElementState bodyState = ElementState.NotMeet;
        ElementState htmlState = ElementState.NotMeet;
        ElementState headState = ElementState.NotMeet;
        while (token != null)
        {
            // CustomIdentifier tokens are skipped in every mode before the mode is examined.
            if (token is CustomIdentifier)
            {
                token = token.dik();
                continue;
            }
            // Each case handles exactly one token per iteration. continue inside the switch
            // restarts the while loop; AfterRoot uses an if/else chain that ends in break instead.
            switch (mode)
            {
                case InsertionMode.BeforeRoot:
                    {
                        ProviderDescriptor doctype;
                        if ((doctype = token as ProviderDescriptor) != null)
                        {
                            // Before the root, every doctype overwrites the document type, so the
                            // last one before the root wins, and the mode does not change.
                            document.SetDocumentType(DocTypeInfo.ParseNode(doctype));
                            token = doctype.dik();
                            continue;
                        }
                        EncodedFileInfo encodingInfo;
                        if ((encodingInfo = token as EncodedFileInfo) != null)
                        {
                            // The encoding is set only while GetElementFactory().idr() returns
                            // null; every mode below repeats this check.
                            if (document.GetElementFactory().idr() == null)
                            {
                                document.GetElementFactory().Encoding(encodingInfo.GetEncoding());
                            }
                            token = encodingInfo.dik();
                            continue;
                        }
                        LiteralRule literal;
                        if ((literal = token as LiteralRule) != null)
                        {
                            // LiteralRule tokens before the root are dropped.
                            token = literal.dik();
                            continue;
                        }
                        TextToken text;
                        if ((text = token as TextToken) != null)
                        {
                            // Text for which IsEmptyText() is false is appended to the innermost
                            // body container, and the mode stays BeforeRoot.
                            if (!text.IsEmptyText())
                            {
                                bodyStack.Peek().Append(text.GetText());
                            }
                            token = text.dik();
                            continue;
                        }
                        SvgResource svg;
                        if ((svg = token as SvgResource) != null)
                        {
                            // An SVG image goes to the body and moves the mode to InsideBody.
                            bodyStack.Peek().PrependElement(new ImageElement2((IImageResource)svg.GetSvgImage()));
                            mode = InsertionMode.InsideBody;
                            token = svg.dik();
                            continue;
                        }
                        CssDeclaration startTag;
                        if ((startTag = token as CssDeclaration) != null)
                        {
                            // CreateElement throws for unknown names. The checks below test the
                            // element's type in a fixed order, and the first one that matches
                            // decides where the element goes.
                            HtmlNode element = CreateElement(startTag);
                            StringContentElement textElement;
                            if ((textElement = element as StringContentElement) != null)
                            {
                                // Text-content elements whose __n342493f2bae857b2e029ccec() value
                                // includes the ElementCategory.Metadata flag go to the head; all
                                // others go to the body. The element is attached before
                                // ReadElementContent fills its text, and the reader's return value
                                // becomes the next token.
                                if ((textElement.__n342493f2bae857b2e029ccec() & ElementCategory.Metadata) == ElementCategory.Metadata)
                                {
                                    headStack.Peek().PrependElement(textElement);
                                    mode = InsertionMode.InsideHead;
                                }
                                else
                                {
                                    bodyStack.Peek().PrependElement(textElement);
                                    mode = InsertionMode.InsideBody;
                                }
                                token = ReadElementContent(textElement, startTag, warnings);
                                continue;
                            }
                            StyleBase style;
                            if ((style = element as StyleBase) != null)
                            {
                                // StyleBase elements are placed by the same Metadata test. They
                                // have no content to read, so processing continues with the token
                                // after the start tag.
                                if ((style.__n342493f2bae857b2e029ccec() & ElementCategory.Metadata) == ElementCategory.Metadata)
                                {
                                    headStack.Peek().PrependElement(style);
                                    mode = InsertionMode.InsideHead;
                                }
                                else
                                {
                                    bodyStack.Peek().PrependElement(style);
                                    mode = InsertionMode.InsideBody;
                                }
                                token = startTag.dik();
                                continue;
                            }
                            SelectElement select;
                            if ((select = element as SelectElement) != null)
                            {
                                // ParseNestedContent consumes the select's options up to its end
                                // tag before the select is attached to the body.
                                token = ParseNestedContent(select, startTag, warnings);
                                bodyStack.Peek().PrependElement(select);
                                mode = InsertionMode.InsideBody;
                                continue;
                            }
                            Element3 container;
                            if ((container = element as Element3) != null)
                            {
                                // DocumentTypeElement is attached to the head and pushed on
                                // headStack, so later head items nest inside it until its end tag
                                // is seen in InsideHead.
                                if (container is DocumentTypeElement)
                                {
                                    headStack.Peek().PrependElement(container);
                                    headStack.Push(container);
                                    mode = InsertionMode.InsideHead;
                                }
                                else if (container is UnsupportedNode)
                                {
                                    AttributeCollection.CopyAttributesExcept(container.GetAttributes(), document.GetTree().GetAttributes(), null);
                                    htmlState = ElementState.Opened;
                                    mode = InsertionMode.InsideRoot;
                                }
                                else if (container is EncodedTextElement)
                                {
                                    AttributeCollection.CopyAttributesExcept(container.GetAttributes(), document.GetElementFactory().GetAttributes(), null);
                                    headState = ElementState.Opened;
                                    mode = InsertionMode.InsideHead;
                                }
                                else if (container is SectionElement2)
                                {
                                    bodyState = ElementState.Opened;
                                    AttributeCollection.CopyAttributesExcept(container.GetAttributes(), document.GetStyleFactory().GetAttributes(), null);
                                    mode = InsertionMode.InsideBody;
                                }
                                else
                                {
                                    // Any other container is attached to the innermost body
                                    // container and pushed, so the content that follows nests
                                    // inside it.
                                    bodyStack.Peek().PrependElement(container);
                                    bodyStack.Push(container);
                                    mode = InsertionMode.InsideBody;
                                }
                                token = startTag.dik();
                                continue;
                            }
                            // The helper always throws, but the compiler cannot see that, so the
                            // continue keeps the case section from falling through.
                            ThrowUnexpectedElement(element, mode);
                            continue;
                        }
                        DeclarationItem endTag;
                        if ((endTag = token as DeclarationItem) != null)
                        {
                            // End tags before the root change nothing; each is reported with its
                            // name and the current mode.
                            warnings.Add(new NamedOwner(endTag.idg(), string.Format(StringResolver.bsm(-1069216689), endTag.GetIdentifier(), mode)));
                            token = endTag.dik();
                            continue;
                        }
                        // Reached only by a token type that none of the checks above handle.
                        ThrowUnexpectedToken(token, mode);
                        continue;
                    }
                // Inside the root but before any head or body content. This differs from
                // BeforeRoot in four ways: a doctype is applied only if none is set yet and is
                // reported, an encoding token is reported, a LiteralRule goes to the body root
                // through Prepend, and a repeated UnsupportedNode start tag is pushed on
                // ignoredStack with a warning instead of merging attributes.
                case InsertionMode.InsideRoot:
                    {
                        ProviderDescriptor doctype;
                        if ((doctype = token as ProviderDescriptor) != null)
                        {
                            if (document.GetDocumentType() == DocTypeInfo.Unknown)
                            {
                                document.SetDocumentType(DocTypeInfo.ParseNode(doctype));
                            }
                            warnings.Add(new NamedOwner(doctype.idg(), StringResolver.bsm(-1069216757)));
                            token = doctype.dik();
                            continue;
                        }
                        EncodedFileInfo encodingInfo;
                        if ((encodingInfo = token as EncodedFileInfo) != null)
                        {
                            if (document.GetElementFactory().idr() == null)
                            {
                                document.GetElementFactory().Encoding(encodingInfo.GetEncoding());
                            }
                            warnings.Add(new NamedOwner(encodingInfo.idg(), StringResolver.bsm(-1069216718)));
                            token = encodingInfo.dik();
                            continue;
                        }
                        LiteralRule literal;
                        if ((literal = token as LiteralRule) != null)
                        {
                            // Here the label is passed to Prepend rather than PrependText, and it
                            // always goes to the body root rather than the innermost container.
                            document.GetStyleFactory().Prepend(literal.GetLabel());
                            token = literal.dik();
                            continue;
                        }
                        TextToken text;
                        if ((text = token as TextToken) != null)
                        {
                            if (!text.IsEmptyText())
                            {
                                bodyStack.Peek().Append(text.GetText());
                            }
                            token = text.dik();
                            continue;
                        }
                        SvgResource svg;
                        if ((svg = token as SvgResource) != null)
                        {
                            bodyStack.Peek().PrependElement(new ImageElement2((IImageResource)svg.GetSvgImage()));
                            token = svg.dik();
                            mode = InsertionMode.InsideBody;
                            continue;
                        }
                        CssDeclaration startTag;
                        if ((startTag = token as CssDeclaration) != null)
                        {
                            HtmlNode element = CreateElement(startTag);
                            StringContentElement textElement;
                            if ((textElement = element as StringContentElement) != null)
                            {
                                if ((textElement.__n342493f2bae857b2e029ccec() & ElementCategory.Metadata) == ElementCategory.Metadata)
                                {
                                    headStack.Peek().PrependElement(textElement);
                                    mode = InsertionMode.InsideHead;
                                }
                                else
                                {
                                    bodyStack.Peek().PrependElement(textElement);
                                    mode = InsertionMode.InsideBody;
                                }
                                token = ReadElementContent(textElement, startTag, warnings);
                                continue;
                            }
                            StyleBase style;
                            if ((style = element as StyleBase) != null)
                            {
                                if ((style.__n342493f2bae857b2e029ccec() & ElementCategory.Metadata) == ElementCategory.Metadata)
                                {
                                    headStack.Peek().PrependElement(style);
                                    mode = InsertionMode.InsideHead;
                                }
                                else
                                {
                                    bodyStack.Peek().PrependElement(style);
                                    mode = InsertionMode.InsideBody;
                                }
                                token = startTag.dik();
                                continue;
                            }
                            SelectElement select;
                            if ((select = element as SelectElement) != null)
                            {
                                token = ParseNestedContent(select, startTag, warnings);
                                bodyStack.Peek().PrependElement(select);
                                mode = InsertionMode.InsideBody;
                                continue;
                            }
                            Element3 container;
                            if ((container = element as Element3) != null)
                            {
                                if (container is DocumentTypeElement)
                                {
                                    headStack.Peek().PrependElement(container);
                                    headStack.Push(container);
                                    mode = InsertionMode.InsideHead;
                                }
                                else if (container is UnsupportedNode)
                                {
                                    // The repeated root start tag is kept on ignoredStack so that
                                    // its end tag can be matched in the end-tag branch of this
                                    // mode.
                                    warnings.Add(new NamedOwner(startTag.idg(), StringResolver.bsm(-1069215745)));
                                    ignoredStack.Push(container);
                                }
                                else if (container is EncodedTextElement)
                                {
                                    AttributeCollection.CopyAttributesExcept(container.GetAttributes(), document.GetElementFactory().GetAttributes(), null);
                                    headState = ElementState.Opened;
                                    mode = InsertionMode.InsideHead;
                                }
                                else if (container is SectionElement2)
                                {
                                    bodyState = ElementState.Opened;
                                    AttributeCollection.CopyAttributesExcept(container.GetAttributes(), document.GetStyleFactory().GetAttributes(), null);
                                    mode = InsertionMode.InsideBody;
                                }
                                else
                                {
                                    bodyStack.Peek().PrependElement(container);
                                    bodyStack.Push(container);
                                    mode = InsertionMode.InsideBody;
                                }
                                token = startTag.dik();
                                continue;
                            }
                            ThrowUnexpectedElement(element, mode);
                            continue;
                        }
                        DeclarationItem endTag;
                        if ((endTag = token as DeclarationItem) != null)
                        {
                            // An end tag that matches the top of ignoredStack pops it. Every end
                            // tag in this mode is still reported, and none changes the mode or the
                            // other stacks.
                            if (ignoredStack.Count > 0 && string.Equals(endTag.GetIdentifier(), ignoredStack.Peek().__n342493f2bae857b2e029ccec(), StringComparison.OrdinalIgnoreCase))
                            {
                                ignoredStack.Pop();
                            }
                            warnings.Add(new NamedOwner(endTag.idg(), string.Format(StringResolver.bsm(-1069215836), endTag.GetIdentifier())));
                            token = endTag.dik();
                            continue;
                        }
                        ThrowUnexpectedToken(token, mode);
                        continue;
                    }
                // Inside the head. A doctype is applied quietly if none is set, non-empty text
                // leaves the head for the body, and repeated root or head start tags are tracked
                // through htmlState, headState and ignoredStack instead of being built.
                case InsertionMode.InsideHead:
                    {
                        ProviderDescriptor doctype;
                        if ((doctype = token as ProviderDescriptor) != null)
                        {
                            if (document.GetDocumentType() == DocTypeInfo.Unknown)
                            {
                                document.SetDocumentType(DocTypeInfo.ParseNode(doctype));
                            }
                            token = doctype.dik();
                            continue;
                        }
                        EncodedFileInfo encodingInfo;
                        if ((encodingInfo = token as EncodedFileInfo) != null)
                        {
                            if (document.GetElementFactory().idr() == null)
                            {
                                document.GetElementFactory().Encoding(encodingInfo.GetEncoding());
                            }
                            token = encodingInfo.dik();
                            continue;
                        }
                        LiteralRule literal;
                        if ((literal = token as LiteralRule) != null)
                        {
                            // LiteralRule labels go into the innermost head container, which may
                            // be an open DocumentTypeElement.
                            headStack.Peek().PrependText(literal.GetLabel());
                            token = literal.dik();
                            continue;
                        }
                        TextToken text;
                        if ((text = token as TextToken) != null)
                        {
                            // Text for which IsEmptyText() is false ends the head content: it is
                            // appended to the body and the mode becomes InsideBody. Other text is
                            // dropped.
                            if (!text.IsEmptyText())
                            {
                                bodyStack.Peek().Append(text.GetText());
                                mode = InsertionMode.InsideBody;
                            }
                            token = text.dik();
                            continue;
                        }
                        SvgResource svg;
                        if ((svg = token as SvgResource) != null)
                        {
                            bodyStack.Peek().PrependElement(new ImageElement2((IImageResource)svg.GetSvgImage()));
                            token = svg.dik();
                            mode = InsertionMode.InsideBody;
                            continue;
                        }
                        CssDeclaration startTag;
                        if ((startTag = token as CssDeclaration) != null)
                        {
                            HtmlNode element = CreateElement(startTag);
                            StringContentElement textElement;
                            if ((textElement = element as StringContentElement) != null)
                            {
                                if ((textElement.__n342493f2bae857b2e029ccec() & ElementCategory.Metadata) == ElementCategory.Metadata)
                                {
                                    headStack.Peek().PrependElement(textElement);
                                    mode = InsertionMode.InsideHead;
                                }
                                else
                                {
                                    bodyStack.Peek().PrependElement(textElement);
                                    mode = InsertionMode.InsideBody;
                                }
                                token = ReadElementContent(textElement, startTag, warnings);
                                continue;
                            }
                            StyleBase style;
                            if ((style = element as StyleBase) != null)
                            {
                                if ((style.__n342493f2bae857b2e029ccec() & ElementCategory.Metadata) == ElementCategory.Metadata)
                                {
                                    headStack.Peek().PrependElement(style);
                                    mode = InsertionMode.InsideHead;
                                }
                                else
                                {
                                    bodyStack.Peek().PrependElement(style);
                                    mode = InsertionMode.InsideBody;
                                }
                                token = startTag.dik();
                                continue;
                            }
                            SelectElement select;
                            if ((select = element as SelectElement) != null)
                            {
                                token = ParseNestedContent(select, startTag, warnings);
                                bodyStack.Peek().PrependElement(select);
                                mode = InsertionMode.InsideBody;
                                continue;
                            }
                            Element3 container;
                            if ((container = element as Element3) != null)
                            {
                                if (container is DocumentTypeElement)
                                {
                                    headStack.Peek().PrependElement(container);
                                    headStack.Push(container);
                                    mode = InsertionMode.InsideHead;
                                }
                                else if (container is UnsupportedNode)
                                {
                                    // A root start tag here merges attributes only the first time,
                                    // while htmlState is NotMeet; if one is already Opened it is
                                    // reported. In every case it is pushed on ignoredStack and the
                                    // mode stays InsideHead.
                                    if (htmlState == ElementState.Opened)
                                    {
                                        warnings.Add(new NamedOwner(startTag.idg(), string.Format(StringResolver.bsm(-1069215879), startTag.dij().GetType().FullName)));
                                    }
                                    else if (htmlState == ElementState.NotMeet)
                                    {
                                        htmlState = ElementState.Opened;
                                        AttributeCollection.CopyAttributesExcept(container.GetAttributes(), document.GetTree().GetAttributes(), null);
                                    }
                                    ignoredStack.Push(container);
                                    mode = InsertionMode.InsideHead;
                                }
                                else if (container is EncodedTextElement)
                                {
                                    // The same rule applies to a head start tag, using headState.
                                    // The first one merges attributes onto the head root, a repeat
                                    // while Opened is reported, and a Closed state does neither.
                                    if (headState == ElementState.NotMeet)
                                    {
                                        headState = ElementState.Opened;
                                        AttributeCollection.CopyAttributesExcept(container.GetAttributes(), document.GetElementFactory().GetAttributes(), null);
                                    }
                                    else if (headState == ElementState.Opened)
                                    {
                                        warnings.Add(new NamedOwner(startTag.idg(), string.Format(StringResolver.bsm(-1069216032), startTag.dij().GetType().FullName)));
                                    }
                                    ignoredStack.Push(container);
                                    mode = InsertionMode.InsideHead;
                                }
                                else if (container is SectionElement2)
                                {
                                    // The first SectionElement2 start tag opens the body. One seen
                                    // while bodyState is already Opened or Closed throws, one of
                                    // the few hard failures in this method.
                                    if (bodyState == ElementState.NotMeet)
                                    {
                                        bodyState = ElementState.Opened;
                                        AttributeCollection.CopyAttributesExcept(container.GetAttributes(), document.GetStyleFactory().GetAttributes(), null);
                                        mode = InsertionMode.InsideBody;
                                    }
                                    else
                                    {
                                        throw new InvalidOperationException(string.Format(StringResolver.bsm(-1069216145), bodyState));
                                    }
                                }
                                else
                                {
                                    bodyStack.Peek().PrependElement(container);
                                    bodyStack.Push(container);
                                    mode = InsertionMode.InsideBody;
                                }
                                token = startTag.dik();
                                continue;
                            }
                            ThrowUnexpectedElement(element, mode);
                            continue;
                        }
                        DeclarationItem endTag;
                        if ((endTag = token as DeclarationItem) != null)
                        {
                            // An end tag with DocumentTypeElement's name pops the open one on
                            // headStack. If an EncodedTextElement is on top it is only reported;
                            // any other top element throws with its name and type.
                            if (string.Equals(endTag.GetIdentifier(), StringResolver.bsm(-1069091384), StringComparison.OrdinalIgnoreCase))
                            {
                                if (headStack.Peek() is DocumentTypeElement)
                                {
                                    headStack.Pop();
                                }
                                else if (headStack.Peek() is EncodedTextElement)
                                {
                                    warnings.Add(new NamedOwner(endTag.idg(), StringResolver.bsm(-1069219388)));
                                }
                                else
                                {
                                    throw new InvalidOperationException(string.Format(StringResolver.bsm(-1069219432), headStack.Peek().__n342493f2bae857b2e029ccec(), headStack.Peek().GetType().FullName));
                                }
                            }
                            else if (string.Equals(endTag.GetIdentifier(), StringResolver.bsm(-1069087589), StringComparison.OrdinalIgnoreCase))
                            {
                                // The head's end tag moves to AfterHead and marks headState
                                // Closed. headStack is not popped, so an unclosed
                                // DocumentTypeElement stays on top and receives later head items.
                                mode = InsertionMode.AfterHead;
                                headState = ElementState.Closed;
                            }
                            else
                            {
                                // Other end tags inside the head are reported and otherwise
                                // ignored.
                                warnings.Add(new NamedOwner(endTag.idg(), string.Format(StringResolver.bsm(-1069219551), endTag.GetIdentifier())));
                            }
                            token = endTag.dik();
                            continue;
                        }
                        ThrowUnexpectedToken(token, mode);
                        continue;
                    }
                // Between head and body. Doctypes are only reported, LiteralRule tokens are
                // dropped, and text is added to the body without leaving this mode. Metadata
                // elements send the mode back to InsideHead, and a SectionElement2 start tag opens
                // the body without checking bodyState.
                case InsertionMode.AfterHead:
                    {
                        ProviderDescriptor doctype;
                        if ((doctype = token as ProviderDescriptor) != null)
                        {
                            warnings.Add(new NamedOwner(doctype.idg(), StringResolver.bsm(-1069219710)));
                            token = doctype.dik();
                            continue;
                        }
                        EncodedFileInfo encodingInfo;
                        if ((encodingInfo = token as EncodedFileInfo) != null)
                        {
                            if (document.GetElementFactory().idr() == null)
                            {
                                document.GetElementFactory().Encoding(encodingInfo.GetEncoding());
                            }
                            warnings.Add(new NamedOwner(encodingInfo.idg(), StringResolver.bsm(-1069219746)));
                            token = encodingInfo.dik();
                            continue;
                        }
                        LiteralRule literal;
                        if ((literal = token as LiteralRule) != null)
                        {
                            token = literal.dik();
                            continue;
                        }
                        TextToken text;
                        if ((text = token as TextToken) != null)
                        {
                            if (!text.IsEmptyText())
                            {
                                bodyStack.Peek().Append(text.GetText());
                            }
                            token = text.dik();
                            continue;
                        }
                        SvgResource svg;
                        if ((svg = token as SvgResource) != null)
                        {
                            bodyStack.Peek().PrependElement(new ImageElement2((IImageResource)svg.GetSvgImage()));
                            token = svg.dik();
                            mode = InsertionMode.InsideBody;
                            continue;
                        }
                        CssDeclaration startTag;
                        if ((startTag = token as CssDeclaration) != null)
                        {
                            HtmlNode element = CreateElement(startTag);
                            StringContentElement textElement;
                            if ((textElement = element as StringContentElement) != null)
                            {
                                if ((textElement.__n342493f2bae857b2e029ccec() & ElementCategory.Metadata) == ElementCategory.Metadata)
                                {
                                    headStack.Peek().PrependElement(textElement);
                                    mode = InsertionMode.InsideHead;
                                }
                                else
                                {
                                    bodyStack.Peek().PrependElement(textElement);
                                    mode = InsertionMode.InsideBody;
                                }
                                token = ReadElementContent(textElement, startTag, warnings);
                                continue;
                            }
                            StyleBase style;
                            if ((style = element as StyleBase) != null)
                            {
                                if ((style.__n342493f2bae857b2e029ccec() & ElementCategory.Metadata) == ElementCategory.Metadata)
                                {
                                    headStack.Peek().PrependElement(style);
                                    mode = InsertionMode.InsideHead;
                                }
                                else
                                {
                                    bodyStack.Peek().PrependElement(style);
                                    mode = InsertionMode.InsideBody;
                                }
                                token = startTag.dik();
                                continue;
                            }
                            SelectElement select;
                            if ((select = element as SelectElement) != null)
                            {
                                token = ParseNestedContent(select, startTag, warnings);
                                bodyStack.Peek().PrependElement(select);
                                mode = InsertionMode.InsideBody;
                                continue;
                            }
                            Element3 container;
                            if ((container = element as Element3) != null)
                            {
                                if (container is SectionElement2)
                                {
                                    bodyState = ElementState.Opened;
                                    AttributeCollection.CopyAttributesExcept(container.GetAttributes(), document.GetStyleFactory().GetAttributes(), null);
                                    mode = InsertionMode.InsideBody;
                                }
                                else if (container is DocumentTypeElement)
                                {
                                    // Here DocumentTypeElement is treated like any body container
                                    // and pushed on bodyStack, unlike its head placement in the
                                    // earlier modes.
                                    bodyStack.Peek().PrependElement(container);
                                    bodyStack.Push(container);
                                    mode = InsertionMode.InsideBody;
                                }
                                else if (container is UnsupportedNode)
                                {
                                    // A root start tag is pushed on ignoredStack only when
                                    // htmlState is Opened. It is reported in every case, and the
                                    // mode moves to InsideBody.
                                    if (htmlState == ElementState.Opened)
                                    {
                                        ignoredStack.Push(container);
                                    }
                                    warnings.Add(new NamedOwner(startTag.idg(), StringResolver.bsm(-1069219806)));
                                    mode = InsertionMode.InsideBody;
                                }
                                else if (container is EncodedTextElement)
                                {
                                    // A head start tag after the head was closed is ignored and
                                    // reported, yet the mode returns to InsideHead.
                                    ignoredStack.Push(container);
                                    warnings.Add(new NamedOwner(startTag.idg(), StringResolver.bsm(-1069218913)));
                                    mode = InsertionMode.InsideHead;
                                }
                                else
                                {
                                    bodyStack.Peek().PrependElement(container);
                                    bodyStack.Push(container);
                                    mode = InsertionMode.InsideBody;
                                }
                                token = startTag.dik();
                                continue;
                            }
                            ThrowUnexpectedElement(element, mode);
                            continue;
                        }
                        DeclarationItem endTag;
                        if ((endTag = token as DeclarationItem) != null)
                        {
                            // All end tags in AfterHead are reported and skipped.
                            warnings.Add(new NamedOwner(endTag.idg(), string.Format(StringResolver.bsm(-1069218956), endTag.GetIdentifier())));
                            token = endTag.dik();
                            continue;
                        }
                        ThrowUnexpectedToken(token, mode);
                        continue;
                    }
                // The main content mode. Start tags nest on bodyStack, and end tags pop it with
                // recovery for misnested markup. Stray doctype, encoding, meta-like and structural
                // tokens are reported, moved or ignored.
                case InsertionMode.InsideBody:
                    {
                        ProviderDescriptor doctype;
                        if ((doctype = token as ProviderDescriptor) != null)
                        {
                            warnings.Add(new NamedOwner(doctype.idg(), string.Format(StringResolver.bsm(-1069219073), doctype.dij().GetType().Name)));
                            token = doctype.dik();
                            continue;
                        }
                        EncodedFileInfo encodingInfo;
                        if ((encodingInfo = token as EncodedFileInfo) != null)
                        {
                            if (document.GetElementFactory().idr() == null)
                            {
                                document.GetElementFactory().Encoding(encodingInfo.GetEncoding());
                            }
                            warnings.Add(new NamedOwner(encodingInfo.idg(), string.Format(StringResolver.bsm(-1069219151), encodingInfo.dij().GetType().Name)));
                            token = encodingInfo.dik();
                            continue;
                        }
                        LiteralRule literal;
                        if ((literal = token as LiteralRule) != null)
                        {
                            // LiteralRule labels go into the innermost body container.
                            bodyStack.Peek().PrependText(literal.GetLabel());
                            token = literal.dik();
                            continue;
                        }
                        TextToken text;
                        if ((text = token as TextToken) != null)
                        {
                            // Text is dropped when the innermost body container reports
                            // AllowsChildren() as false.
                            if (!bodyStack.Peek().AllowsChildren())
                            {
                                token = text.dik();
                                continue;
                            }
                            // Text for which IsEmptyText() is true is kept only once bodyState is
                            // Opened, so before an explicit SectionElement2 start tag such text is
                            // dropped. All other text is always appended.
                            if (bodyState == ElementState.Opened || !text.IsEmptyText())
                            {
                                bodyStack.Peek().Append(text.GetText());
                            }
                            token = text.dik();
                            continue;
                        }
                        SvgResource svg;
                        if ((svg = token as SvgResource) != null)
                        {
                            bodyStack.Peek().PrependElement(new ImageElement2((IImageResource)svg.GetSvgImage()));
                            token = svg.dik();
                            continue;
                        }
                        CssDeclaration startTag;
                        if ((startTag = token as CssDeclaration) != null)
                        {
                            HtmlNode element = CreateElement(startTag);
                            StringContentElement textElement;
                            if ((textElement = element as StringContentElement) != null)
                            {
                                // The content is read first. MetaElement instances are then
                                // dropped and reported with their text, and other text-content
                                // elements go to the innermost body container; the mode does not
                                // change.
                                token = ReadElementContent(textElement, startTag, warnings);
                                if (textElement is MetaElement)
                                {
                                    warnings.Add(new NamedOwner(startTag.idg(), string.Format(StringResolver.bsm(-1069219325), textElement.GetText())));
                                }
                                else
                                {
                                    bodyStack.Peek().PrependElement(textElement);
                                }
                                continue;
                            }
                            StyleBase style;
                            if ((style = element as StyleBase) != null)
                            {
                                // MetadataNode, LinkElement and MetaElement2 found in the body are
                                // moved to the innermost head container and reported. The Metadata
                                // category flag used in earlier modes is not consulted here.
                                if (style is MetadataNode || style is LinkElement || style is MetaElement2)
                                {
                                    headStack.Peek().PrependElement(style);
                                    warnings.Add(new NamedOwner(startTag.idg(), string.Format(StringResolver.bsm(-1069218347), style.__n342493f2bae857b2e029ccec())));
                                }
                                else
                                {
                                    bodyStack.Peek().PrependElement(style);
                                    mode = InsertionMode.InsideBody;
                                }
                                token = startTag.dik();
                                continue;
                            }
                            SelectElement select;
                            if ((select = element as SelectElement) != null)
                            {
                                token = ParseNestedContent(select, startTag, warnings);
                                bodyStack.Peek().PrependElement(select);
                                continue;
                            }
                            Element3 container;
                            if ((container = element as Element3) != null)
                            {
                                if (container is UnsupportedNode)
                                {
                                    // A root start tag not yet met switches the mode to InsideRoot
                                    // and merges its attributes onto document.GetTree(); htmlState
                                    // is not changed in this branch. If one was already met, the
                                    // tag goes on ignoredStack. Both outcomes are reported.
                                    if (htmlState == ElementState.NotMeet)
                                    {
                                        mode = InsertionMode.InsideRoot;
                                        AttributeCollection.CopyAttributesExcept(container.GetAttributes(), document.GetTree().GetAttributes(), null);
                                        warnings.Add(new NamedOwner(startTag.idg(), StringResolver.bsm(-1069218376)));
                                    }
                                    else
                                    {
                                        ignoredStack.Push(container);
                                        warnings.Add(new NamedOwner(startTag.idg(), StringResolver.bsm(-1069218518)));
                                    }
                                }
                                else if (container is EncodedTextElement)
                                {
                                    // The same applies to a head start tag. While headState is
                                    // NotMeet it switches to InsideHead and merges its attributes
                                    // onto the head root; otherwise it goes on ignoredStack. Both
                                    // outcomes are reported.
                                    if (headState == ElementState.NotMeet)
                                    {
                                        mode = InsertionMode.InsideHead;
                                        AttributeCollection.CopyAttributesExcept(container.GetAttributes(), document.GetElementFactory().GetAttributes(), null);
                                        warnings.Add(new NamedOwner(startTag.idg(), StringResolver.bsm(-1069218688)));
                                    }
                                    else
                                    {
                                        ignoredStack.Push(container);
                                        warnings.Add(new NamedOwner(startTag.idg(), StringResolver.bsm(-1069218702)));
                                    }
                                }
                                else if (container is SectionElement2)
                                {
                                    // A SectionElement2 start tag inside the body is always pushed
                                    // on ignoredStack and reported. Its attributes are merged onto
                                    // the body root only the first time, which also marks
                                    // bodyState Opened.
                                    ignoredStack.Push(container);
                                    warnings.Add(new NamedOwner(startTag.idg(), StringResolver.bsm(-1069217816)));
                                    if (bodyState == ElementState.NotMeet)
                                    {
                                        AttributeCollection.CopyAttributesExcept(container.GetAttributes(), document.GetStyleFactory().GetAttributes(), null);
                                        bodyState = ElementState.Opened;
                                    }
                                }
                                else
                                {
                                    bodyStack.Peek().PrependElement(container);
                                    bodyStack.Push(container);
                                }
                                token = startTag.dik();
                                continue;
                            }
                            ThrowUnexpectedElement(element, mode);
                            continue;
                        }
                        DeclarationItem endTag;
                        if ((endTag = token as DeclarationItem) != null)
                        {
                            // The body's end tag. When the innermost container has another name,
                            // the mismatch is reported with that container's name, its type and
                            // the depth (Count - 1). Containers are then popped until one with the
                            // end tag's name is on top; that container itself stays on the stack.
                            // Stack.Peek throws InvalidOperationException if the stack empties
                            // first. The mode then becomes AfterBody and bodyState Closed.
                            if (string.Equals(endTag.GetIdentifier(), StringResolver.bsm(-1069087600), StringComparison.OrdinalIgnoreCase))
                            {
                                if (!string.Equals(bodyStack.Peek().__n342493f2bae857b2e029ccec(), endTag.GetIdentifier(), StringComparison.OrdinalIgnoreCase))
                                {
                                    warnings.Add(new NamedOwner(endTag.idg(), string.Format(StringResolver.bsm(-1069217886), bodyStack.Peek().__n342493f2bae857b2e029ccec(), bodyStack.Peek().GetType().FullName, bodyStack.Count - 1)));
                                    do
                                    {
                                        bodyStack.Pop();
                                    }
                                    while (!string.Equals(bodyStack.Peek().__n342493f2bae857b2e029ccec(), endTag.GetIdentifier(), StringComparison.OrdinalIgnoreCase));
                                }
                                mode = InsertionMode.AfterBody;
                                bodyState = ElementState.Closed;
                            }
                            else if (string.Equals(endTag.GetIdentifier(), StringResolver.bsm(-1069087602), StringComparison.OrdinalIgnoreCase))
                            {
                                // The root's end tag ends the body only while bodyState is
                                // NotMeet: containers are popped until a SectionElement2 instance
                                // is on top, and the mode becomes AfterRoot. Once an explicit body
                                // has been opened, the tag is only reported.
                                if (bodyState == ElementState.NotMeet)
                                {
                                    mode = InsertionMode.AfterRoot;
                                    while (!(bodyStack.Peek() is SectionElement2))
                                    {
                                        bodyStack.Pop();
                                    }
                                }
                                else
                                {
                                    warnings.Add(new NamedOwner(endTag.idg(), string.Format(StringResolver.bsm(-1069218069))));
                                }
                            }
                            else if (string.Equals(endTag.GetIdentifier(), StringResolver.bsm(-1069087589), StringComparison.OrdinalIgnoreCase))
                            {
                                // A head end tag inside the body is only reported.
                                warnings.Add(new NamedOwner(endTag.idg(), string.Format(StringResolver.bsm(-1069218178))));
                            }
                            else if (string.Equals(bodyStack.Peek().__n342493f2bae857b2e029ccec(), endTag.GetIdentifier(), StringComparison.OrdinalIgnoreCase))
                            {
                                // The common case: the end tag closes the innermost container.
                                bodyStack.Pop();
                            }
                            else
                            {
                                // Misnested end tag. Containers are popped into popped until one
                                // with the end tag's name is removed, or until the top carries
                                // SectionElement2's tag name, which is not popped. Example: with
                                // the stack root, A, B, C and end tag A, the loop pops C, B and A,
                                // and the warning reports a count of 3.
                                List<Element3> popped = new List<Element3>(bodyStack.Count);
                                bool reachedBody = false;
                                do
                                {
                                    string openName = bodyStack.Peek().__n342493f2bae857b2e029ccec();
                                    if (string.Equals(openName, endTag.GetIdentifier(), StringComparison.OrdinalIgnoreCase))
                                    {
                                        popped.Add(bodyStack.Pop());
                                        break;
                                    }
                                    if (string.Equals(openName, StringResolver.bsm(-1069087600), StringComparison.OrdinalIgnoreCase))
                                    {
                                        reachedBody = true;
                                        break;
                                    }
                                    popped.Add(bodyStack.Pop());
                                }
                                while (bodyStack.Count > 0);
                                // When the search reached the body without a match, the end tag is
                                // stray. popped then holds C, B with the top first, so pushing
                                // from the last index down restores B and then C in their original
                                // order, and only a warning is added.
                                if (reachedBody)
                                {
                                    for (int index = popped.Count - 1; index >= 0; index--)
                                    {
                                        bodyStack.Push(popped[index]);
                                    }
                                    warnings.Add(new NamedOwner(endTag.idg(), string.Format(StringResolver.bsm(-1069205119), endTag.GetIdentifier(), bodyStack.Peek().__n342493f2bae857b2e029ccec(), bodyStack.Peek().GetType().FullName, bodyStack.Count - 1)));
                                }
                                else
                                {
                                    warnings.Add(new NamedOwner(endTag.idg(), string.Format(StringResolver.bsm(-1069205432), endTag.GetIdentifier(), bodyStack.Peek().__n342493f2bae857b2e029ccec(), bodyStack.Peek().GetType().FullName, popped.Count)));
                                }
                                popped.Clear();
                            }
                            // Every end-tag branch falls through to here and advances past the end
                            // tag.
                            token = token.dik();
                            continue;
                        }
                        ThrowUnexpectedToken(token, mode);
                        continue;
                    }
                // After the body's end tag. Non-empty text and new elements reopen InsideBody with
                // a warning, and structural start tags are pushed on ignoredStack. Meta-like
                // elements are dropped rather than moved to the head, and the root's end tag moves
                // to AfterRoot.
                case InsertionMode.AfterBody:
                    {
                        ProviderDescriptor doctype;
                        if ((doctype = token as ProviderDescriptor) != null)
                        {
                            warnings.Add(new NamedOwner(doctype.idg(), string.Format(StringResolver.bsm(-1069204662), doctype.dij().GetType().Name)));
                            token = doctype.dik();
                            continue;
                        }
                        EncodedFileInfo encodingInfo;
                        if ((encodingInfo = token as EncodedFileInfo) != null)
                        {
                            if (document.GetElementFactory().idr() == null)
                            {
                                document.GetElementFactory().Encoding(encodingInfo.GetEncoding());
                            }
                            warnings.Add(new NamedOwner(encodingInfo.idg(), string.Format(StringResolver.bsm(-1069204706), encodingInfo.dij().GetType().Name)));
                            token = encodingInfo.dik();
                            continue;
                        }
                        LiteralRule literal;
                        if ((literal = token as LiteralRule) != null)
                        {
                            // LiteralRule labels go to the body root, not to the innermost
                            // container, which may still hold unclosed elements.
                            document.GetStyleFactory().PrependText(literal.GetLabel());
                            token = literal.dik();
                            continue;
                        }
                        TextToken text;
                        if ((text = token as TextToken) != null)
                        {
                            if (!text.IsEmptyText())
                            {
                                // Non-empty text is appended to the body root, reopens InsideBody,
                                // and is reported with the runtime type of text.dij().
                                document.GetStyleFactory().Append(text.GetText());
                                mode = InsertionMode.InsideBody;
                                warnings.Add(new NamedOwner(text.idg(), string.Format(StringResolver.bsm(-1069204742), text.dij().GetType().Name)));
                            }
                            token = text.dik();
                            continue;
                        }
                        SvgResource svg;
                        if ((svg = token as SvgResource) != null)
                        {
                            // SVG images go to the innermost body container, which differs from
                            // the body root when containers were left open.
                            bodyStack.Peek().PrependElement(new ImageElement2((IImageResource)svg.GetSvgImage()));
                            mode = InsertionMode.InsideBody;
                            warnings.Add(new NamedOwner(svg.idg(), string.Format(StringResolver.bsm(-1069204967), svg.dij().GetType().Name, bodyStack.Peek().__n342493f2bae857b2e029ccec())));
                            token = svg.dik();
                            continue;
                        }
                        CssDeclaration startTag;
                        if ((startTag = token as CssDeclaration) != null)
                        {
                            HtmlNode element = CreateElement(startTag);
                            StringContentElement textElement;
                            if ((textElement = element as StringContentElement) != null)
                            {
                                // MetaElement content is read and discarded with a warning. Other
                                // text-content elements are attached, reported with a Preview of
                                // up to 30 characters of their text, and reopen InsideBody.
                                token = ReadElementContent(textElement, startTag, warnings);
                                if (textElement is MetaElement)
                                {
                                    warnings.Add(new NamedOwner(startTag.idg(), string.Format(StringResolver.bsm(-1069204156), textElement.GetText())));
                                    continue;
                                }
                                bodyStack.Peek().PrependElement(textElement);
                                warnings.Add(new NamedOwner(startTag.idg(), string.Format(StringResolver.bsm(-1069204177), textElement.__n342493f2bae857b2e029ccec(), Preview(textElement.GetText()), bodyStack.Peek().__n342493f2bae857b2e029ccec())));
                                mode = InsertionMode.InsideBody;
                                continue;
                            }
                            StyleBase style;
                            if ((style = element as StyleBase) != null)
                            {
                                // Unlike in InsideBody, MetadataNode, LinkElement and MetaElement2
                                // are not moved to the head here; they are only reported.
                                if (style is MetadataNode || style is LinkElement || style is MetaElement2)
                                {
                                    warnings.Add(new NamedOwner(startTag.idg(), string.Format(StringResolver.bsm(-1069204355), style.__n342493f2bae857b2e029ccec())));
                                }
                                else
                                {
                                    bodyStack.Peek().PrependElement(style);
                                    mode = InsertionMode.InsideBody;
                                    warnings.Add(new NamedOwner(startTag.idg(), string.Format(StringResolver.bsm(-1069203503), style.__n342493f2bae857b2e029ccec(), bodyStack.Peek().__n342493f2bae857b2e029ccec())));
                                }
                                token = startTag.dik();
                                continue;
                            }
                            SelectElement select;
                            if ((select = element as SelectElement) != null)
                            {
                                token = ParseNestedContent(select, startTag, warnings);
                                bodyStack.Peek().PrependElement(select);
                                mode = InsertionMode.InsideBody;
                                // The warning names the element obtained through the NodeWrapper
                                // cast and As().
                                warnings.Add(new NamedOwner(startTag.idg(), string.Format(StringResolver.bsm(-1069203709), ((HtmlNode)((NodeWrapper)select).As()).__n342493f2bae857b2e029ccec())));
                                continue;
                            }
                            Element3 container;
                            if ((container = element as Element3) != null)
                            {
                                // Root, head and body start tags after the body are only pushed on
                                // ignoredStack and reported. ignoredStack is read only in
                                // InsideRoot, so they have no further effect unless the mode
                                // returns there.
                                if (container is UnsupportedNode)
                                {
                                    ignoredStack.Push(container);
                                    warnings.Add(new NamedOwner(startTag.idg(), StringResolver.bsm(-1069203798)));
                                }
                                else if (container is EncodedTextElement)
                                {
                                    ignoredStack.Push(container);
                                    warnings.Add(new NamedOwner(startTag.idg(), StringResolver.bsm(-1069203859)));
                                }
                                else if (container is SectionElement2)
                                {
                                    ignoredStack.Push(container);
                                    warnings.Add(new NamedOwner(startTag.idg(), StringResolver.bsm(-1069203936)));
                                }
                                else
                                {
                                    bodyStack.Peek().PrependElement(container);
                                    bodyStack.Push(container);
                                    mode = InsertionMode.InsideBody;
                                    warnings.Add(new NamedOwner(startTag.idg(), string.Format(StringResolver.bsm(-1069207045), container.__n342493f2bae857b2e029ccec(), ((HtmlNode)((NodeWrapper)container).As()).__n342493f2bae857b2e029ccec())));
                                }
                                token = startTag.dik();
                                continue;
                            }
                            ThrowUnexpectedElement(element, mode);
                            continue;
                        }
                        DeclarationItem endTag;
                        if ((endTag = token as DeclarationItem) != null)
                        {
                            // Only the root's end tag changes the mode; all others are reported.
                            if (string.Equals(endTag.GetIdentifier(), StringResolver.bsm(-1069087602), StringComparison.OrdinalIgnoreCase))
                            {
                                mode = InsertionMode.AfterRoot;
                            }
                            else
                            {
                                warnings.Add(new NamedOwner(endTag.idg(), string.Format(StringResolver.bsm(-1069207293), endTag.GetIdentifier())));
                            }
                            token = endTag.dik();
                            continue;
                        }
                        ThrowUnexpectedToken(token, mode);
                        continue;
                    }
                // After the root's end tag. The handling matches AfterBody, written as one if/else
                // chain that ends with break. The differences are that the root's end tag is only
                // reported and text-content elements are read with null warnings.
                case InsertionMode.AfterRoot:
                    {
                        ProviderDescriptor doctype;
                        EncodedFileInfo encodingInfo;
                        LiteralRule literal;
                        TextToken text;
                        SvgResource svg;
                        CssDeclaration startTag;
                        DeclarationItem endTag;
                        if ((doctype = token as ProviderDescriptor) != null)
                        {
                            warnings.Add(new NamedOwner(doctype.idg(), string.Format(StringResolver.bsm(-1069207355), doctype.dij().GetType().Name)));
                            token = doctype.dik();
                        }
                        else if ((encodingInfo = token as EncodedFileInfo) != null)
                        {
                            if (document.GetElementFactory().idr() == null)
                            {
                                document.GetElementFactory().Encoding(encodingInfo.GetEncoding());
                            }
                            warnings.Add(new NamedOwner(encodingInfo.idg(), string.Format(StringResolver.bsm(-1069204706), encodingInfo.dij().GetType().Name)));
                            token = encodingInfo.dik();
                        }
                        else if ((literal = token as LiteralRule) != null)
                        {
                            // LiteralRule labels go to the body root.
                            document.GetStyleFactory().PrependText(literal.GetLabel());
                            token = literal.dik();
                        }
                        else if ((text = token as TextToken) != null)
                        {
                            if (!text.IsEmptyText())
                            {
                                document.GetStyleFactory().Append(text.GetText());
                                mode = InsertionMode.InsideBody;
                                warnings.Add(new NamedOwner(text.idg(), string.Format(StringResolver.bsm(-1069207383), text.dij().GetType().Name)));
                            }
                            token = text.dik();
                        }
                        else if ((svg = token as SvgResource) != null)
                        {
                            bodyStack.Peek().PrependElement(new ImageElement2((IImageResource)svg.GetSvgImage()));
                            mode = InsertionMode.InsideBody;
                            warnings.Add(new NamedOwner(svg.idg(), string.Format(StringResolver.bsm(-1069206584), svg.dij().GetType().Name, bodyStack.Peek().__n342493f2bae857b2e029ccec())));
                            token = svg.dik();
                        }
                        else if ((startTag = token as CssDeclaration) != null)
                        {
                            HtmlNode element = CreateElement(startTag);
                            StringContentElement textElement;
                            StyleBase style;
                            SelectElement select;
                            Element3 container;
                            if ((textElement = element as StringContentElement) != null)
                            {
                                // Passing null makes ReadElementContent add its warnings to
                                // ValueItemList.Empty instead of this method's list.
                                token = ReadElementContent(textElement, startTag, null);
                                if (textElement is MetaElement)
                                {
                                    warnings.Add(new NamedOwner(startTag.idg(), string.Format(StringResolver.bsm(-1069206773), textElement.GetText())));
                                }
                                else
                                {
                                    bodyStack.Peek().PrependElement(textElement);
                                    mode = InsertionMode.InsideBody;
                                    warnings.Add(new NamedOwner(startTag.idg(), string.Format(StringResolver.bsm(-1069206818), textElement.__n342493f2bae857b2e029ccec(), Preview(textElement.GetText()), bodyStack.Peek().__n342493f2bae857b2e029ccec())));
                                }
                            }
                            else if ((style = element as StyleBase) != null)
                            {
                                if (style is MetadataNode || style is LinkElement || style is MetaElement2)
                                {
                                    warnings.Add(new NamedOwner(startTag.idg(), string.Format(StringResolver.bsm(-1069206996), style.__n342493f2bae857b2e029ccec())));
                                }
                                else
                                {
                                    bodyStack.Peek().PrependElement(style);
                                    mode = InsertionMode.InsideBody;
                                    warnings.Add(new NamedOwner(startTag.idg(), string.Format(StringResolver.bsm(-1069206144), style.__n342493f2bae857b2e029ccec(), bodyStack.Peek().__n342493f2bae857b2e029ccec())));
                                }
                                token = startTag.dik();
                            }
                            else if ((select = element as SelectElement) != null)
                            {
                                token = ParseNestedContent(select, startTag, warnings);
                                bodyStack.Peek().PrependElement(select);
                                mode = InsertionMode.InsideBody;
                                warnings.Add(new NamedOwner(startTag.idg(), string.Format(StringResolver.bsm(-1069206222), ((HtmlNode)((NodeWrapper)select).As()).__n342493f2bae857b2e029ccec())));
                            }
                            else if ((container = element as Element3) != null)
                            {
                                if (container is UnsupportedNode)
                                {
                                    ignoredStack.Push(container);
                                    warnings.Add(new NamedOwner(startTag.idg(), StringResolver.bsm(-1069206439)));
                                }
                                else if (container is EncodedTextElement)
                                {
                                    ignoredStack.Push(container);
                                    warnings.Add(new NamedOwner(startTag.idg(), StringResolver.bsm(-1069206500)));
                                }
                                else if (container is SectionElement2)
                                {
                                    ignoredStack.Push(container);
                                    warnings.Add(new NamedOwner(startTag.idg(), StringResolver.bsm(-1069205545)));
                                }
                                else
                                {
                                    bodyStack.Peek().PrependElement(container);
                                    bodyStack.Push(container);
                                    mode = InsertionMode.InsideBody;
                                    warnings.Add(new NamedOwner(startTag.idg(), string.Format(StringResolver.bsm(-1069205590), container.__n342493f2bae857b2e029ccec(), ((HtmlNode)((NodeWrapper)container).As()).__n342493f2bae857b2e029ccec())));
                                }
                                token = startTag.dik();
                            }
                        }
                        else if ((endTag = token as DeclarationItem) != null)
                        {
                            // Every end tag here, including the root's, is skipped and reported.
                            token = endTag.dik();
                            warnings.Add(new NamedOwner(endTag.idg(), string.Format(StringResolver.bsm(-1069205710), endTag.GetIdentifier())));
                        }
                        else
                        {
                            ThrowUnexpectedToken(token, mode);
                        }
                        // break leaves the switch, and the while loop then takes the next token in
                        // whichever mode is now set.
                        break;
                    }
            }
        }
        // Any containers still open on the stacks are left in place; the document is returned as
        // built.
        return document;
    }

    /// <summary>
    /// Always throws InvalidOperationException naming the token's full type and the mode. Callers
    /// still write continue after the call because the return type is void.
    /// </summary>
    private static void ThrowUnexpectedToken(HtmlNode2 token, InsertionMode mode)
    {
        throw new InvalidOperationException(string.Format(StringResolver.bsm(-1069205772), token.GetType().FullName, mode));
    }

    /// <summary>
    /// Same as ThrowUnexpectedToken, for an element whose type none of the placement checks accept.
    /// </summary>
    private static void ThrowUnexpectedElement(HtmlNode element, InsertionMode mode)
    {
        throw new InvalidOperationException(string.Format(StringResolver.bsm(-1069205905), element.GetType().FullName, mode));
    }

    /// <summary>
    /// Fills a text-content element from the tokens after its start tag and returns the token to
    /// resume from, or null when the tokens ran out. The element's name, compared with
    /// case-sensitive ==, selects the reader. The names ElementFactories maps to EmptyElement and
    /// CommentNode use ReadPairedContent, those of MetaElement and InputElement2 use
    /// ReadRawContent, and those of TitleElement and MetaElement3 use ReadEscapableRawContent. Any
    /// other name throws ArgumentException.
    /// </summary>
    internal static HtmlNode2 ReadElementContent(StringContentElement element, CssDeclaration startTag, ValueItemList warnings)
    {
        if (element == null)
        {
            throw new ArgumentNullException(StringResolver.bsm(-1069209152));
        }
        if (startTag == null)
        {
            throw new ArgumentNullException(StringResolver.bsm(-1069209123));
        }
        // Null warnings become ValueItemList.Empty; only ReadPairedContent receives the list.
        if (warnings == null)
        {
            warnings = ValueItemList.Empty;
        }
        string name = element.__n342493f2bae857b2e029ccec();
        if (name == StringResolver.bsm(-1069090971) || name == StringResolver.bsm(-1069091072))
        {
            return ReadPairedContent(element, startTag, warnings);
        }
        if (name == StringResolver.bsm(-1069073416) || name == StringResolver.bsm(-1069093242))
        {
            return ReadRawContent(element, startTag);
        }
        if (name == StringResolver.bsm(-1069091178) || name == StringResolver.bsm(-1069087677))
        {
            return ReadEscapableRawContent(element, startTag);
        }
        throw new ArgumentException(string.Format(StringResolver.bsm(-1069209110), element.__n342493f2bae857b2e029ccec(), element.GetType().FullName), StringResolver.bsm(-1069209162));
    }

    /// <summary>
    /// Reads text until the element ends, either explicitly or implicitly. Its own end tag is
    /// consumed and the token after it is returned. An end tag naming the element reached through
    /// NodeWrapper.As() is returned unconsumed, and so is a start tag of the element's own name or
    /// of siblingName. Other tags and tokens are skipped, start tags and unknown tokens with a
    /// warning. Only TextToken text is collected.
    /// </summary>
    private static HtmlNode2 ReadPairedContent(StringContentElement element, CssDeclaration startTag, ValueItemList warnings)
    {
        if (element == null)
        {
            throw new ArgumentNullException(StringResolver.bsm(-1069209277));
        }
        if (startTag == null)
        {
            throw new ArgumentNullException(StringResolver.bsm(-1069209256));
        }
        // The start tag must carry the element's own name, so a mismatched pair is rejected before
        // any token is read.
        if (!string.Equals(startTag.GetIdentifier(), element.__n342493f2bae857b2e029ccec(), StringComparison.OrdinalIgnoreCase))
        {
            throw new InvalidOperationException(string.Format(StringResolver.bsm(-1069209259), startTag.GetIdentifier(), element.__n342493f2bae857b2e029ccec()));
        }
        HtmlNode2 current;
        CssDeclaration nestedStart;
        DeclarationItem endTag;
        HtmlNode2 next;
        string siblingName;
        // siblingName is the other name that implicitly ends this element. For the EmptyElement
        // name it is the OptionElement name; for the CommentNode name it is the TextNode name.
        if (element.__n342493f2bae857b2e029ccec().Equals(StringResolver.bsm(-1069090971), StringComparison.OrdinalIgnoreCase))
        {
            siblingName = StringResolver.bsm(-1069091577);
        }
        else if (element.__n342493f2bae857b2e029ccec().Equals(StringResolver.bsm(-1069091072), StringComparison.OrdinalIgnoreCase))
        {
            siblingName = StringResolver.bsm(-1069091041);
        }
        else
        {
            throw new InvalidOperationException(string.Format(StringResolver.bsm(-1069209285), element.__n342493f2bae857b2e029ccec()));
        }
        // The name of the element reached through NodeWrapper.As() is used as a stop condition
        // below, so a null result is rejected early, with a Preview of up to 30 characters of the
        // element's text.
        if (((NodeWrapper)element).As() == null)
        {
            throw new ArgumentException(string.Format(StringResolver.bsm(-1069209442), element.__n342493f2bae857b2e029ccec(), Preview(element.GetText())), StringResolver.bsm(-1069208613));
        }
        next = null;
        current = startTag.dik();
        // Example: start tag, text a, unknown start tag, text b, own end tag. This stores the text
        // ab, adds one warning, and returns the token after the end tag.
        StringBuilder content = StringBuilderPool.Acquire();
        while (current != null)
        {
            TextToken text;
            if ((text = current as TextToken) != null)
            {
                content.Append(text.GetText());
                current = text.dik();
            }
            else if ((endTag = current as DeclarationItem) != null)
            {
                if (endTag.GetIdentifier().Equals(element.__n342493f2bae857b2e029ccec(), StringComparison.OrdinalIgnoreCase))
                {
                    next = endTag.dik();
                    break;
                }
                // Returning this end tag rather than the token after it lets the caller's loop see
                // it and close that element as well.
                if (endTag.GetIdentifier().Equals(((HtmlNode)((NodeWrapper)element).As()).__n342493f2bae857b2e029ccec(), StringComparison.OrdinalIgnoreCase))
                {
                    next = endTag;
                    break;
                }
                // Other end tags are skipped without a warning.
                current = endTag.dik();
            }
            else if ((nestedStart = current as CssDeclaration) != null)
            {
                if (nestedStart.GetIdentifier().Equals(element.__n342493f2bae857b2e029ccec(), StringComparison.OrdinalIgnoreCase) || nestedStart.GetIdentifier().Equals(siblingName, StringComparison.OrdinalIgnoreCase))
                {
                    next = nestedStart;
                    break;
                }
                // An unexpected start tag is skipped with a warning, but text after it is still
                // collected into this element.
                warnings.Add(new NamedOwner(nestedStart.idg(), string.Format(StringResolver.bsm(-1069208624), nestedStart.GetIdentifier(), element.__n342493f2bae857b2e029ccec())));
                current = nestedStart.dik();
            }
            else
            {
                warnings.Add(new NamedOwner(current.idg(), string.Format(StringResolver.bsm(-1069208762), current.GetType().Name, element.__n342493f2bae857b2e029ccec())));
                current = current.dik();
            }
        }
        // The text collected so far is stored even when the loop ended because the tokens ran out,
        // in which case null is returned.
        element.SetText(StringBuilderPool.Release(content));
        return next;
    }

    /// <summary>
    /// Raw reader for the MetaElement and InputElement2 names. Every token up to the matching end
    /// tag, tags included, is appended through ToString(), so nested markup becomes text. Returns
    /// the token after that end tag, or null if there is none, after storing whatever was
    /// collected.
    /// </summary>
    private static HtmlNode2 ReadRawContent(StringContentElement element, CssDeclaration startTag)
    {
        if (element == null)
        {
            throw new ArgumentNullException(StringResolver.bsm(-1069208791));
        }
        if (startTag == null)
        {
            throw new ArgumentNullException(StringResolver.bsm(-1069208794));
        }
        if (!string.Equals(startTag.GetIdentifier(), element.__n342493f2bae857b2e029ccec(), StringComparison.OrdinalIgnoreCase))
        {
            throw new InvalidOperationException(string.Format(StringResolver.bsm(-1069209259), startTag.GetIdentifier(), element.__n342493f2bae857b2e029ccec()));
        }
        if (!element.__n342493f2bae857b2e029ccec().Equals(StringResolver.bsm(-1069093242), StringComparison.OrdinalIgnoreCase) && !element.__n342493f2bae857b2e029ccec().Equals(StringResolver.bsm(-1069073416), StringComparison.OrdinalIgnoreCase))
        {
            throw new InvalidOperationException(string.Format(StringResolver.bsm(-1069208781), element.__n342493f2bae857b2e029ccec()));
        }
        HtmlNode2 next = null;
        HtmlNode2 current = startTag.dik();
        StringBuilder content = StringBuilderPool.Acquire();
        for (; current != null; current = current.dik())
        {
            DeclarationItem endTag = current as DeclarationItem;
            if (endTag != null && endTag.GetIdentifier().Equals(element.__n342493f2bae857b2e029ccec(), StringComparison.OrdinalIgnoreCase))
            {
                next = endTag.dik();
                break;
            }
            // Start tags and end tags of other names are appended like text rather than
            // interpreted.
            content.Append(current.ToString());
        }
        element.SetText(StringBuilderPool.Release(content));
        return next;
    }

    /// <summary>
    /// Same as ReadRawContent, for the TitleElement and MetaElement3 names, except that LiteralRule
    /// tokens inside the content are skipped instead of appended.
    /// </summary>
    private static HtmlNode2 ReadEscapableRawContent(StringContentElement element, CssDeclaration startTag)
    {
        if (element == null)
        {
            throw new ArgumentNullException(StringResolver.bsm(-1069208919));
        }
        if (startTag == null)
        {
            throw new ArgumentNullException(StringResolver.bsm(-1069208922));
        }
        if (!string.Equals(startTag.GetIdentifier(), element.__n342493f2bae857b2e029ccec(), StringComparison.OrdinalIgnoreCase))
        {
            throw new InvalidOperationException(string.Format(StringResolver.bsm(-1069209259), startTag.GetIdentifier(), element.__n342493f2bae857b2e029ccec()));
        }
        if (!element.__n342493f2bae857b2e029ccec().Equals(StringResolver.bsm(-1069091178), StringComparison.OrdinalIgnoreCase) && !element.__n342493f2bae857b2e029ccec().Equals(StringResolver.bsm(-1069087677), StringComparison.OrdinalIgnoreCase))
        {
            throw new InvalidOperationException(string.Format(StringResolver.bsm(-1069208909), element.__n342493f2bae857b2e029ccec()));
        }
        HtmlNode2 next = null;
        HtmlNode2 current = startTag.dik();
        StringBuilder content = StringBuilderPool.Acquire();
        while (current != null)
        {
            DeclarationItem endTag = current as DeclarationItem;
            if (endTag != null && endTag.GetIdentifier().Equals(element.__n342493f2bae857b2e029ccec(), StringComparison.OrdinalIgnoreCase))
            {
                next = endTag.dik();
                break;
            }
            LiteralRule literal;
            if ((literal = current as LiteralRule) != null)
            {
                current = literal.dik();
            }
            else
            {
                content.Append(current.ToString());
                current = current.dik();
            }
        }
        element.SetText(StringBuilderPool.Release(content));
        return next;
    }

    /// <summary>
    /// Builds the option structure of a select from the tokens after its start tag, and returns the
    /// token after the select's end tag, or null if the tokens run out. The OptionElement name
    /// opens a group and the EmptyElement name opens an option. parent is the container new options
    /// go into (the select or the current group), option is the option whose text is being gathered
    /// in optionText, and ParseState records which of four contexts the scanner is in.
    /// </summary>
    internal static HtmlNode2 ParseNestedContent(SelectElement select, CssDeclaration startTag, ValueItemList warnings)
    {
        if (select == null)
        {
            throw new ArgumentNullException(StringResolver.bsm(-1069209059));
        }
        if (startTag == null)
        {
            throw new ArgumentNullException(StringResolver.bsm(-1069209046));
        }
        if (!string.Equals(startTag.GetIdentifier(), select.__n342493f2bae857b2e029ccec(), StringComparison.OrdinalIgnoreCase))
        {
            // The start tag must carry the select's own name.
            throw new ArgumentException(StringResolver.bsm(-1069209049));
        }
        if (warnings == null)
        {
            warnings = ValueItemList.Empty;
        }
        HtmlNode2 current;
        DeclarationItem endTag;
        CssDeclaration nestedStart;
        StringBuilder optionText;
        EmptyElement option;
        ParseState state = ParseState.InSelect;
        current = startTag.dik();
        Element3 parent = select;
        // One builder is reused for every option; each SetText is followed by Length = 0 to clear
        // it for the next option.
        optionText = new StringBuilder();
        option = null;
        while (current != null)
        {
            TextToken text;
            switch (state)
            {
                // Directly inside the select. Groups and options open here; everything else is
                // reported and skipped, including text between options.
                case ParseState.InSelect:
                    if ((nestedStart = current as CssDeclaration) != null)
                    {
                        if (string.Equals(StringResolver.bsm(-1069091577), nestedStart.GetIdentifier(), StringComparison.OrdinalIgnoreCase))
                        {
                            // The group is attached to the current parent and becomes the parent
                            // for the options that follow. The cast relies on the factory for this
                            // name producing OptionElement.
                            OptionElement group = (OptionElement)CreateElement(nestedStart);
                            parent.PrependElement(group);
                            parent = group;
                            current = nestedStart.dik();
                            state = ParseState.InOptionGroup;
                        }
                        else if (string.Equals(StringResolver.bsm(-1069090971), nestedStart.GetIdentifier(), StringComparison.OrdinalIgnoreCase))
                        {
                            // The option is attached at once; its text is set when the option
                            // ends.
                            option = (EmptyElement)CreateElement(nestedStart);
                            parent.PrependElement(option);
                            current = nestedStart.dik();
                            state = ParseState.InOption;
                        }
                        else
                        {
                            current = nestedStart.dik();
                            warnings.Add(new NamedOwner(nestedStart.idg(), string.Format(StringResolver.bsm(-1069208107), nestedStart.GetIdentifier(), nestedStart.dij().GetType().Name)));
                        }
                    }
                    else if ((endTag = current as DeclarationItem) != null)
                    {
                        if (string.Equals(endTag.GetIdentifier(), StringResolver.bsm(-1069094538), StringComparison.OrdinalIgnoreCase))
                        {
                            // The select's end tag finishes the scan, and the caller resumes after
                            // it.
                            return endTag.dik();
                        }
                        if (string.Equals(endTag.GetIdentifier(), StringResolver.bsm(-1069091577), StringComparison.OrdinalIgnoreCase))
                        {
                            current = endTag.dik();
                            warnings.Add(new NamedOwner(endTag.idg(), string.Format(StringResolver.bsm(-1069208256), endTag.dij().GetType().Name)));
                        }
                        else if (string.Equals(endTag.GetIdentifier(), StringResolver.bsm(-1069090971), StringComparison.OrdinalIgnoreCase))
                        {
                            current = endTag.dik();
                            warnings.Add(new NamedOwner(endTag.idg(), string.Format(StringResolver.bsm(-1069208257), endTag.dij().GetType().Name)));
                        }
                        else
                        {
                            current = endTag.dik();
                            warnings.Add(new NamedOwner(endTag.idg(), string.Format(StringResolver.bsm(-1069208432), endTag.GetIdentifier(), endTag.dij().GetType().Name)));
                        }
                    }
                    else
                    {
                        warnings.Add(new NamedOwner(current.idg(), string.Format(StringResolver.bsm(-1069208566), current.GetType().Name, current.dij().GetType().Name)));
                        current = current.dik();
                    }
                    break;
                // Inside a group, between options.
                case ParseState.InOptionGroup:
                    if ((nestedStart = current as CssDeclaration) != null)
                    {
                        if (string.Equals(StringResolver.bsm(-1069091577), nestedStart.GetIdentifier(), StringComparison.OrdinalIgnoreCase))
                        {
                            // A new group start closes the current group implicitly. It is
                            // attached to the select rather than nested, and becomes the parent.
                            OptionElement group = (OptionElement)CreateElement(nestedStart);
                            parent = group;
                            select.PrependElement(group);
                            current = nestedStart.dik();
                        }
                        else if (string.Equals(StringResolver.bsm(-1069090971), nestedStart.GetIdentifier(), StringComparison.OrdinalIgnoreCase))
                        {
                            option = (EmptyElement)CreateElement(nestedStart);
                            parent.PrependElement(option);
                            current = nestedStart.dik();
                            state = ParseState.InGroupOption;
                        }
                        else
                        {
                            current = nestedStart.dik();
                            warnings.Add(new NamedOwner(nestedStart.idg(), string.Format(StringResolver.bsm(-1069207558), nestedStart.GetIdentifier(), nestedStart.dij().GetType().Name)));
                        }
                    }
                    else if ((endTag = current as DeclarationItem) != null)
                    {
                        if (string.Equals(endTag.GetIdentifier(), StringResolver.bsm(-1069094538), StringComparison.OrdinalIgnoreCase))
                        {
                            return endTag.dik();
                        }
                        if (string.Equals(endTag.GetIdentifier(), StringResolver.bsm(-1069091577), StringComparison.OrdinalIgnoreCase))
                        {
                            // The group's end tag makes the select the parent again.
                            parent = select;
                            state = ParseState.InSelect;
                            current = endTag.dik();
                        }
                        else if (string.Equals(endTag.GetIdentifier(), StringResolver.bsm(-1069090971), StringComparison.OrdinalIgnoreCase))
                        {
                            current = endTag.dik();
                            warnings.Add(new NamedOwner(endTag.idg(), string.Format(StringResolver.bsm(-1069207701), endTag.dij().GetType().Name)));
                        }
                        else
                        {
                            current = endTag.dik();
                            warnings.Add(new NamedOwner(endTag.idg(), string.Format(StringResolver.bsm(-1069207870), endTag.GetIdentifier(), endTag.dij().GetType().Name)));
                        }
                    }
                    else
                    {
                        warnings.Add(new NamedOwner(current.idg(), string.Format(StringResolver.bsm(-1069207878), current.GetType().Name, current.dij().GetType().Name)));
                        current = current.dik();
                    }
                    break;
                // Collecting the text of an option inside a group.
                case ParseState.InGroupOption:
                    if (option == null)
                    {
                        throw new InvalidOperationException(StringResolver.bsm(-1069208024));
                    }
                    if ((text = current as TextToken) != null)
                    {
                        optionText.Append(text.GetText());
                        current = text.dik();
                    }
                    else if ((nestedStart = current as CssDeclaration) != null)
                    {
                        // A new option or group start ends this option. Its text is stored and the
                        // state returns to InOptionGroup without advancing, so that state handles
                        // the same start tag next.
                        if (string.Equals(nestedStart.GetIdentifier(), StringResolver.bsm(-1069090971), StringComparison.OrdinalIgnoreCase) || string.Equals(nestedStart.GetIdentifier(), StringResolver.bsm(-1069091577), StringComparison.OrdinalIgnoreCase))
                        {
                            current = nestedStart;
                            state = ParseState.InOptionGroup;
                            option.SetText(optionText.ToString());
                            optionText.Length = 0;
                        }
                        else
                        {
                            current = nestedStart.dik();
                            warnings.Add(new NamedOwner(nestedStart.idg(), string.Format(StringResolver.bsm(-1069211262), nestedStart.GetIdentifier(), nestedStart.dij().GetType().Name)));
                        }
                    }
                    else if ((endTag = current as DeclarationItem) != null)
                    {
                        if (string.Equals(endTag.GetIdentifier(), StringResolver.bsm(-1069094538), StringComparison.OrdinalIgnoreCase))
                        {
                            option.SetText(optionText.ToString());
                            optionText.Length = 0;
                            return endTag.dik();
                        }
                        bool groupEnd;
                        // Either the group's or the option's end tag stores the option text. The
                        // group end also makes the select the parent again and returns to
                        // InSelect; the option end returns to InOptionGroup.
                        if ((groupEnd = string.Equals(endTag.GetIdentifier(), StringResolver.bsm(-1069091577), StringComparison.OrdinalIgnoreCase)) || string.Equals(endTag.GetIdentifier(), StringResolver.bsm(-1069090971), StringComparison.OrdinalIgnoreCase))
                        {
                            current = endTag.dik();
                            state = ParseState.InOptionGroup;
                            if (groupEnd)
                            {
                                parent = select;
                                state = ParseState.InSelect;
                            }
                            option.SetText(optionText.ToString());
                            optionText.Length = 0;
                        }
                        else
                        {
                            current = endTag.dik();
                            warnings.Add(new NamedOwner(endTag.idg(), string.Format(StringResolver.bsm(-1069211381), endTag.GetIdentifier(), endTag.dij().GetType().Name)));
                        }
                    }
                    else
                    {
                        warnings.Add(new NamedOwner(current.idg(), string.Format(StringResolver.bsm(-1069211397), current.GetType().Name, current.dij().GetType().Name)));
                        current = current.dik();
                    }
                    break;
                // Collecting the text of an option placed directly in the select.
                case ParseState.InOption:
                    if (option == null)
                    {
                        throw new InvalidOperationException(StringResolver.bsm(-1069211551));
                    }
                    if ((text = current as TextToken) != null)
                    {
                        optionText.Append(text.GetText());
                        current = text.dik();
                    }
                    else if ((nestedStart = current as CssDeclaration) != null)
                    {
                        // As in InGroupOption, but the state returns to InSelect for the same
                        // start tag. Trace for option, text A, option, text B, select end: A is
                        // stored when the second option starts, and B at the end tag.
                        if (string.Equals(nestedStart.GetIdentifier(), StringResolver.bsm(-1069090971), StringComparison.OrdinalIgnoreCase) || string.Equals(nestedStart.GetIdentifier(), StringResolver.bsm(-1069091577), StringComparison.OrdinalIgnoreCase))
                        {
                            current = nestedStart;
                            state = ParseState.InSelect;
                            option.SetText(optionText.ToString());
                            optionText.Length = 0;
                        }
                        else
                        {
                            current = nestedStart.dik();
                            warnings.Add(new NamedOwner(nestedStart.idg(), string.Format(StringResolver.bsm(-1069210683), nestedStart.GetIdentifier(), nestedStart.dij().GetType().Name)));
                        }
                    }
                    else if ((endTag = current as DeclarationItem) != null)
                    {
                        if (string.Equals(endTag.GetIdentifier(), StringResolver.bsm(-1069094538), StringComparison.OrdinalIgnoreCase))
                        {
                            option.SetText(optionText.ToString());
                            optionText.Length = 0;
                            return endTag.dik();
                        }
                        // A group end tag here is reported and skipped, and the option stays open.
                        if (string.Equals(endTag.GetIdentifier(), StringResolver.bsm(-1069091577), StringComparison.OrdinalIgnoreCase))
                        {
                            current = endTag.dik();
                            warnings.Add(new NamedOwner(endTag.idg(), StringResolver.bsm(-1069210808)));
                        }
                        else if (string.Equals(endTag.GetIdentifier(), StringResolver.bsm(-1069090971), StringComparison.OrdinalIgnoreCase))
                        {
                            // The option's end tag stores its text and returns to InSelect.
                            current = endTag.dik();
                            state = ParseState.InSelect;
                            option.SetText(optionText.ToString());
                            optionText.Length = 0;
                        }
                        else
                        {
                            current = endTag.dik();
                            warnings.Add(new NamedOwner(endTag.idg(), string.Format(StringResolver.bsm(-1069210847), endTag.GetIdentifier(), endTag.dij().GetType().Name)));
                        }
                    }
                    else
                    {
                        warnings.Add(new NamedOwner(current.idg(), string.Format(StringResolver.bsm(-1069210989), current.GetType().Name, current.dij().GetType().Name)));
                        current = current.dik();
                    }
                    break;
            }
        }
        // Reached only when the tokens ran out. current is null, and the text of an option still
        // being read has not been stored.
        return current;
    }

    /// <summary>
    /// The stages BuildTreeWithHandler moves through. Stored in one byte, and formatted by name
    /// into warnings and exception messages.
    /// </summary>
    private enum InsertionMode : byte
    {
        BeforeRoot = 0,
        InsideRoot = 1,
        InsideHead = 2,
        AfterHead = 3,
        InsideBody = 4,
        AfterBody = 5,
        AfterRoot = 6,
    }

    /// <summary>
    /// Whether a root, head or body start tag has been met. Closed is set only for headState and
    /// bodyState.
    /// </summary>
    private enum ElementState : byte
    {
        NotMeet = 0,
        Opened = 1,
        Closed = 2,
    }
}
