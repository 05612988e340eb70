/*
 * Turns an HTML string into a flat, doubly linked list of nodes (text runs, start, end and
 * self-closing tags, and special nodes opened by '!' or '?') in one character-by-character pass,
 * then optionally rewrites the list. ParseDocument moves between three states: reading a tag name,
 * reading attributes, and reading content between tags. Each new node is linked to the one before
 * it, and text runs are emitted only when the next '<' arrives or at the end. After the scan,
 * ParseOptions decide whether NamespacedElement nodes and StyleElement-to-BoxNode runs are
 * removed, merging any text that then touches. They also decide whether matching element ranges
 * are folded into single SvgResource or CustomIdentifier nodes. FindStartTagByName locates one
 * start tag without building the list.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using GalnoRas.Editor.HtmlCss.Resources.Images.Vector;

internal static partial class HtmlTreeParser
{
    /// <summary>
    /// Searches from startIndex, ignoring case, for a resolved prefix followed by tagName, and
    /// builds a standalone start-tag node with no previous node. If no '&gt;' closes the tag, the
    /// span runs to the last character and the tag is flagged unclosed.
    /// </summary>
    internal static CssDeclaration FindStartTagByName(string html, int startIndex, string tagName)
    {
        if(StringHelpers.IsBlank(html))
        {
            throw new ArgumentException(string.Format(StringResolver.Resolve(-1069073051), StringResolver.Resolve(-1069211109)), StringResolver.Resolve(-1069211096));
        }

        if(startIndex < 0)
        {
            throw new ArgumentOutOfRangeException(StringResolver.Resolve(-1069211099), startIndex, StringResolver.Resolve(-1069211086));
        }

        if(startIndex >= html.Length)
        {
            throw new ArgumentOutOfRangeException(StringResolver.Resolve(-1069210121), startIndex, string.Format(StringResolver.Resolve(-1069210228), startIndex, html.Length));
        }

        // The name is validated first; the validator's message is appended to the exception text.
        KeyValuePair<bool, string> validation = IdentifierValidator.ValidateName(tagName);
        if(!validation.Key)
        {
            throw new ArgumentException(StringResolver.Resolve(-1069210263) + validation.Value, StringResolver.Resolve(-1069210365));
        }

        int tagStart = html.IndexOf(StringResolver.Resolve(-1069210344) + tagName, startIndex, StringComparison.OrdinalIgnoreCase);
        if(tagStart < 0)
        {
            return null;
        }

        // Treats the prefix as one character. For a match at index 10 with a four-letter name,
        // attributes are read from index 15.
        int nameEnd = tagStart + 1 + tagName.Length;
        AttributeCollection attributes = AttributeCollection.ParseAttributes(html, nameEnd, true);
        // When attributes were parsed, the search for '>' starts just past their span rather than
        // right after the name.
        int tagEnd = attributes == null ? html.IndexOf('>', nameEnd) : html.IndexOf('>', attributes.GetParent().End() + 1);
        bool isUnclosed = false;
        if(tagEnd < 0)
        {
            tagEnd = html.Length - 1;
            isUnclosed = true;
        }

        // A '/' immediately before the chosen end marks the tag self-closing. For an unclosed tag,
        // this looks at the string's second-last character.
        bool isSelfClosing = html[tagEnd - 1] == '/';
        return new CssDeclaration(TextSpan.Between(html, tagStart, tagEnd), null, tagName, isUnclosed, isSelfClosing, attributes);
    }

    /// <summary>
    /// Builds the node list from startIndex onward in one pass, then applies the removal and
    /// collapsing steps that the options enable. Malformed markup throws InvalidOperationException.
    /// Examples are a '&gt;' in text, '&lt;' directly after '&lt;', a '/' that is neither at the
    /// start of a name nor before '&gt;', and an illegal character in a tag name.
    /// </summary>
    internal static LinkedNodeList ParseDocument(string html, int startIndex, HtmlTreeParser.ParseOptions options)
    {
        if(options == null)
        {
            throw new ArgumentNullException(StringResolver.Resolve(-1069210352));
        }

        if(StringHelpers.IsBlank(html))
        {
            throw new ArgumentException(string.Format(StringResolver.Resolve(-1069073051), StringResolver.Resolve(-1069211109)), StringResolver.Resolve(-1069210323));
        }

        if(startIndex < 0)
        {
            throw new ArgumentOutOfRangeException(StringResolver.Resolve(-1069210310), startIndex, StringResolver.Resolve(-1069211086));
        }

        if(startIndex >= html.Length)
        {
            throw new ArgumentOutOfRangeException(StringResolver.Resolve(-1069210313), startIndex, string.Format(StringResolver.Resolve(-1069210228), startIndex, html.Length));
        }

        LinkedNodeList nodes;
        HtmlNode2 lastNode = null;
        // With no '<' at all, the whole remainder becomes one text node and no scanning happens.
        int firstTag = html.IndexOf('<', startIndex);
        if(firstTag < 0)
        {
            lastNode = new TextToken(TextSpan.ToEnd(html, startIndex), null);
            nodes = new LinkedNodeList(lastNode);
            return nodes;
        }

        int scanStart;
        // Text before the first tag becomes the first node. In both branches scanning starts one
        // past that '<', so the loop always begins in the TagName state.
        if(firstTag > startIndex)
        {
            lastNode = new TextToken(TextSpan.Between(html, startIndex, firstTag - 1), null);
            nodes = new LinkedNodeList(lastNode);
            scanStart = firstTag + 1;
        }
        else
        {
            nodes = new LinkedNodeList();
            scanStart = startIndex + 1;
        }

        HtmlTreeParser.ParserState state = HtmlTreeParser.ParserState.TagName;
        HtmlTreeParser.TagKind tagKind = HtmlTreeParser.TagKind.StartTag;
        // tagName collects the current tag's name. text only needs to be non-empty to show that
        // content has been seen since the last tag, because text node spans are cut from the
        // source by index.
        StringBuilder tagName = StringBuilderPool.AcquireSized(10);
        StringBuilder text = StringBuilderPool.AcquireSized(10);
        // tagStart is the index of the current tag's '<'. lastTagEnd is the last index belonging
        // to a finished node, -1 before any, and content text always starts at lastTagEnd + 1.
        int tagStart = scanStart - 1;
        int lastTagEnd = -1;
        AttributeCollection attributes = null;
        for(int index = scanStart; index < html.Length; index++)
        {
            char current = html[index];
            if(state == HtmlTreeParser.ParserState.TagName)
            {
                // At the first character of a name, '!' and '?' hand off to the special-node and
                // declaration parsers, which receive the index of the preceding '<'.
                if(tagName.Length == 0)
                {
                    if(current == '!')
                    {
                        HtmlNode2 specialNode = ParseSpecialNode(html, index - 1);
                        // A null result means the text after '!' matched none of the known forms;
                        // scanning stops and the rest of the input produces no nodes.
                        if(specialNode == null)
                        {
                            break;
                        }

                        // A node that runs to the end of the input is the last thing in the
                        // string, so it is added and the scan ends.
                        if(specialNode.GetSpan().EndsAtEnd())
                        {
                            nodes.AddLast(specialNode);
                            break;
                        }

                        // Jumps to the node's last index, so the loop increment resumes just after
                        // it, in the Content state.
                        index = specialNode.GetSpan().End();
                        nodes.AddLast(specialNode);
                        lastNode = specialNode;
                        lastTagEnd = index;
                        state = HtmlTreeParser.ParserState.Content;
                    }
                    else if(current == '?')
                    {
                        EncodedFileInfo declaration = ParseXmlDeclaration(html, index - 1);
                        if(declaration == null)
                        {
                            break;
                        }

                        if(declaration.GetSpan().EndsAtEnd())
                        {
                            nodes.AddLast(declaration);
                            break;
                        }

                        index = declaration.GetSpan().End();
                        nodes.AddLast(declaration);
                        lastNode = declaration;
                        lastTagEnd = index;
                        state = HtmlTreeParser.ParserState.Content;
                    }
                    else if(current == '/')
                    {
                        // '/' is accepted only directly after '<', where it makes the tag an end
                        // tag.
                        if(tagStart == index - 1)
                        {
                            tagKind = HtmlTreeParser.TagKind.EndTag;
                        }
                        else
                        {
                            throw new InvalidOperationException(string.Format(StringResolver.Resolve(-1069210420), tagName, index));
                        }
                    }
                    else if(current == '>')
                    {
                        throw new InvalidOperationException(StringResolver.Resolve(-1069210476));
                    }
                    else if(current == '<')
                    {
                        throw new InvalidOperationException(string.Format(StringResolver.Resolve(-1069210557), index));
                    }
                    else if(IdentifierValidator.IsNameCharacter(current, true))
                    {
                        tagName.Append(current);
                        // Resets the kind to StartTag unless the name follows '/'. tagKind
                        // survives between tags, so without this reset an EndTag or SelfClosingTag
                        // would carry over to the next tag.
                        if(html[index - 1] != '/')
                        {
                            tagKind = HtmlTreeParser.TagKind.StartTag;
                        }
                    }
                    else
                    {
                        throw new InvalidOperationException(string.Format(StringResolver.Resolve(-1069210604), current, (int)current, index, GetContext(html, index)));
                    }
                }
                else if(current == '<')
                {
                    // A '<' inside a tag name ends that tag without '>'. The tag is stored as
                    // unclosed with no attributes, and a new tag starts at this '<'.
                    attributes = null;
                    lastTagEnd = index - 1;
                    NamedCssValue2 unclosedTag = CreateTagNode(html, tagStart, lastTagEnd, tagName, tagKind, lastNode, true, attributes);
                    tagStart = index;
                    lastNode = unclosedTag;
                    nodes.AddLast(unclosedTag);
                    state = HtmlTreeParser.ParserState.TagName;
                }
                else if(current == '>')
                {
                    state = HtmlTreeParser.ParserState.Content;
                    lastTagEnd = index;
                    NamedCssValue2 tag = CreateTagNode(html, tagStart, lastTagEnd, tagName, tagKind, lastNode, false, attributes);
                    attributes = null;
                    lastNode = tag;
                    nodes.AddLast(tag);
                    // After a start tag whose name matches either of two resolved names,
                    // ReadRawText takes the content up to the matching closing tag as raw text
                    // instead of scanning it as markup. A return of 0 means no closing tag was
                    // found and the remainder was already added as text.
                    if(options.HandleRawText() && tagKind == HtmlTreeParser.TagKind.StartTag)
                    {
                        if(tag.GetIdentifier().Equals(StringResolver.Resolve(-1069091178), StringComparison.OrdinalIgnoreCase))
                        {
                            index = ReadRawText(StringResolver.Resolve(-1069091178), index, html, lastTagEnd, lastNode, nodes, text);
                            if(index == 0)
                            {
                                break;
                            }
                        }

                        if(tag.GetIdentifier().Equals(StringResolver.Resolve(-1069087677), StringComparison.OrdinalIgnoreCase))
                        {
                            index = ReadRawText(StringResolver.Resolve(-1069087677), index, html, lastTagEnd, lastNode, nodes, text);
                            if(index == 0)
                            {
                                break;
                            }
                        }
                    }
                }
                else if(current == '/')
                {
                    // A '/' as the very last character leaves an unclosed tag and ends the scan.
                    if(index + 1 >= html.Length)
                    {
                        nodes.AddLast(CreateTagNode(html, tagStart, index, tagName, tagKind, lastNode, true, attributes));
                        break;
                    }

                    // Otherwise '/' must be followed directly by '>'. The pair closes a
                    // self-closing tag, and the increment skips the '>' so the loop resumes after
                    // it.
                    if(html[index + 1] != '>')
                    {
                        throw new InvalidOperationException(string.Format(StringResolver.Resolve(-1069209684), index, tagName));
                    }

                    tagKind = HtmlTreeParser.TagKind.SelfClosingTag;
                    index++;
                    lastTagEnd = index;
                    NamedCssValue2 selfClosingTag = CreateTagNode(html, tagStart, lastTagEnd, tagName, tagKind, lastNode, false, attributes);
                    attributes = null;
                    state = HtmlTreeParser.ParserState.Content;
                    lastNode = selfClosingTag;
                    nodes.AddLast(selfClosingTag);
                }
                else if(IdentifierValidator.IsNameCharacter(current, false))
                {
                    tagName.Append(current);
                }
                else if(char.IsWhiteSpace(current))
                {
                    // Whitespace after the name switches to attribute reading.
                    state = HtmlTreeParser.ParserState.Attributes;
                    attributes = null;
                }
                else
                {
                    throw new InvalidOperationException(string.Format(StringResolver.Resolve(-1069209846), current, tagName));
                }
            }
            else if(state == HtmlTreeParser.ParserState.Attributes)
            {
                if(char.IsWhiteSpace(current))
                {
                    continue;
                }

                if(current == '>')
                {
                    state = HtmlTreeParser.ParserState.Content;
                    lastTagEnd = index;
                    NamedCssValue2 tag = CreateTagNode(html, tagStart, lastTagEnd, tagName, tagKind, lastNode, false, attributes);
                    lastNode = tag;
                    nodes.AddLast(tag);
                    if(options.HandleRawText() && tagKind == HtmlTreeParser.TagKind.StartTag)
                    {
                        if(tag.GetIdentifier().Equals(StringResolver.Resolve(-1069091178), StringComparison.OrdinalIgnoreCase))
                        {
                            index = ReadRawText(StringResolver.Resolve(-1069091178), index, html, lastTagEnd, lastNode, nodes, text);
                            if(index == 0)
                            {
                                break;
                            }
                        }

                        if(tag.GetIdentifier().Equals(StringResolver.Resolve(-1069087677), StringComparison.OrdinalIgnoreCase))
                        {
                            index = ReadRawText(StringResolver.Resolve(-1069087677), index, html, lastTagEnd, lastNode, nodes, text);
                            if(index == 0)
                            {
                                break;
                            }
                        }
                    }
                }
                else if(current == '/')
                {
                    // Steps back so the next iteration sees this '/' in the TagName state. Because
                    // tagName is non-empty there, the self-closing branch handles it.
                    state = HtmlTreeParser.ParserState.TagName;
                    index--;
                }
                else
                {
                    // AttributeCollection reads the attribute list starting here. index then jumps
                    // to the list's end, so the loop continues after it and the next '>' or '/' is
                    // seen in this state.
                    attributes = AttributeCollection.ParseAttributes(html, index, options.StrictAttributes());
                    if(attributes == null)
                    {
                        throw new InvalidOperationException(StringResolver.Resolve(-1069209793));
                    }

                    // Attributes that reach the end of the input end the scan. The tag is emitted
                    // with the collection's flag as its unclosed value.
                    if(attributes.GetParent().EndsAtEnd())
                    {
                        NamedCssValue2 truncatedTag = CreateTagNode(html, tagStart, attributes.GetParent().End(), tagName, tagKind, lastNode, attributes.GetParentFlag(), attributes);
                        nodes.AddLast(truncatedTag);
                        break;
                    }

                    index = attributes.GetParent().End();
                }
            }
            else if(state == HtmlTreeParser.ParserState.Content)
            {
                if(current == '<')
                {
                    attributes = null;
                    // Text is emitted only if characters were seen since the last node ended, so
                    // adjacent tags never produce an empty text node. The span runs from
                    // lastTagEnd + 1 to just before this '<'.
                    if(text.Length > 0)
                    {
                        TextToken textNode = new TextToken(TextSpan.Between(html, lastTagEnd + 1, index - 1), lastNode);
                        nodes.AddLast(textNode);
                        lastNode = textNode;
                        StringBuilderHelper.Clear(text);
                    }

                    tagStart = index;
                    state = HtmlTreeParser.ParserState.TagName;
                }
                else if(current == '>')
                {
                    // A stray '>' in content is an error. The message includes up to 40 characters
                    // around it.
                    throw new InvalidOperationException(string.Format(StringResolver.Resolve(-1069209956), index, GetContext(html, index)));
                }
                else
                {
                    text.Append(current);
                }
            }
        }

        StringBuilderPool.Release(tagName);
        // Content after the last node that never reached another '<' is flushed as a final text
        // node running to the end of the string.
        if(!StringBuilderHelper.IsNullOrEmpty(text))
        {
            TextToken trailingText = new TextToken(TextSpan.ToEnd(html, lastTagEnd + 1), lastNode);
            nodes.AddLast(trailingText);
        }

        StringBuilderPool.Release(text);
        if(options.RemoveNamespacedElements() || options.RemoveStyleBlocks())
        {
            // Walks the list once. After each removal, any text nodes left touching are merged,
            // and the walk resumes after the merged node so it is not visited again.
            HtmlNode2 node = nodes.First();
            while(node != null)
            {
                if(options.RemoveNamespacedElements() && node is NamespacedElement)
                {
                    HtmlNode2 previous = node.GetPrevious();
                    HtmlNode2 next = node.GetNext();
                    nodes.Remove(node);
                    TextToken merged = MergeTextTokens(nodes, previous, next);
                    node = merged != null ? merged.GetNext() : next;
                    continue;
                }

                // A StyleElement starts a run that ends at the next BoxNode. Both ends and every
                // node between them are removed.
                StyleElement blockStart = options.RemoveStyleBlocks() ? node as StyleElement : null;
                if(blockStart == null)
                {
                    node = node.GetNext();
                    continue;
                }

                BoxNode blockEnd = null;
                for(HtmlNode2 candidate = node.GetNext(); candidate != null; candidate = candidate.GetNext())
                {
                    blockEnd = candidate as BoxNode;
                    if(blockEnd != null)
                    {
                        break;
                    }
                }

                // With no BoxNode after it, nodes.RemoveBefore is applied at this node and the
                // list is returned at once, so the collapse step below is skipped for this input.
                if(blockEnd == null)
                {
                    nodes.RemoveBefore(node, true);
                    return nodes;
                }

                // The walk resumes after the BoxNode. If that node was merged away below, it
                // resumes after the merged text instead.
                node = blockEnd.GetNext();
                HtmlNode2 before = blockStart.GetPrevious();
                HtmlNode2 after = blockEnd.GetNext();
                HtmlNode2 removed = blockStart;
                while(removed != blockEnd)
                {
                    HtmlNode2 following = removed.GetNext();
                    nodes.Remove(removed);
                    removed = following;
                }

                nodes.Remove(blockEnd);
                TextToken joined = MergeTextTokens(nodes, before, after);
                if(joined != null)
                {
                    node = joined.GetNext();
                }
            }
        }

        if(options.CollapseSvg() || options.CollapseCustomElements())
        {
            // svgCount numbers the collapsed images in document order and is formatted into each
            // image's name.
            int svgCount = 0;
            StringBuilder svgMarkup = StringBuilderPool.Acquire();
            StringBuilder customMarkup = StringBuilderPool.Acquire();
            HtmlNode2 node = nodes.First();
            while(node != null)
            {
                if(options.CollapseSvg())
                {
                    CssDeclaration svgStart = node as CssDeclaration;
                    if(svgStart != null && string.Equals(svgStart.GetIdentifier(), StringResolver.Resolve(-1069087481), StringComparison.OrdinalIgnoreCase))
                    {
                        // depth counts nested start and end tags with the same resolved name. For
                        // start, start, end, end it goes 1, 2, 1, 0, so the range ends at the
                        // outer end tag and inner stops one node past it.
                        int depth = 1;
                        svgMarkup.Append(svgStart.GetSpan().Value());
                        HtmlNode2 inner = svgStart.GetNext();
                        for(; inner != null && depth != 0; inner = inner.GetNext())
                        {
                            CssDeclaration nestedStart = inner as CssDeclaration;
                            if(nestedStart != null && string.Equals(nestedStart.GetIdentifier(), StringResolver.Resolve(-1069087481), StringComparison.OrdinalIgnoreCase))
                            {
                                depth++;
                            }
                            else
                            {
                                DeclarationItem nestedEnd = inner as DeclarationItem;
                                if(nestedEnd != null && string.Equals(nestedEnd.GetIdentifier(), StringResolver.Resolve(-1069087481), StringComparison.OrdinalIgnoreCase))
                                {
                                    depth--;
                                }
                            }

                            svgMarkup.Append(inner.GetSpan().Value());
                        }

                        svgCount++;
                        // If the list ran out before depth reached 0, the last node closes the
                        // range.
                        HtmlNode2 svgEnd = inner == null ? nodes.Last() : inner.GetPrevious();
                        // Release hands back the collected markup, and a fresh builder is acquired
                        // so the next match starts empty.
                        SvgImage image = new SvgImage(StringResolver.Resolve(-1069087481) + svgCount.ToString(StringResolver.Resolve(-1069216915)), StringBuilderPool.Release(svgMarkup));
                        svgMarkup = StringBuilderPool.Acquire();
                        SvgResource resource = new SvgResource(TextSpan.Between(svgStart.GetSpan().Source(), svgStart.GetSpan().Start(), svgEnd.GetSpan().End()), svgStart.GetPrevious(), false, image);
                        // The new node is inserted before the range, the range is removed, and
                        // scanning resumes after the new node.
                        nodes.AddBefore(resource, svgStart);
                        nodes.RemoveRange(svgStart, svgEnd, true, true);
                        node = resource.GetNext();
                        continue;
                    }
                }

                if(options.CollapseCustomElements())
                {
                    CssDeclaration customStart = node as CssDeclaration;
                    // Unlike the SVG case, there is no nesting count: the range ends at the first
                    // end tag with this name, or at the last node if there is none.
                    if(customStart != null && string.Equals(customStart.GetIdentifier(), StringResolver.Resolve(-1069213300), StringComparison.OrdinalIgnoreCase))
                    {
                        customMarkup.Append(customStart.GetSpan().Value());
                        HtmlNode2 customEnd = null;
                        for(HtmlNode2 inner = customStart.GetNext(); inner != null; inner = inner.GetNext())
                        {
                            customMarkup.Append(inner.GetSpan().Value());
                            DeclarationItem closing = inner as DeclarationItem;
                            if(closing != null && string.Equals(closing.GetIdentifier(), StringResolver.Resolve(-1069213300), StringComparison.OrdinalIgnoreCase))
                            {
                                customEnd = closing;
                                break;
                            }
                        }

                        if(customEnd == null)
                        {
                            customEnd = nodes.Last();
                        }

                        CustomIdentifier custom = new CustomIdentifier(TextSpan.Between(customStart.GetSpan().Source(), customStart.GetSpan().Start(), customEnd.GetSpan().End()), customStart.GetPrevious(), false, StringBuilderPool.Release(customMarkup));
                        customMarkup = StringBuilderPool.Acquire();
                        nodes.AddBefore(custom, customStart);
                        nodes.RemoveRange(customStart, customEnd, true, true);
                        node = custom.GetNext();
                        continue;
                    }
                }

                node = node.GetNext();
            }
        }

        return nodes;
    }

    /// <summary>
    /// Called with the nodes on either side of a removal. If both are text nodes, it replaces them
    /// with one node whose span covers both and whose text joins theirs. Otherwise it returns null
    /// and changes nothing.
    /// </summary>
    private static TextToken MergeTextTokens(LinkedNodeList nodes, HtmlNode2 previous, HtmlNode2 next)
    {
        TextToken first = previous as TextToken;
        TextToken second = next as TextToken;
        if(first == null || second == null)
        {
            return null;
        }

        TextToken merged = new TextToken(TextSpan.Between(first.GetSpan().Source(), first.GetSpan().Start(), second.GetSpan().End()), null, first.GetText() + second.GetText());
        nodes.AddBefore(merged, first);
        nodes.Remove(first);
        nodes.Remove(second);
        return merged;
    }

    private static string GetContext(string html, int index)
    {
        // Takes up to 40 characters starting 20 before index, clamped to the string. At index 5 of
        // a long string it returns characters 0 to 39.
        int start = Math.Max(0, index - 20);
        return html.Substring(start, Math.Min(40, html.Length - start));
    }

    /// <summary>
    /// Start and self-closing tags become CssDeclaration, differing only in the self-closing flag,
    /// and end tags become DeclarationItem, which takes no attributes. tagName is cleared
    /// afterwards, so the caller's next tag starts with an empty name.
    /// </summary>
    private static NamedCssValue2 CreateTagNode(string html, int start, int end, StringBuilder tagName, HtmlTreeParser.TagKind kind, HtmlNode2 previous, bool isUnclosed, AttributeCollection attributes)
    {
        NamedCssValue2 tag;
        switch(kind)
        {
            case HtmlTreeParser.TagKind.StartTag:
                tag = new CssDeclaration(TextSpan.Between(html, start, end), previous, tagName.ToString(), isUnclosed, false, attributes);
                break;
            case HtmlTreeParser.TagKind.EndTag:
                tag = new DeclarationItem(TextSpan.Between(html, start, end), previous, tagName.ToString(), isUnclosed);
                break;
            case HtmlTreeParser.TagKind.SelfClosingTag:
                tag = new CssDeclaration(TextSpan.Between(html, start, end), previous, tagName.ToString(), isUnclosed, true, attributes);
                break;
            default:
                throw new InvalidEnumArgumentException(StringResolver.Resolve(-1069210094), (int)kind, typeof(HtmlTreeParser.TagKind));
        }

        StringBuilderHelper.Clear(tagName);
        return tag;
    }

    /// <summary>
    /// Tries five resolved prefixes at start, in order, and returns the node for the first one
    /// found exactly there, or null. Each of the first four forms skips a fixed-length prefix,
    /// takes its body up to a terminator, and spans to the end of the string when no terminator is
    /// found.
    /// </summary>
    private static HtmlNode2 ParseSpecialNode(string html, int start)
    {
        if(html[start] != '<')
        {
            throw new ArgumentException(StringResolver.Resolve(-1069210068));
        }

        if(html.IndexOf(StringResolver.Resolve(-1069124621), start, StringComparison.OrdinalIgnoreCase) == start)
        {
            int literalStart = start + 4;
            int literalEnd = html.IndexOf(StringResolver.Resolve(-1069124728), literalStart, StringComparison.OrdinalIgnoreCase);
            string literal;
            TextSpan literalSpan;
            if(literalEnd < 0)
            {
                literal = html.Substring(literalStart);
                literalSpan = TextSpan.ToEnd(html, start);
            }
            else
            {
                literal = StringHelpers.SubstringBetween(html, literalStart, literalEnd);
                // The span ends at literalEnd + 2, covering three characters from the terminator's
                // start.
                literalSpan = TextSpan.Between(html, start, literalEnd + 2);
            }

            return new LiteralRule(literalSpan, null, literal);
        }

        if(html.IndexOf(StringResolver.Resolve(-1069096472), start, StringComparison.OrdinalIgnoreCase) == start)
        {
            int contentStart = start + 9;
            int contentEnd = html.IndexOf(StringResolver.Resolve(-1069096456), contentStart, StringComparison.OrdinalIgnoreCase);
            string content;
            TextSpan contentSpan;
            if(contentEnd < 0)
            {
                content = html.Substring(contentStart);
                contentSpan = TextSpan.ToEnd(html, start);
            }
            else
            {
                content = StringHelpers.SubstringBetween(html, contentStart, contentEnd);
                contentSpan = TextSpan.Between(html, start, contentEnd + 2);
            }

            return new NamespacedElement(contentSpan, null, content);
        }

        if(html.IndexOf(StringResolver.Resolve(-1069098967), start, StringComparison.OrdinalIgnoreCase) == start)
        {
            int descriptorStart = start + 9;
            int descriptorEnd = html.IndexOf('>', descriptorStart);
            string descriptor;
            TextSpan descriptorSpan;
            if(descriptorEnd < 0)
            {
                descriptor = html.Substring(descriptorStart);
                descriptorSpan = TextSpan.ToEnd(html, start);
            }
            else
            {
                descriptor = StringHelpers.SubstringBetween(html, descriptorStart, descriptorEnd);
                // For this form the span ends on the '>' itself.
                descriptorSpan = TextSpan.Between(html, start, descriptorEnd);
            }

            return new ProviderDescriptor(descriptorSpan, null, descriptor);
        }

        if(html.IndexOf(StringResolver.Resolve(-1069096547), start, StringComparison.OrdinalIgnoreCase) == start)
        {
            int conditionStart = start + 6;
            int conditionEnd = html.IndexOf(StringResolver.Resolve(-1069096536), conditionStart, StringComparison.OrdinalIgnoreCase);
            string condition;
            TextSpan conditionSpan;
            if(conditionEnd < 0)
            {
                condition = html.Substring(conditionStart);
                conditionSpan = TextSpan.ToEnd(html, start);
            }
            else
            {
                condition = StringHelpers.SubstringBetween(html, conditionStart, conditionEnd);
                // Here the span ends at conditionEnd + 1, covering two characters from the
                // terminator's start.
                conditionSpan = TextSpan.Between(html, start, conditionEnd + 1);
            }

            return new StyleElement(conditionSpan, null, condition);
        }

        int boxStart = html.IndexOf(StringResolver.Resolve(-1069096562), start, StringComparison.OrdinalIgnoreCase);
        if(boxStart == start)
        {
            // The last form is a fixed ten-character node with no body. A match later in the
            // string does not count.
            return new BoxNode(TextSpan.WithLength(html, boxStart, 10), null);
        }

        return null;
    }

    /// <summary>
    /// Parses the node that starts at '&lt;' followed by '?'. The four characters after '&lt;' must
    /// equal a resolved name, a whitespace character must follow, and the attributes after it must
    /// include a required value. Two optional attributes, when non-blank, become an Encoding and a
    /// true/false flag.
    /// </summary>
    private static EncodedFileInfo ParseXmlDeclaration(string html, int start)
    {
        if(html[start] != '<')
        {
            throw new ArgumentException(StringResolver.Resolve(-1069210068));
        }

        TextSpan target = TextSpan.WithLength(html, start + 1, 4);
        if(!string.Equals(StringResolver.Resolve(-1069213501), target.Value(), StringComparison.OrdinalIgnoreCase))
        {
            throw new InvalidOperationException(string.Format(StringResolver.Resolve(-1069196834), target.Value(), StringResolver.Resolve(-1069213501), target.Start()));
        }

        int separator = target.End() + 1;
        if(!char.IsWhiteSpace(html[separator]))
        {
            throw new InvalidOperationException(string.Format(StringResolver.Resolve(-1069196876), html[separator], (int)html[separator], separator));
        }

        AttributeCollection attributes = AttributeCollection.ParseAttributes(html, separator + 1, false);
        string requiredValue = attributes == null ? null : attributes.GetAttributeValue(StringResolver.Resolve(-1069074105));
        if(requiredValue == null)
        {
            throw new InvalidOperationException(string.Format(StringResolver.Resolve(-1069197062), attributes == null ? string.Empty : attributes.GetParent().Value()));
        }

        string encodingName = attributes.GetAttributeValue(StringResolver.Resolve(-1069197239));
        Encoding encoding = null;
        if(!StringHelpers.IsBlank(encodingName))
        {
            try
            {
                encoding = Encoding.GetEncoding(encodingName);
            }
            catch(ArgumentException ex)
            {
                // An unknown encoding name is rethrown as InvalidOperationException, with the
                // original ArgumentException as the inner exception.
                throw new InvalidOperationException(string.Format(StringResolver.Resolve(-1069197222), encodingName), ex);
            }
        }

        bool? flagValue = null;
        string flagText = attributes.GetAttributeValue(StringResolver.Resolve(-1069197277));
        if(!StringHelpers.IsBlank(flagText))
        {
            // The flag text is trimmed and lowered, then compared ordinally with two resolved
            // words that map to true and false; any other text throws.
            string normalized = flagText.Trim().ToLowerInvariant();
            if(normalized.Equals(StringResolver.Resolve(-1069096594), StringComparison.Ordinal))
            {
                flagValue = true;
            }
            else if(normalized.Equals(StringResolver.Resolve(-1069096617), StringComparison.Ordinal))
            {
                flagValue = false;
            }
            else
            {
                throw new InvalidOperationException(string.Format(StringResolver.Resolve(-1069197262), flagText));
            }
        }

        int declarationEnd = html.IndexOf(StringResolver.Resolve(-1069196358), separator + 1, StringComparison.Ordinal);
        // The span ends one past the found terminator, or at the end of the string when there is
        // none. The third constructor argument records whether the terminator was missing.
        TextSpan declarationSpan = declarationEnd == -1 ? TextSpan.ToEnd(html, start) : TextSpan.Between(html, start, declarationEnd + 1);
        return new EncodedFileInfo(declarationSpan, null, declarationEnd == -1, requiredValue, encoding, flagValue);
    }

    /// <summary>
    /// Finds the closing tag for elementName after position, ignoring case, and puts the content
    /// between the start tag's '&gt;' and that match into text. It returns closingTag - 1, so the
    /// caller's increment lands on the match and the Content state then flushes text as one node.
    /// If no closing tag is found, it adds the remainder as a text node and returns 0.
    /// </summary>
    private static int ReadRawText(string elementName, int position, string html, int contentStart, HtmlNode2 previous, LinkedNodeList nodes, StringBuilder text)
    {
        int closingTag = html.IndexOf(StringResolver.Resolve(-1069196367) + elementName, position, StringComparison.OrdinalIgnoreCase);
        if(closingTag == -1)
        {
            TextToken remainder = new TextToken(TextSpan.ToEnd(html, contentStart + 1), previous);
            nodes.AddLast(remainder);
            return 0;
        }

        if(text.Length > 0)
        {
            // text must be empty on entry, because content before the start tag was flushed when
            // its '<' was read.
            throw new InvalidOperationException(string.Format(StringResolver.Resolve(-1069196472), text.ToString(), position));
        }

        // Empty content, where the match follows the '>' directly, leaves text empty so no text
        // node is emitted.
        if(closingTag > contentStart + 1)
        {
            text.Append(StringHelpers.SubstringRange(html, contentStart + 1, closingTag - 1, true, true, true));
        }

        return closingTag - 1;
    }

    internal sealed partial class ParseOptions
    {
        /// <summary>
        /// Six switches read by ParseDocument: one for raw-text handling, one for strict attribute
        /// parsing, and four for the post-scan rewrites.
        /// </summary>
        private bool handleRawText;
        private bool strictAttributes;
        private bool removeNamespacedElements;
        private bool removeStyleBlocks;
        private bool collapseSvg;
        private bool collapseCustomElements;
        /// <summary>
        /// Complete turns all six switches on and Minimal turns all six off; both are built once in
        /// the static constructor.
        /// </summary>
        public static readonly HtmlTreeParser.ParseOptions Complete;
        public static readonly HtmlTreeParser.ParseOptions Minimal;

        public ParseOptions()
        {
        }

        static ParseOptions()
        {
            HtmlTreeParser.ParseOptions complete = new HtmlTreeParser.ParseOptions();
            complete.HandleRawText(true);
            complete.StrictAttributes(true);
            complete.RemoveNamespacedElements(true);
            complete.RemoveStyleBlocks(true);
            complete.CollapseSvg(true);
            complete.CollapseCustomElements(true);
            Complete = complete;
            HtmlTreeParser.ParseOptions minimal = new HtmlTreeParser.ParseOptions();
            minimal.HandleRawText(false);
            minimal.StrictAttributes(false);
            minimal.RemoveNamespacedElements(false);
            minimal.RemoveStyleBlocks(false);
            minimal.CollapseSvg(false);
            minimal.CollapseCustomElements(false);
            Minimal = minimal;
        }
    }

    /// <summary>
    /// Byte-sized classification of the tag being read. It keeps its value across loop iterations
    /// and is the value CreateTagNode switches on.
    /// </summary>
    private enum TagKind : byte
    {
        StartTag,
        EndTag,
        SelfClosingTag
    }
}
