/// <summary>
/// Turns an XML stream into a syntax-highlighted HtmlCssDocument and also defines several small
/// value types used around it. LoadHighlighted reads and parses the stream, optionally pairs
/// markers and applies evaluation limits. It then either hands the node list to CollectionBuilder
/// or builds the document itself with BuildHighlightedDocument and attaches a stylesheet whose
/// rules are keyed by XmlHighlightKind. BuildHighlightedDocument walks the nodes in order and emits
/// text pieces tagged with XmlHighlightKind class labels, passing text through EscapeText and, when
/// URI recognition is on, LinkifyText; the document's resolver holds the element each next piece
/// attaches to. The remaining types hold an offset pair, a singleton product descriptor, a
/// two-state toggle, a four-byte packed counter, a letter-spacing value and a four-valued attribute
/// kind used as the link button type.
/// </summary>
internal static class XmlHighlightRenderer
{
    /// <summary>
    /// Parses the whole stream and returns either a highlighted document built here or, when
    /// options supply settings, whatever CollectionBuilder produces from the same parsed nodes. The
    /// options object is changed in place when its quote type is out of range.
    /// </summary>
    internal static HtmlCssDocument LoadHighlighted(System.IO.Stream stream, GalnoRas.Editor.Options.XmlEditOptions options)
    {
        // An undefined numeric value in the quote-type enum is replaced with DoubleQuote, so
        // BuildHighlightedDocument only ever sees a defined quote type.
        if (!System.Enum.IsDefined(options.AttributeValuesQuoteType.GetType(), (object)options.AttributeValuesQuoteType))
        {
            options.AttributeValuesQuoteType = GalnoRas.Editor.HtmlCss.Serialization.QuoteType.DoubleQuote;
        }

        // UTF-8 is the fallback both for reading the stream and for the encoding later set on the
        // document's element factory, so both use the same encoding.
        System.Text.Encoding defaultEncoding = System.Text.Encoding.UTF8;
        // The entire stream is read into one string before parsing, so memory use grows with the
        // input size; parsing starts at offset 0 with the minimal parse options.
        LinkedNodeList nodes = HtmlTreeParser.ParseDocument(new System.IO.StreamReader(stream, options.Encoding ?? defaultEncoding).ReadToEnd(), 0, HtmlTreeParser.ParseOptions.Minimal);
        if (options.FixIncorrectStructure)
        {
            // Runs before the evaluation limits, so marker pairing sees the full, untruncated node
            // list.
            StructureFixer.PairMarkers(nodes);
        }

        if (!LicenseLoader2.IsLicensed())
        {
            // Adds a notice node and cuts the list to at most 1000 nodes; both the highlighted and
            // the collection paths below receive the reduced list.
            ApplyEvaluationLimits(nodes);
        }

        // Only when no settings are present is the highlighted HTML document built here; otherwise
        // the nodes go to CollectionBuilder and no stylesheet or encoding is applied in this
        // method.
        if (options.GetSettings() == null)
        {
            HtmlCssDocument document = BuildHighlightedDocument(nodes, options.TrimTrailingWhitespaces, options.RecognizeUris, options.RecognizeEmails, options.AttributeValuesQuoteType);
            // The stylesheet is added to the document before any rules are applied to it, and the
            // ApplyStyle calls below fill this same instance.
            CssStylesheet stylesheet = new CssStylesheet(StringResolver.GetString(-1069080348));
            document.GetSheets().Add(stylesheet);
            // Missing highlight options fall back to a default-constructed instance, so the six
            // style calls always receive an object.
            GalnoRas.Editor.Options.XmlHighlightOptions highlight = options.HighlightOptions ?? new GalnoRas.Editor.Options.XmlHighlightOptions();
            // Each of the six calls pairs a font and colour with one XmlHighlightKind.
            // BuildHighlightedDocument tags elements with class labels from
            // HighlightStyles.GetNodeKindLabel for these same kinds.
            HighlightStyles.ApplyStyle(highlight.InnerTextFontSettings, highlight.InnerTextFontColor, XmlHighlightKind.InnerText, stylesheet);
            HighlightStyles.ApplyStyle(highlight.HtmlCommentsFontSettings, highlight.HtmlCommentsFontColor, XmlHighlightKind.HtmlComment, stylesheet);
            HighlightStyles.ApplyStyle(highlight.CDataFontSettings, highlight.CDataFontColor, XmlHighlightKind.CData, stylesheet);
            HighlightStyles.ApplyStyle(highlight.XmlTagsFontSettings, highlight.XmlTagsFontColor, XmlHighlightKind.XmlTag, stylesheet);
            HighlightStyles.ApplyStyle(highlight.AttributeNamesFontSettings, highlight.AttributeNamesFontColor, XmlHighlightKind.AttributeName, stylesheet);
            HighlightStyles.ApplyStyle(highlight.AttributeValuesFontSettings, highlight.AttributeValuesFontColor, XmlHighlightKind.AttributeValue, stylesheet);
            document.GetElementFactory().SetEncoding(options.Encoding ?? defaultEncoding);
            return document;
        }

        // GetSettings is called again here rather than reusing the first result.
        return CollectionBuilder.BuildCollection(nodes, options.GetSettings());
    }

    /// <summary>
    /// Puts a notice element at the top of the node list, after an EncodedFileInfo node if that
    /// comes first, and then caps the list at 1000 nodes.
    /// </summary>
    private static void ApplyEvaluationLimits(LinkedNodeList nodes)
    {
        AttributeCollection attributes = new AttributeCollection();
        attributes.Add(new CssDeclaration3(StringResolver.GetString(-1069169273), StringResolver.GetString(-1069169263)));
        // BuildHighlightedDocument renders this CssDeclaration like any other element node: its
        // identifier becomes the tag text and the one attribute added above is written inside it.
        CssDeclaration notice = new CssDeclaration(null, null, StringResolver.GetString(-1069169307), false, true, attributes);
        HtmlNode2 first = nodes.First();
        // An EncodedFileInfo node renders as the document's leading declaration, so the notice
        // goes after it instead of in front of it.
        if (first is EncodedFileInfo)
        {
            // Only the first two characters of the resolved string form this token.
            // BuildHighlightedDocument compares text tokens against the same resolved string so
            // that trailing-whitespace trimming leaves this token untouched.
            TextToken lineBreak = new TextToken(TextSpan.Create(StringResolver.GetString(-1069169295), 0, 2), (HtmlNode2)null);
            HtmlNode2 next = first.GetNext();
            // Both inserts target the same original successor, so the token ends up first, then
            // the notice, then the old second node.
            nodes.AddBefore((HtmlNode2)lineBreak, next);
            nodes.AddBefore((HtmlNode2)notice, next);
        }
        else
        {
            nodes.AddFirst((HtmlNode2)notice);
        }

        // The notice is inserted before the count is checked, so it takes one of the 1000 kept
        // slots.
        if (nodes.Count() > 1000)
        {
            nodes.TruncateAt(1000);
        }
    }

    /// <summary>
    /// Builds the highlighted document by appending, for each node in list order, one or more
    /// TextElement2 or ButtonElement2 pieces. Each piece carries a class label for its
    /// XmlHighlightKind, and an unknown node type throws InvalidOperationException.
    /// </summary>
    private static HtmlCssDocument BuildHighlightedDocument(LinkedNodeList nodes, bool trimTrailingWhitespaces, bool recognizeUris, bool recognizeEmails, GalnoRas.Editor.HtmlCss.Serialization.QuoteType quoteType)
    {
        // SingleQuote picks one quote string and every other defined value picks the other; all
        // attribute values written below are wrapped in this string on both sides.
        string quote = quoteType == GalnoRas.Editor.HtmlCss.Serialization.QuoteType.SingleQuote ? StringResolver.GetString(-1069166479) : StringResolver.GetString(-1069166490);
        HtmlCssDocument document = new HtmlCssDocument();
        AttributeSet classes;
        // The root is a TextElement2 placed under a FragmentElement, and it is where the first
        // node's output attaches.
        TextElement2 root = document.GetStyleFactory().PrependElement<FragmentElement>(new FragmentElement()).PrependElement<TextElement2>(new TextElement2());
        // The resolver's current element is the only state carried between nodes. Every branch
        // below ends by making its last emitted piece current, and skipping that step would attach
        // the next node's output to an earlier piece.
        document.GetResolver().SetCurrent(root);
        foreach (HtmlNode2 node in nodes)
        {
            EncodedFileInfo declaration;
            CssDeclaration element;
            // Renders the leading declaration: an opening piece, an attribute built from
            // GetFileName, optional attributes from GetEncoding and GetDetectEncoding, and a
            // closing piece.
            if ((declaration = node as EncodedFileInfo) != null)
            {
                TextElement2 openTag = document.GetResolver().GetCurrent().As<HtmlNode>().InsertChild<TextElement2>(new TextElement2(StringResolver.GetString(-1069169400)));
                classes = openTag.GetAttributes().GetClassList();
                classes.SetValue(HighlightStyles.GetNodeKindLabel(XmlHighlightKind.XmlTag));
                TextElement2 versionName = openTag.InsertChild<TextElement2>(new TextElement2(StringResolver.GetString(-1069074105)));
                classes = versionName.GetAttributes().GetClassList();
                classes.SetValue(HighlightStyles.GetNodeKindLabel(XmlHighlightKind.AttributeName));
                // Each attribute is written as a name piece, then the same separator string
                // AttributeValueKind.SerializeTo writes between key and value, then a value piece
                // with the chosen quote on both sides.
                TextElement2 versionValue = versionName.InsertChild<TextElement2>(new TextElement2(StringResolver.GetString(-1069097833))).InsertChild<TextElement2>(new TextElement2(string.Concat(quote, declaration.GetFileName(), quote)));
                classes = versionValue.GetAttributes().GetClassList();
                classes.SetValue(HighlightStyles.GetNodeKindLabel(XmlHighlightKind.AttributeValue));
                document.GetResolver().SetCurrent(versionValue);
                // With no encoding set, this attribute is left out entirely and the closing piece
                // attaches directly to the previous value.
                if (declaration.GetEncoding() != null)
                {
                    TextElement2 encodingName = document.GetResolver().GetCurrent().As<HtmlNode>().InsertChild<TextElement2>(new TextElement2(StringResolver.GetString(-1069069169))).InsertChild<TextElement2>(new TextElement2(StringResolver.GetString(-1069197239)));
                    classes = encodingName.GetAttributes().GetClassList();
                    classes.SetValue(HighlightStyles.GetNodeKindLabel(XmlHighlightKind.AttributeName));
                    // The attribute text comes from Encoding.BodyName, so UTF-8 produces the name
                    // "utf-8".
                    TextElement2 encodingValue = encodingName.InsertChild<TextElement2>(new TextElement2(StringResolver.GetString(-1069097833))).InsertChild<TextElement2>(new TextElement2(string.Concat(quote, declaration.GetEncoding().BodyName, quote)));
                    classes = encodingValue.GetAttributes().GetClassList();
                    classes.SetValue(HighlightStyles.GetNodeKindLabel(XmlHighlightKind.AttributeValue));
                    document.GetResolver().SetCurrent(encodingValue);
                }

                // A nullable flag: null omits the attribute, and true or false each select one of
                // two resolved strings for the value.
                if (declaration.GetDetectEncoding().HasValue)
                {
                    TextElement2 standaloneName = document.GetResolver().GetCurrent().As<HtmlNode>().InsertChild<TextElement2>(new TextElement2(StringResolver.GetString(-1069069169))).InsertChild<TextElement2>(new TextElement2(StringResolver.GetString(-1069197277)));
                    classes = standaloneName.GetAttributes().GetClassList();
                    classes.SetValue(HighlightStyles.GetNodeKindLabel(XmlHighlightKind.AttributeName));
                    TextElement2 standaloneValue = standaloneName.InsertChild<TextElement2>(new TextElement2(StringResolver.GetString(-1069097833))).InsertChild<TextElement2>(new TextElement2(string.Concat(quote, declaration.GetDetectEncoding().Value ? StringResolver.GetString(-1069096594) : StringResolver.GetString(-1069096617), quote)));
                    classes = standaloneValue.GetAttributes().GetClassList();
                    classes.SetValue(HighlightStyles.GetNodeKindLabel(XmlHighlightKind.AttributeValue));
                    document.GetResolver().SetCurrent(standaloneValue);
                }

                TextElement2 closeTag = document.GetResolver().GetCurrent().As<HtmlNode>().InsertChild<TextElement2>(new TextElement2(StringResolver.GetString(-1069069169))).InsertChild<TextElement2>(new TextElement2(StringResolver.GetString(-1069169384)));
                classes = closeTag.GetAttributes().GetClassList();
                classes.SetValue(HighlightStyles.GetNodeKindLabel(XmlHighlightKind.XmlTag));
                document.GetResolver().SetCurrent(closeTag);
            }
            else if ((element = node as CssDeclaration) != null)
            {
                // The opening piece starts with the same string EscapeText writes for '<',
                // followed by the unescaped identifier.
                TextElement2 openTag = document.GetResolver().GetCurrent().As<HtmlNode>().InsertChild<TextElement2>(new TextElement2(string.Concat(StringResolver.GetString(-1069163374), element.GetIdentifier())));
                classes = openTag.GetAttributes().GetClassList();
                classes.SetValue(HighlightStyles.GetNodeKindLabel(XmlHighlightKind.XmlTag));
                document.GetResolver().SetCurrent(openTag);
                // Attributes are written only when the value collection exists and reports
                // attributes; otherwise the opening piece is followed straight by the closing
                // piece.
                if (element.GetValue() != null && element.GetValue().HasAttributes())
                {
                    // The separator is added to the opening tag once, before the first attribute,
                    // and the closing-quote step below adds another after every attribute.
                    openTag.Append(StringResolver.GetString(-1069069169));
                    foreach (INamedValue attribute in element.GetValue())
                    {
                        TextElement2 attributeName = document.GetResolver().GetCurrent().As<HtmlNode>().InsertChild<TextElement2>(new TextElement2(attribute.GetKey()));
                        classes = attributeName.GetAttributes().GetClassList();
                        classes.SetValue(HighlightStyles.GetNodeKindLabel(XmlHighlightKind.AttributeName));
                        TextElement2 openQuote = attributeName.InsertChild<TextElement2>(new TextElement2(StringResolver.GetString(-1069097833))).InsertChild<TextElement2>(new TextElement2(quote));
                        Element3 valueNode;
                        // Email recognition is checked before URI recognition, so a value matching
                        // both becomes a mail link.
                        if (recognizeEmails && ValueValidator2.IsValidEmail(attribute.GetValue()))
                        {
                            ButtonElement2 mailLink = openQuote.InsertChild<ButtonElement2>(new ButtonElement2());
                            // The link target is a resolved prefix plus the value trimmed and
                            // lower-cased, while the visible text remains the escaped original
                            // value.
                            mailLink.Label(string.Concat(StringResolver.GetString(-1069169388), attribute.GetValue().Trim().ToLowerInvariant()));
                            mailLink.ButtonType(AttributeValueKind.Second);
                            mailLink.Append(EscapeText(attribute.GetValue()));
                            valueNode = mailLink;
                        }
                        else if (recognizeUris && ValueValidator2.IsAbsoluteUrl(attribute.GetValue()))
                        {
                            ButtonElement2 uriLink = openQuote.InsertChild<ButtonElement2>(new ButtonElement2());
                            // A URI link's target is the trimmed value with its case kept.
                            uriLink.Label(attribute.GetValue().Trim());
                            uriLink.ButtonType(AttributeValueKind.Second);
                            uriLink.Append(EscapeText(attribute.GetValue()));
                            valueNode = uriLink;
                        }
                        else
                        {
                            // A null attribute value is written as an empty string between the
                            // quotes.
                            valueNode = openQuote.InsertChild<TextElement2>(new TextElement2(EscapeText(attribute.GetValue() ?? string.Empty)));
                        }

                        classes = valueNode.GetAttributes().GetClassList();
                        classes.SetValue(HighlightStyles.GetNodeKindLabel(XmlHighlightKind.AttributeValue));
                        // The closing quote and a trailing separator are chained after the value,
                        // and the separator becomes current so the next attribute or the closing
                        // piece follows it.
                        TextElement2 closeQuote = valueNode.InsertChild<TextElement2>(new TextElement2(quote)).InsertChild<TextElement2>(new TextElement2(StringResolver.GetString(-1069069169)));
                        document.GetResolver().SetCurrent(closeQuote);
                    }
                }

                // For important declarations an extra resolved string comes before the same string
                // EscapeText writes for '>'.
                TextElement2 closeTag = document.GetResolver().GetCurrent().As<HtmlNode>().InsertChild<TextElement2>(new TextElement2(string.Concat(element.IsImportant() ? StringResolver.GetString(-1069048460) : string.Empty, StringResolver.GetString(-1069163345))));
                classes = closeTag.GetAttributes().GetClassList();
                classes.SetValue(HighlightStyles.GetNodeKindLabel(XmlHighlightKind.XmlTag));
                document.GetResolver().SetCurrent(closeTag);
            }
            else
            {
                DeclarationItem closingElement;
                ProviderDescriptor instruction;
                NamespacedElement cdata;
                LiteralRule comment;
                TextToken text;
                if ((closingElement = node as DeclarationItem) != null)
                {
                    // A closing element is one piece: a resolved prefix, the identifier, then the
                    // '>' string, all with the XmlTag class.
                    TextElement2 closeTag = document.GetResolver().GetCurrent().As<HtmlNode>().InsertChild<TextElement2>(new TextElement2(string.Concat(StringResolver.GetString(-1069169370), closingElement.GetIdentifier(), StringResolver.GetString(-1069163345))));
                    classes = closeTag.GetAttributes().GetClassList();
                    classes.SetValue(HighlightStyles.GetNodeKindLabel(XmlHighlightKind.XmlTag));
                    document.GetResolver().SetCurrent(closeTag);
                }
                else if ((instruction = node as ProviderDescriptor) != null)
                {
                    // When the label already starts with a space, the separator after the opening
                    // string is left out so the output has no doubled space.
                    bool startsWithSpace = !string.IsNullOrEmpty(instruction.GetLabel()) && instruction.GetLabel()[0] == ' ';
                    TextElement2 openTag = document.GetResolver().GetCurrent().As<HtmlNode>().InsertChild<TextElement2>(new TextElement2(string.Concat(StringResolver.GetString(-1069169358), startsWithSpace ? string.Empty : StringResolver.GetString(-1069069169))));
                    classes = openTag.GetAttributes().GetClassList();
                    classes.SetValue(HighlightStyles.GetNodeKindLabel(XmlHighlightKind.XmlTag));
                    document.GetResolver().SetCurrent(openTag);
                    if (!string.IsNullOrEmpty(instruction.GetLabel()))
                    {
                        // The label is escaped before linkifying, so LinkifyText runs on the
                        // escaped text and link bounds are found there.
                        string content = EscapeText(instruction.GetLabel());
                        if (recognizeUris && !StringHelpers.IsBlank(content))
                        {
                            content = LinkifyText(content);
                        }

                        TextElement2 contentNode = document.GetResolver().GetCurrent().As<HtmlNode>().InsertChild<TextElement2>(new TextElement2(content));
                        classes = contentNode.GetAttributes().GetClassList();
                        // Content of this node type uses the InnerText class; only the surrounding
                        // opening and closing pieces use XmlTag.
                        classes.SetValue(HighlightStyles.GetNodeKindLabel(XmlHighlightKind.InnerText));
                        document.GetResolver().SetCurrent(contentNode);
                    }

                    TextElement2 closeTag = document.GetResolver().GetCurrent().As<HtmlNode>().InsertChild<TextElement2>(new TextElement2(StringResolver.GetString(-1069163345)));
                    classes = closeTag.GetAttributes().GetClassList();
                    classes.SetValue(HighlightStyles.GetNodeKindLabel(XmlHighlightKind.XmlTag));
                    document.GetResolver().SetCurrent(closeTag);
                }
                else if ((cdata = node as NamespacedElement) != null)
                {
                    TextElement2 openTag = document.GetResolver().GetCurrent().As<HtmlNode>().InsertChild<TextElement2>(new TextElement2(StringResolver.GetString(-1069169465)));
                    classes = openTag.GetAttributes().GetClassList();
                    classes.SetValue(HighlightStyles.GetNodeKindLabel(XmlHighlightKind.XmlTag));
                    document.GetResolver().SetCurrent(openTag);
                    // An empty or null label emits nothing between the opening and closing pieces.
                    if (!string.IsNullOrEmpty(cdata.GetLabel()))
                    {
                        string content = EscapeText(cdata.GetLabel());
                        if (recognizeUris && !StringHelpers.IsBlank(content))
                        {
                            content = LinkifyText(content);
                        }

                        TextElement2 contentNode = document.GetResolver().GetCurrent().As<HtmlNode>().InsertChild<TextElement2>(new TextElement2(content));
                        classes = contentNode.GetAttributes().GetClassList();
                        // Only this node type's content uses the CData class.
                        classes.SetValue(HighlightStyles.GetNodeKindLabel(XmlHighlightKind.CData));
                        document.GetResolver().SetCurrent(contentNode);
                    }

                    TextElement2 closeTag = document.GetResolver().GetCurrent().As<HtmlNode>().InsertChild<TextElement2>(new TextElement2(StringResolver.GetString(-1069169452)));
                    classes = closeTag.GetAttributes().GetClassList();
                    classes.SetValue(HighlightStyles.GetNodeKindLabel(XmlHighlightKind.XmlTag));
                    document.GetResolver().SetCurrent(closeTag);
                }
                else if ((comment = node as LiteralRule) != null)
                {
                    TextElement2 openTag = document.GetResolver().GetCurrent().As<HtmlNode>().InsertChild<TextElement2>(new TextElement2(StringResolver.GetString(-1069169433)));
                    classes = openTag.GetAttributes().GetClassList();
                    classes.SetValue(HighlightStyles.GetNodeKindLabel(XmlHighlightKind.XmlTag));
                    document.GetResolver().SetCurrent(openTag);
                    if (!string.IsNullOrEmpty(comment.GetLabel()))
                    {
                        string content = EscapeText(comment.GetLabel());
                        if (recognizeUris && !StringHelpers.IsBlank(content))
                        {
                            content = LinkifyText(content);
                        }

                        TextElement2 contentNode = document.GetResolver().GetCurrent().As<HtmlNode>().InsertChild<TextElement2>(new TextElement2(content));
                        classes = contentNode.GetAttributes().GetClassList();
                        // Content here takes the HtmlComment class, so its colour comes from the
                        // comment font settings in LoadHighlighted.
                        classes.SetValue(HighlightStyles.GetNodeKindLabel(XmlHighlightKind.HtmlComment));
                        document.GetResolver().SetCurrent(contentNode);
                    }

                    TextElement2 closeTag = document.GetResolver().GetCurrent().As<HtmlNode>().InsertChild<TextElement2>(new TextElement2(StringResolver.GetString(-1069169423)));
                    classes = closeTag.GetAttributes().GetClassList();
                    classes.SetValue(HighlightStyles.GetNodeKindLabel(XmlHighlightKind.XmlTag));
                    document.GetResolver().SetCurrent(closeTag);
                }
                else if ((text = node as TextToken) != null)
                {
                    // TrimEnd with an empty array removes trailing whitespace. The token equal to
                    // the string inserted by ApplyEvaluationLimits is never trimmed, so it keeps
                    // its content even when trimming is on.
                    string content = EscapeText(trimTrailingWhitespaces && text.GetText() != StringResolver.GetString(-1069169295) ? text.GetText().TrimEnd(System.Array.Empty<char>()) : text.GetText());
                    // Email addresses in text are not linked here; only the URI flag turns on
                    // linkifying for text, comments, CDATA and instructions.
                    if (recognizeUris && !StringHelpers.IsBlank(content))
                    {
                        content = LinkifyText(content);
                    }

                    TextElement2 contentNode = document.GetResolver().GetCurrent().As<HtmlNode>().InsertChild<TextElement2>(new TextElement2(content));
                    classes = contentNode.GetAttributes().GetClassList();
                    classes.SetValue(HighlightStyles.GetNodeKindLabel(XmlHighlightKind.InnerText));
                    document.GetResolver().SetCurrent(contentNode);
                }
                else
                {
                    // The message includes the node's full type name, and the whole build stops on
                    // the first unhandled node.
                    throw new System.InvalidOperationException(string.Format(StringResolver.GetString(-1069169524), node.GetType().FullName));
                }
            }
        }

        return document;
    }

    /// <summary>
    /// Converts raw text to HTML-safe text. Markup characters are replaced, CR, LF and CRLF become one
    /// line-break string each, and tabs and runs of spaces become strings that keep their width.
    /// </summary>
    private static string EscapeText(string text)
    {
        // An empty input returns the same string instance without using the builder. A null input
        // is not handled, which is why the attribute-value caller passes an empty string for null.
        if (text == string.Empty)
        {
            return text;
        }

        int index;
        System.Text.StringBuilder builder = StringBuilderPool.AcquireSized(text.Length);
        for (index = 0; index < text.Length; index++)
        {
            char current = text[index];
            // CR followed by LF is consumed as one pair by advancing the index an extra step, so
            // the pair yields a single replacement string.
            if (current == '\r' || current == '\n')
            {
                if (current == '\r' && index + 1 < text.Length && text[index + 1] == '\n')
                {
                    index++;
                }

                builder.Append(StringResolver.GetString(-1069169568));
            }
            else if (current == '<')
            {
                builder.Append(StringResolver.GetString(-1069163374));
            }
            else if (current == '>')
            {
                builder.Append(StringResolver.GetString(-1069163345));
            }
            else if (current == '&')
            {
                builder.Append(StringResolver.GetString(-1069169540));
            }
            else if (current == '\t')
            {
                builder.Append(StringResolver.GetString(-1069169656));
            }
            else if (char.IsWhiteSpace(current))
            {
                // Any other whitespace character, such as a form feed, that ends the text is
                // copied unchanged. Elsewhere it starts a run counted together with the ordinary
                // spaces after it.
                if (index == text.Length - 1)
                {
                    builder.Append(current);
                }
                else
                {
                    int next;
                    // The run counts the starting character plus only the ordinary spaces (' ')
                    // after it; any other whitespace ends the run and starts its own run on the
                    // next pass.
                    int runLength = 1;
                    next = index + 1;
                    for (; next < text.Length; next++)
                    {
                        if (text[next] != ' ')
                        {
                            break;
                        }

                        runLength++;
                    }

                    // If the run reaches the end of the text, the index jumps past the end so the
                    // loop stops. Otherwise it stops one short so the loop's increment lands on
                    // the first character after the run.
                    if (next == text.Length)
                    {
                        index = next;
                    }
                    else
                    {
                        index = next - 1;
                    }

                    // A run of one becomes a plain space even when the original character was some
                    // other whitespace. For "a   b", the run at index 1 counts 3 and index becomes
                    // 3, and two repeats of one resolved string are written followed by a single
                    // separator.
                    if (runLength == 1)
                    {
                        builder.Append(' ');
                    }
                    else
                    {
                        builder.Append(StringHelpers.Repeat(StringResolver.GetString(-1069163760), runLength - 1) + StringResolver.GetString(-1069069169));
                    }
                }
            }
            else
            {
                builder.Append(current);
            }
        }

        return StringBuilderPool.Release(builder);
    }

    /// <summary>
    /// Finds occurrences of two resolved prefixes, ignoring case, and extends each over the
    /// following URL characters. The text is rebuilt with every found link replaced by the
    /// serialized markup of a link button, and text with no prefix or no link is returned
    /// unchanged.
    /// </summary>
    internal static string LinkifyText(string text)
    {
        int position;
        System.Collections.Generic.List<TextSpan> prefixes = StringHelpers.FindAllOccurrences(text, System.StringComparison.OrdinalIgnoreCase, new string[]
        {
            StringResolver.GetString(-1069201428), StringResolver.GetString(-1069201410)
        });
        if (prefixes.Count == 0)
        {
            return text;
        }

        // Sorting puts the spans in text order, and the loops below depend on that order to
        // compute limits and to copy the text between links.
        prefixes.Sort();
        System.Collections.Generic.List<TextSpan> links = new System.Collections.Generic.List<TextSpan>(prefixes.Count);
        for (int prefixIndex = 0; prefixIndex < prefixes.Count; prefixIndex++)
        {
            TextSpan prefix = prefixes[prefixIndex];
            // A link may extend only up to the character before the next prefix starts, or to the
            // last character of the text for the final prefix, so links never overlap.
            int limit = prefixIndex == prefixes.Count - 1 ? text.Length - 1 : prefixes[prefixIndex + 1].Start() - 1;
            int length = 0;
            // Scanning starts right after the prefix. The code treats End() as the index of the
            // prefix's last character, which is also why copying later resumes at End()+1.
            position = prefix.End() + 1;
            while (position <= limit)
            {
                bool isUrlChar = IsUrlChar(text[position]);
                // A URL character at the limit closes the link there and includes it. For a prefix
                // at indices 4..10 followed by "ab" at 11..12 as the last characters, the link
                // covers 4..12.
                if (isUrlChar && position == limit)
                {
                    TextSpan link = TextSpan.FromBounds(text, prefix.Start(), position);
                    links.Add(link);
                    break;
                }

                // A non-URL character closes the link just before it if at least one URL character
                // followed the prefix. With none, as when a space follows the prefix, the prefix
                // is not linked.
                if (!isUrlChar || position >= limit)
                {
                    if (!isUrlChar && length > 0)
                    {
                        TextSpan link = TextSpan.FromBounds(text, prefix.Start(), position - 1);
                        links.Add(link);
                        break;
                    }

                    if (!isUrlChar && length == 0)
                    {
                        break;
                    }

                    throw new System.InvalidOperationException(StringResolver.GetString(-1069169635));
                }

                position++;
                length++;
            }
        }

        if (links.Count == 0)
        {
            return text;
        }

        System.Text.StringBuilder builder = StringBuilderPool.AcquireSized(text.Length);
        // Tracks the first character of the source text not yet copied into the output.
        int copiedUpTo = 0;
        for (int linkIndex = 0; linkIndex < links.Count; linkIndex++)
        {
            TextSpan link = links[linkIndex];
            // The text before each link is copied only if some text lies between the previous
            // link's end and this link's start.
            if (link.Start() > 0 && copiedUpTo < link.Start())
            {
                builder.Append(StringHelpers.SubstringRange(text, copiedUpTo, link.Start(), true, false, true));
            }

            // Each link is serialized as a button whose label and visible text are both the
            // matched span, using the same button type as attribute-value links in
            // BuildHighlightedDocument.
            ButtonElement2 anchor = new ButtonElement2();
            anchor.Label(link.Value());
            anchor.ButtonType(AttributeValueKind.Second);
            anchor.Append(link.Value());
            string markup = anchor.Serialize(new FormatOptions());
            builder.Append(markup);
            copiedUpTo = link.End() + 1;
        }

        // Copies whatever follows the last link.
        if (copiedUpTo < text.Length)
        {
            StringBuilderExtensions.AppendFrom(builder, text, copiedUpTo);
        }

        return builder.ToString();
    }

    /// <summary>
    /// Returns true when the character equals one of the first 84 characters of a resolved string;
    /// this is a linear scan on every call.
    /// </summary>
    private static bool IsUrlChar(char value)
    {
        for (int index = 0; index < 84; index++)
        {
            char allowed = StringResolver.GetString(-1069168670)[index];
            if (value == allowed)
            {
                return true;
            }
        }

        return false;
    }
}

/// <summary>
/// Mutable pair of integer offsets exposed to KeyProvider consumers under the constant key code
/// returned below.
/// </summary>
internal sealed class OffsetRange : KeyProvider
{
    private int startOffset;
    private int endOffset;
    public OffsetRange()
    {
    }

    public int GetStartOffset()
    {
        return this.startOffset;
    }

    public void SetStartOffset(int value)
    {
        this.startOffset = value;
    }

    public int GetEndOffset()
    {
        return this.endOffset;
    }

    public void SetEndOffset(int value)
    {
        this.endOffset = value;
    }

    public override byte GetKeyCode()
    {
        return 4;
    }
}

/// <summary>
/// Product descriptor with a private constructor, reachable only through GetInstance2, which always
/// returns the same instance.
/// </summary>
internal sealed class DefaultFormat : ProductInfo
{
    private DefaultFormat()
    {
    }

    /// <summary>
    /// The instance lives in a nested class with an explicit static constructor, so it is created
    /// on the first call here and not when DefaultFormat is first touched.
    /// </summary>
    public static DefaultFormat GetInstance2()
    {
        return InstanceHolder.Instance;
    }

    public override string Version()
    {
        return StringResolver.GetString(-1069077447);
    }

    public override string GetProductName()
    {
        return StringResolver.GetString(-1069076536);
    }

    public override string GetPlatform()
    {
        return StringResolver.GetString(-1069076539);
    }

    /// <summary>
    /// FullProductName comes from the ProductInfo base and is placed into a resolved format string.
    /// </summary>
    public string ToFormattedString()
    {
        return string.Format(StringResolver.GetString(-1069076498), this.FullProductName());
    }

    private static class InstanceHolder
    {
        internal static readonly DefaultFormat Instance;
        static InstanceHolder()
        {
            Instance = new DefaultFormat();
        }
    }
}

/// <summary>
/// Two-valued selector part wrapping one byte; equality and hashing use only that byte, and
/// default(ToggleState2) equals Off.
/// </summary>
internal struct ToggleState2 : IKindCode, ISelectorPart, System.IEquatable<ISelectorPart>, System.IEquatable<ToggleState2>
{
    private readonly byte value;
    private ToggleState2(byte value)
    {
        this.value = value;
    }

    internal static readonly ToggleState2 Off = new ToggleState2(0);
    internal static readonly ToggleState2 On = new ToggleState2(1);
    /// <summary>
    /// The prefix is a fixed resolved string followed by the current suffix, so it changes with the
    /// state as well.
    /// </summary>
    public string GetPrefix()
    {
        return StringResolver.GetString(-1069046729) + GetSuffix();
    }

    /// <summary>
    /// Any non-zero byte selects the first string, although only 0 and 1 are created by the static
    /// fields.
    /// </summary>
    public string GetSuffix()
    {
        if (value != 0)
        {
            return StringResolver.GetString(-1069045797);
        }

        return StringResolver.GetString(-1069045781);
    }

    public bool Equals(ToggleState2 other)
    {
        return value == other.value;
    }

    /// <summary>
    /// Only another ToggleState2 can compare equal; any other ISelectorPart gives false.
    /// </summary>
    public bool Equals(ISelectorPart other)
    {
        return other is ToggleState2 && this.Equals((ToggleState2)other);
    }

    public override bool Equals(object obj)
    {
        if (obj == null)
        {
            return false;
        }

        return obj is ToggleState2 && this.Equals((ToggleState2)obj);
    }

    public override int GetHashCode()
    {
        return value.GetHashCode();
    }
}

/// <summary>
/// Four bytes overlaid on one uint through explicit field offsets, so writing either view changes
/// the other. Comparison, equality, hashing and addition all act on the packed uint.
/// </summary>
[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Explicit, Pack = 1, CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
internal struct PackedBytes : System.IEquatable<PackedBytes>, System.IComparable<PackedBytes>
{
    [System.Runtime.InteropServices.FieldOffset(0)]
    private readonly byte byte0;
    [System.Runtime.InteropServices.FieldOffset(1)]
    private readonly byte byte1;
    [System.Runtime.InteropServices.FieldOffset(2)]
    private readonly byte byte2;
    [System.Runtime.InteropServices.FieldOffset(3)]
    private readonly byte byte3;
    [System.Runtime.InteropServices.FieldOffset(0)]
    private readonly uint packed;
    /// <summary>
    /// The bytes are zeroed first and the packed value written last; the reverse order would clear
    /// the value just stored, since the fields share memory.
    /// </summary>
    public PackedBytes(uint value)
    {
        byte0 = 0;
        byte3 = byte2 = byte1 = 0;
        packed = value;
    }

    /// <summary>
    /// Here the packed value is cleared first and the bytes are written after it, so the individual
    /// bytes survive.
    /// </summary>
    public PackedBytes(byte value3, byte value2, byte value1, byte value0)
    {
        packed = 0u;
        byte3 = value3;
        byte2 = value2;
        byte1 = value1;
        byte0 = value0;
    }

    public static readonly PackedBytes Zero = new PackedBytes(0u);
    /// <summary>
    /// Which packed value this has depends on the machine's byte order. On little-endian hardware
    /// byte0 is the low byte, so this is 1 and Byte3Unit is 0x01000000.
    /// </summary>
    public static readonly PackedBytes Byte0Unit = new PackedBytes((byte)0, (byte)0, (byte)0, (byte)1);
    public static readonly PackedBytes Byte1Unit = new PackedBytes((byte)0, (byte)0, (byte)1, (byte)0);
    public static readonly PackedBytes Byte2Unit = new PackedBytes((byte)0, (byte)1, (byte)0, (byte)0);
    public static readonly PackedBytes Byte3Unit = new PackedBytes((byte)1, (byte)0, (byte)0, (byte)0);
    public byte GetByte0()
    {
        return byte0;
    }

    public byte GetByte1()
    {
        return byte1;
    }

    public byte GetByte2()
    {
        return byte2;
    }

    public byte GetByte3()
    {
        return byte3;
    }

    internal uint GetPackedValue()
    {
        return packed;
    }

    /// <summary>
    /// Adds the packed values, so a byte that passes 255 carries into the next byte. For example,
    /// byte0 255 plus Byte0Unit gives byte0 0 with byte1 raised by one, and the top carry wraps in
    /// the default unchecked context.
    /// </summary>
    public static PackedBytes operator +(PackedBytes left, PackedBytes right)
    {
        return new PackedBytes(left.packed + right.packed);
    }

    public static bool operator ==(PackedBytes left, PackedBytes right)
    {
        return left.packed == right.packed;
    }

    public static bool operator >(PackedBytes left, PackedBytes right)
    {
        return left.packed > right.packed;
    }

    public static bool operator >=(PackedBytes left, PackedBytes right)
    {
        return left.packed >= right.packed;
    }

    public static bool operator <(PackedBytes left, PackedBytes right)
    {
        return left.packed < right.packed;
    }

    public static bool operator <=(PackedBytes left, PackedBytes right)
    {
        return left.packed <= right.packed;
    }

    public static bool operator !=(PackedBytes left, PackedBytes right)
    {
        return !(left.packed == right.packed);
    }

    public bool Equals(PackedBytes other)
    {
        return packed == other.packed;
    }

    public override bool Equals(object obj)
    {
        return obj is PackedBytes && this.Equals((PackedBytes)obj);
    }

    /// <summary>
    /// Reinterprets the uint as an int, so values above int.MaxValue give negative hash codes.
    /// </summary>
    public override int GetHashCode()
    {
        return (int)packed;
    }

    /// <summary>
    /// Orders by the packed value: -1 when less than, 1 when greater, 0 when equal.
    /// </summary>
    public int CompareTo(PackedBytes other)
    {
        if (!(this == other))
        {
            if (!(this > other))
            {
                return -1;
            }

            return 1;
        }

        return 0;
    }

    /// <summary>
    /// The bytes are passed from byte3 down to byte0, the most significant first on little-endian
    /// hardware.
    /// </summary>
    public override string ToString()
    {
        return string.Format(StringResolver.GetString(-1069113504), new object[]
        {
            byte3, byte2, byte1, byte0
        });
    }
}

/// <summary>
/// CSS letter-spacing value held as a state byte plus a length: 0 is unset, 1 means a length is
/// present, and 2 to 4 are the Normal, Inherit and Initial keywords.
/// </summary>
internal struct LetterSpacing : IOptionalValue, IStringSerializable, System.IEquatable<IOptionalValue>, System.IEquatable<LetterSpacing>
{
    public const string Name = "letter-spacing";
    private readonly byte state;
    private readonly GalnoRas.Editor.HtmlCss.Css.DataTypes.Length length;
    private LetterSpacing(byte state)
    {
        this.state = state;
        // Non-length states keep a default length, so two keyword values compare equal by state
        // alone.
        length = default(GalnoRas.Editor.HtmlCss.Css.DataTypes.Length);
    }

    private LetterSpacing(GalnoRas.Editor.HtmlCss.Css.DataTypes.Length length)
    {
        state = 1;
        this.length = length;
    }

    /// <summary>
    /// default(LetterSpacing) has state 0 and therefore equals Unset.
    /// </summary>
    public static readonly LetterSpacing Unset = new LetterSpacing((byte)0);
    public static readonly LetterSpacing Normal = new LetterSpacing((byte)2);
    public static readonly LetterSpacing Inherit = new LetterSpacing((byte)3);
    public static readonly LetterSpacing Initial = new LetterSpacing((byte)4);
    public string GetPropertyName()
    {
        return StringResolver.GetString(-1069137347);
    }

    public bool IsSerializable()
    {
        return true;
    }

    /// <summary>
    /// Every instance reports the same value kind, whatever its state.
    /// </summary>
    public ValueKind GetValueKind()
    {
        return ValueKind.Inherited;
    }

    public bool IsDefault
    {
        get
        {
            return state == 0;
        }
    }

    /// <summary>
    /// True only for states 2, 3 and 4.
    /// </summary>
    public bool IsKeyword()
    {
        return state >= 2 && !(state > 4);
    }

    public bool HasLength()
    {
        return state == 1;
    }

    /// <summary>
    /// Reading the length of any non-length state throws rather than returning the stored default.
    /// </summary>
    public GalnoRas.Editor.HtmlCss.Css.DataTypes.Length GetLength()
    {
        if (this.HasLength())
        {
            return length;
        }

        throw new System.InvalidOperationException(StringResolver.GetString(-1069108469));
    }

    /// <summary>
    /// States outside 0 to 4 cannot come from the shown constructors; the default case throws with
    /// the state number in its message.
    /// </summary>
    public string GetValueText()
    {
        switch (state)
        {
            case 0:
                return StringResolver.GetString(-1069146214);
            case 1:
                return length.SerializeDefault();
            case 2:
                return StringResolver.GetString(-1069031508);
            case 3:
                return StringResolver.GetString(-1069031580);
            case 4:
                return StringResolver.GetString(-1069031620);
            default:
                throw new System.InvalidOperationException(string.Format(StringResolver.GetString(-1069114007), (object)state));
        }
    }

    public string Serialize(ISerializationOptions options)
    {
        return MarkupWriter.SerializeAttribute(StringResolver.GetString(-1069137347), this.GetValueText(), options);
    }

    public void SerializeTo(ISerializationOptions options, System.IO.TextWriter writer)
    {
        MarkupWriter.WriteAttribute(StringResolver.GetString(-1069137347), this.GetValueText(), options, writer);
    }

    /// <summary>
    /// The state and the length are both compared. The hash code below uses only the state, which
    /// stays consistent because equal values always share a state.
    /// </summary>
    public bool Equals(LetterSpacing other)
    {
        return state == other.state && length == other.length;
    }

    /// <summary>
    /// The interface comparison boxes this value and goes through Equals(object), so only another
    /// LetterSpacing can match.
    /// </summary>
    bool System.IEquatable<IOptionalValue>.Equals(IOptionalValue other)
    {
        return this.Equals((object)other);
    }

    public override bool Equals(object obj)
    {
        if (ValueValidator2.IsNull(obj))
        {
            return false;
        }

        return obj is LetterSpacing && this.Equals((LetterSpacing)obj);
    }

    public override int GetHashCode()
    {
        return state.GetHashCode();
    }

    public static bool operator ==(LetterSpacing left, LetterSpacing right)
    {
        return left.Equals(right);
    }

    public static bool operator !=(LetterSpacing left, LetterSpacing right)
    {
        return !left.Equals(right);
    }

    /// <summary>
    /// Rejects a length whose unit is the enum's default value, and any percentage, with an
    /// ArgumentException; every other unit is stored with state 1.
    /// </summary>
    public static LetterSpacing FromLength(GalnoRas.Editor.HtmlCss.Css.DataTypes.Length value)
    {
        if (value.UnitType == default(GalnoRas.Editor.HtmlCss.Css.DataTypes.Length.Unit))
        {
            throw new System.ArgumentException(StringResolver.GetString(-1069108425), StringResolver.GetString(-1069108492));
        }

        if (value.UnitType == GalnoRas.Editor.HtmlCss.Css.DataTypes.Length.Unit.Percent)
        {
            throw new System.ArgumentException(StringResolver.GetString(-1069108607), StringResolver.GetString(-1069108668));
        }

        return new LetterSpacing(value);
    }
}

/// <summary>
/// Attribute with a fixed key and one of four resolved values selected by a byte from 0 to 3;
/// BuildHighlightedDocument uses Second as the button type of generated links.
/// </summary>
internal struct AttributeValueKind : INamedValue, IStringSerializable, System.IEquatable<INamedValue>, System.IEquatable<AttributeValueKind>
{
    private readonly byte kind;
    private AttributeValueKind(byte kind)
    {
        this.kind = kind;
    }

    public static readonly AttributeValueKind First = new AttributeValueKind(0);
    public static readonly AttributeValueKind Second = new AttributeValueKind(1);
    public static readonly AttributeValueKind Third = new AttributeValueKind(2);
    public static readonly AttributeValueKind Fourth = new AttributeValueKind(3);
    public string GetKey()
    {
        return StringResolver.GetString(-1069100045);
    }

    /// <summary>
    /// Maps each of the four kinds to its resolved string; ParseOrNull compares input against the
    /// same four strings, so a value's text parses back to the same kind.
    /// </summary>
    public string GetValue()
    {
        switch (kind)
        {
            case 0:
                return StringResolver.GetString(-1069102913);
            case 1:
                return StringResolver.GetString(-1069103029);
            case 2:
                return StringResolver.GetString(-1069103034);
            case 3:
                return StringResolver.GetString(-1069103024);
            default:
                throw new System.InvalidOperationException(string.Format(StringResolver.GetString(-1069114007), (object)kind));
        }
    }

    /// <summary>
    /// Writes the key, the separator, the quote, the value and the quote with no escaping of the
    /// value.
    /// </summary>
    public void SerializeTo(ISerializationOptions options, System.IO.TextWriter writer)
    {
        writer.Write(this.GetKey());
        writer.Write(StringResolver.GetString(-1069097833));
        // The quote character is the numeric value of the options' quote-type enum cast to char,
        // so that enum's underlying values must be character codes.
        writer.Write((char)(int)options.GetQuoteType());
        writer.Write(this.GetValue());
        writer.Write((char)(int)options.GetQuoteType());
    }

    /// <summary>
    /// Formats the same parts as SerializeTo through one resolved format string, passing the quote
    /// character once.
    /// </summary>
    public string Serialize(ISerializationOptions options)
    {
        return string.Format(StringResolver.GetString(-1069097843), (object)this.GetKey(), (char)(int)options.GetQuoteType(), (object)this.GetValue());
    }

    /// <summary>
    /// Exposes the raw kind byte, from 0 for First to 3 for Fourth.
    /// </summary>
    public static explicit operator byte(AttributeValueKind value)
    {
        return value.kind;
    }

    public bool Equals(AttributeValueKind other)
    {
        return kind == other.kind;
    }

    public override bool Equals(object obj)
    {
        if (obj == null)
        {
            return false;
        }

        return obj is AttributeValueKind && this.Equals((AttributeValueKind)obj);
    }

    bool System.IEquatable<INamedValue>.Equals(INamedValue other)
    {
        return other is AttributeValueKind && this.Equals((AttributeValueKind)other);
    }

    public override int GetHashCode()
    {
        return kind.GetHashCode();
    }

    public static bool operator ==(AttributeValueKind left, AttributeValueKind right)
    {
        return left.Equals(right);
    }

    public static bool operator !=(AttributeValueKind left, AttributeValueKind right)
    {
        return !left.Equals(right);
    }

    /// <summary>
    /// Returns null for null, empty or blank input and for any text that does not match one of the
    /// four value strings.
    /// </summary>
    public static AttributeValueKind? ParseOrNull(string text)
    {
        if (StringHelpers.IsBlank(text))
        {
            return default(AttributeValueKind?);
        }

        string trimmed = text.Trim();
        // Input is trimmed and compared ignoring case, so surrounding spaces or a different letter
        // case still match.
        if (StringResolver.GetString(-1069102913).Equals(trimmed, System.StringComparison.OrdinalIgnoreCase))
        {
            return new AttributeValueKind?(First);
        }

        if (StringResolver.GetString(-1069103029).Equals(trimmed, System.StringComparison.OrdinalIgnoreCase))
        {
            return new AttributeValueKind?(Second);
        }

        if (StringResolver.GetString(-1069103034).Equals(trimmed, System.StringComparison.OrdinalIgnoreCase))
        {
            return new AttributeValueKind?(Third);
        }

        if (StringResolver.GetString(-1069103024).Equals(trimmed, System.StringComparison.OrdinalIgnoreCase))
        {
            return new AttributeValueKind?(Fourth);
        }

        return default(AttributeValueKind?);
    }
}
