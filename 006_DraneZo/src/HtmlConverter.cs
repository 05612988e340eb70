/*
 * Turns a styled DOM element into a tree of layout boxes, then reshapes that tree in a fixed
 * series of passes. ConvertElement calls ConvertNode, which recurses over element and text
 * children. A shared RevisionHistory carries counter stacks and, for each open element, a list of
 * the counter names to pop when that element ends, while the context keeps a stack of accumulated
 * border flags. Along the way it adds list markers, merged text runs and before/after
 * pseudo-element boxes whose generated content ConvertNodesCore turns into boxes. The finished
 * tree then goes through whitespace trimming, child normalization, two ProcessLeadingNodes walks,
 * inline grouping and block splitting, and finally the root takes over the overflow settings.
 * BuildCellGrid, not called here, resolves competing table borders into two edge grids through
 * ColorGridBuilder.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text.RegularExpressions;
using BorderEntry = System.Tuple<System.Tuple<int, float, int>, System.Tuple<Border2, float, System.Drawing.Color>>;

internal static partial class HtmlConverter {
    /// <summary>
    /// Compiled once and shared. ConvertNode removes every match from a text node's whole text and
    /// skips the text when nothing remains.
    /// </summary>
    private static readonly Regex WhiteSpacesClearReg = new Regex(StringDecoder2.GetString(1580286963), RegexOptions.Compiled);
    /// <summary>
    /// Default test for MatchesTextPredicate when no predicate is passed; its pattern is decoded at
    /// runtime.
    /// </summary>
    private static readonly Regex TextPatternReg = new Regex(StringDecoder2.GetString(1580286848));

    /// <summary>
    /// Only the first box that ConvertNode yields becomes the root, so the element must not be one
    /// of the kinds ConvertNode drops, because First throws on an empty sequence. Tracker callbacks
    /// run after the whole tree is built and before post-processing, and TransferMargins runs last,
    /// on the processed root.
    /// </summary>
    public static IPropertySet ConvertElement(Element6 element, StateTracker tracker, ResourceCache2 resources, ParserState5 context)
    {
        var root = ConvertNode(element, tracker, resources, null, null, context).First();
        tracker.InvokeCallbacks();
        root.IsLooping(true);
        var processed = ApplyPostProcessing(root, context);
        // Built only for what its constructor does to the processed tree; the instance itself is
        // not kept.
        new TextRunBuilder(processed);
        return TransferMargins(processed);
    }

    /// <summary>
    /// Each pass's return value replaces node, so whatever a pass returns feeds the next one;
    /// NormalizeChildren, for example, returns whatever RebuildWithChildren gives. Trimming runs
    /// first, on the raw text, so every later pass sees the final text items.
    /// </summary>
    public static IPropertySet ApplyPostProcessing(IPropertySet node, ParserState5 context)
    {
        // The carry flag that TrimCollapsibleWhitespace returns has no use at the root and is
        // dropped.
        TrimCollapsibleWhitespace(node);
        node = NormalizeChildren(node, context);
        node = ApplyLeadingPseudoStyle(node, context);
        node = ApplyTrailingPseudoStyle(node, context);
        node = NormalizeInlineContent(node, context);
        node = RewrapBlockChildren(node, context);
        return node;
    }

    /// <summary>
    /// Despite the name, this moves overflow settings, not margins. The root's Brush and Pen
    /// receive the overflow-x and overflow-y of a source box, and the source's own overflow is then
    /// set to Visible. The source is the root itself unless the root has one particular name,
    /// visible overflow on both axes and a direct child with one of two particular names; in that
    /// case the first such child is used. Example: a matching child with non-visible overflow hands
    /// both values to the root and is itself left visible on both axes.
    /// </summary>
    public static IPropertySet TransferMargins(IPropertySet root)
    {
        var source = root;
        if (root.GetName() == StringDecoder2.GetString(1580695755))
        {
            if (root.Style().IsOverflowXVisible() && root.Style().IsOverflowYVisible())
            {
                // Only direct children are checked, in order, and the loop stops at the first
                // match.
                foreach (var child in root.Extent())
                {
                    if (child.GetName() == StringDecoder2.GetString(1580716514)
                        || child.GetName() == StringDecoder2.GetString(1580375686))
                    {
                        source = child;
                        break;
                    }
                }
            }
        }
        root.Brush(source.Style().GetOverflowX());
        root.Pen(source.Style().GetOverflowY());
        source.Style().SetOverflowX(OverflowMode.Visible);
        source.Style().SetOverflowY(OverflowMode.Visible);
        return root;
    }

    /// <summary>
    /// Recursive core of the conversion. It returns an empty sequence for elements that produce no
    /// box. For SVG, canvas and frameset elements it returns a result from ContentMeasurer2 without
    /// visiting their children here. Otherwise it returns the box built from the element's
    /// children, wrapped by WrapResult. history is created on the first call and then shared by the
    /// whole recursion, so counter changes made by one element are seen by the elements converted
    /// after it.
    /// </summary>
    public static IEnumerable<IPropertySet> ConvertNode(Element6 element, StateTracker tracker, ResourceCache2 resources, RevisionHistory history, NodeOptions parentOptions, ParserState5 context)
    {
        // Checked on every element, so a cancelled conversion stops at the next node rather than
        // after the whole tree.
        context.GetCancelToken().ThrowIfCancellationRequested();
        if (element is ScriptElement2 || element is NonRenderedElement || element is StyleElement)
        {
            return new IPropertySet[0];
        }
        var scope = (IResourceScope)Accessors.GetState(element);
        var style = (CssStyleDeclaration)((IResourceHandle)scope).GetComputedStyle();
        // display none drops the element and releases its style scope, except for one tag name;
        // that element has its display rewritten to a fixed value so it still converts.
        if (style.GetValueByKey(ValueKind2.Display) == (CssValue3)ValueCatalog.Palette.None)
        {
            if (element.TagName == StringDecoder2.GetString(1580393579))
            {
                style.Display = StringDecoder2.GetString(1580696413);
            }
            else
            {
                scope.ReleaseDefault();
                return new IPropertySet[0];
            }
        }
        // foreignObject is excluded, so it falls through to the normal path below and its children
        // are converted here.
        if (element is SvgElement && !(element is SvgForeignObjectElement))
        {
            return ContentMeasurer2.ConvertSvgElement((SvgElement)element, resources, parentOptions);
        }
        if (element is CanvasElement2)
        {
            return ContentMeasurer2.ConvertCanvasElement((CanvasElement2)element, resources, parentOptions);
        }
        var options = new NodeOptions(element, parentOptions);
        var box = CreateBox(options.GetDisplayType(), options);
        // Frameset returns before the scope stack is pushed, so no matching pop is owed.
        if (element is FrameSetElement)
        {
            return ContentMeasurer2.WrapResult((FrameSetElement)element, box, resources, parentOptions, context);
        }
        // The pushed value ORs this element's border flags into the top of the stack, so flags
        // accumulate down the tree. Text items read the top value when they are created, and the
        // Pop after the children restores the parent's value. Example: with a parent top of 0b01
        // and element flags of 0b10, the children see 0b11.
        context.GetScopes().Push(context.GetScopes().Peek() | options.GetBorderFlags());
        if (history == null)
        {
            history = new RevisionHistory();
        }
        // namedRevisions maps a counter name to a stack of values, innermost last. pathHistory
        // holds one list per open element, naming the stacks to pop when that element finishes.
        var counters = history.namedRevisions;
        var scopes = history.pathHistory;
        // Runs before this element's own list is added below, so the names it records go into the
        // parent's list. A reset made here therefore stays visible to later siblings and is popped
        // when the parent ends. This relies on pathHistory already holding a list.
        UpdateListCounters(history, options);
        var children = new ElementNode5.ChildList();
        // The marker is added first, so it precedes the before-content and the children. A null
        // result means either no marker or a marker attached to the box itself.
        if (options.GetDisplayType() == Brush2.ListItem)
        {
            var marker = CreateListMarker((Element8)box, counters, resources, context);
            if (marker != null)
            {
                children.Add(marker);
            }
        }
        // This list collects the counter names recorded by this element's children and
        // pseudo-elements. It is removed, and its stacks popped, once the children are done.
        scopes.Add(new List<string>());
        IDisposable flag = null;
        // first-letter needs a non-empty style with its content flag modified; first-line below
        // checks only the content flag. A pseudo style that is not used is released from the
        // scope.
        var pseudoStyle = scope.GetComputedStyle(TextBoundary.FirstLetter);
        if (pseudoStyle.Length != 0 && pseudoStyle.ModifiedFlags[CssStyleDeclaration.CssFlags.Content])
        {
            box.Shadow(pseudoStyle);
            flag = new ConversionFlag(context);
        }
        else
        {
            scope.ReleaseKind(TextBoundary.FirstLetter);
        }
        pseudoStyle = scope.GetComputedStyle(TextBoundary.FirstLine);
        if (pseudoStyle.ModifiedFlags[CssStyleDeclaration.CssFlags.Content])
        {
            box.Outline(pseudoStyle);
            flag ??= new ConversionFlag(context);
        }
        else
        {
            scope.ReleaseKind(TextBoundary.FirstLine);
        }
        var before = ConvertPseudoElement(element, TextBoundary.Before, history, resources, tracker, options, context);
        if (before != null)
        {
            children.Add(before);
        }
        var anchor = element as AnchorElement;
        if (anchor != null)
        {
            // Called after this element's own counter updates and before any descendant's, with
            // the live counters dictionary.
            tracker.CopySnapshot(anchor.Href, counters, box);
        }
        // Materialized as a list so that IndexOf can find each text node among all child nodes,
        // comments included. A comment between two text nodes therefore stops the second one from
        // being skipped below.
        var childNodes = ((IEnumerable<Node4>)Node4.NodeAccess.GetChildNodeList(element)).ToList();
        var textIndex = -1;
        // Node types 1 and 3 are DOM element and text nodes; comments and all other kinds are
        // ignored.
        foreach (var node in childNodes.Where(n => n.NodeType == 1 || n.NodeType == 3))
        {
            if (node.NodeType == 1)
            {
                foreach (var converted in ConvertNode((Element6)node, tracker, resources, history, options, context))
                {
                    children.Add(converted);
                }
                continue;
            }
            // Adjacent text nodes share one whole text, so only the first of them is used. Text is
            // merged into a previous text child, so one run holds the whole contiguous text.
            textIndex = childNodes.IndexOf(node, textIndex + 1);
            if (textIndex > 0 && childNodes[textIndex - 1].NodeType == 3)
            {
                continue;
            }
            // Matches of WhiteSpacesClearReg are removed from the whole text, and text that
            // becomes empty adds nothing.
            var wholeText = WhiteSpacesClearReg.Replace(((TextNode5)node).WholeText, string.Empty);
            if (!string.IsNullOrEmpty(wholeText))
            {
                // Example: for text, comment, text, the comment keeps the second text from being
                // skipped, and its whole text is appended to the item made for the first.
                if (children.Count > 0 && children[children.Count - 1] is IStyleSettings lastText)
                {
                    lastText.SetTitle(lastText.GetTitle() + wholeText);
                }
                else
                {
                    // A new text item takes the current accumulated border flags from the top of
                    // the scope stack.
                    var textItem = ElementFactory10.CreateAttributeFor(box, wholeText, context);
                    textItem.SetBorder(context.GetScopes().Peek());
                    children.Add(textItem);
                }
            }
        }
        // In a fieldset, the first child with one particular name whose float is the default value
        // and whose positioning is neither absolute nor fixed becomes the caption. It is moved to
        // index 0, ahead of any marker or before-content. Any later matches stay where they are.
        if (element is HtmlFieldSetElement)
        {
            var legend = children
                .Select((n, i) => Tuple.Create(n, i))
                .FirstOrDefault(pair => pair.Item1.GetName() == StringDecoder2.GetString(1580393926)
                    && pair.Item1.Style().GetFloat() == default
                    && pair.Item1.Style().GetPositioning() != DisplayKind.Absolute
                    && pair.Item1.Style().GetPositioning() != DisplayKind.Fixed);
            if (legend != null)
            {
                legend.Item1.SetCaption(true);
                if (legend.Item2 != 0)
                {
                    children.RemoveAt(legend.Item2);
                    children.Insert(0, legend.Item1);
                }
            }
        }
        var after = ConvertPseudoElement(element, TextBoundary.After, history, resources, tracker, options, context);
        if (after != null)
        {
            children.Add(after);
        }
        // Pops every counter stack named in this element's list and removes stacks that become
        // empty. Example: a child reset x while x was [5], giving [5, 0]; here x returns to [5],
        // and a stack that held only [0] is removed altogether.
        var last = scopes[scopes.Count - 1];
        scopes.RemoveAt(scopes.Count - 1);
        foreach (var idRef in last)
        {
            var values = counters[idRef];
            values.RemoveAt(values.Count - 1);
            if (values.Count == 0)
            {
                counters.Remove(idRef);
            }
        }
        // Matches the Push above and restores the parent's border flags.
        context.GetScopes().Pop();
        box.Extent(children);
        AfterNodeConversion(element, box, options, counters, tracker);
        // A break element whose box is not a CommentWrapper, or whose break mode is not the
        // default, gets a fresh childless element named from a fixed format and the box's name.
        // When the break mode is the default, the box then receives a single text attribute child
        // with fixed content.
        if (element is HtmlBreakElement)
        {
            if (!(box is CommentWrapper) || box.Style().GetBreakMode() != default)
            {
                box = ElementFactory10.CreateElement(string.Format(StringDecoder2.GetString(1580286875), box.GetName()), options, new ElementNode5.ChildList());
            }
            if (box.Style().GetBreakMode() == default)
            {
                var breakChildren = new ElementNode5.ChildList();
                breakChildren.Add(ElementFactory10.CreateAttribute(string.Format(StringDecoder2.GetString(1580286875), box.GetName()), box.Style(), StringDecoder2.GetString(1580706464)));
                box.Extent(breakChildren);
            }
        }
        var result = ContentMeasurer2.WrapResult(element, box, resources, parentOptions, context);
        // Style scopes are released here only for top-level conversions.
        if (context.GetIsTopLevel())
        {
            scope.ReleaseDefault();
        }
        // The flag is disposed only after WrapResult, so the pseudo-line or pseudo-letter state
        // covers the whole subtree conversion. When both first-letter and first-line apply, a
        // single flag covers both and is disposed here.
        if (flag != null)
        {
            flag.Dispose();
        }
        return result;
    }

    public static void AfterNodeConversion(Element6 element, IPropertySet box, NodeOptions options, Dictionary<string, List<int>> counters, StateTracker tracker)
    {
    }

    /// <summary>
    /// Drops empty text items and recurses into the children it keeps. Inside a BlockBox it also
    /// gathers runs of reversed, enabled or split children into Table-kind wrappers. A node that
    /// has children is marked sticky. IsMuted, when not already set, records whether the last child
    /// was an empty sticky text item. Example for a BlockBox: [A, R, E, B], with R reversed, E
    /// enabled, and A and B neither, gives [A, Block(Table(R, E)), B]; [R, E] alone gives [Table(R,
    /// E)].
    /// </summary>
    public static IPropertySet NormalizeInlineContent(IPropertySet node, ParserState5 context)
    {
        if (!(node is IContentWriter))
        {
            return node;
        }
        if (node.Extent().Count > 0 && !node.IsSticky())
        {
            node.SetSticky(true);
        }
        var newChildren = new ElementNode5.ChildList();
        var lastBlockIsParagraph = false;
        foreach (var child in node.Extent())
        {
            // An empty sticky text item followed by another child marks the node sticky.
            if (lastBlockIsParagraph)
            {
                node.SetSticky(true);
            }
            if (child is IStyleSettings textItem && string.IsNullOrEmpty(textItem.GetTitle()))
            {
                lastBlockIsParagraph = child.IsSticky();
                continue;
            }
            lastBlockIsParagraph = false;
            newChildren.Add(NormalizeInlineContent(child, context));
        }
        if (!node.IsMuted())
        {
            node.IsMuted(lastBlockIsParagraph);
        }
        if (!(node is BlockBox))
        {
            node.Extent(newChildren);
            return node;
        }
        var list = new ElementNode5.ChildList();
        var list2 = new ElementNode5.ChildList();
        // A run opens only on a reversed child; once it is open it also takes enabled and split
        // children. Any other child closes the run, which is wrapped as a Table inside a Block
        // before that child is added.
        foreach (var item in newChildren)
        {
            if (list.Count > 0 && item.IsSplit())
            {
                list.Add(item);
            }
            else if (item.IsReversed() || (list.Count > 0 && item.IsEnabled()))
            {
                var whiteSpace = item.Style().GetWhiteSpace();
                // A run never starts with a text item equal to a fixed string when white-space is
                // normal, nowrap or pre-line; such an item is dropped.
                if (list.Count <= 0 && item is IStyleSettings text && text.GetTitle() == StringDecoder2.GetString(1580706615))
                {
                    if (whiteSpace == AlignMode.Normal || whiteSpace == AlignMode.NoWrap || whiteSpace == AlignMode.PreLine)
                        continue;
                }
                list.Add(item);
            }
            else
            {
                if (list.Count > 0)
                {
                    var table = ElementFactory10.ConvertToKind(NodeKind8.Table, node, list, context);
                    var treeSequence = new ElementNode5.ChildList();
                    treeSequence.Add(table);
                    list2.Add(ElementFactory10.ConvertToKind(NodeKind8.Block, node, treeSequence, context));
                    list = new ElementNode5.ChildList();
                }
                list2.Add(item);
            }
        }
        // A run still open at the end becomes a Table. It gets an anonymous Block wrapper only
        // when other children exist; otherwise the Table alone replaces all the children.
        if (list.Count > 0)
        {
            var newItem = ElementFactory10.ConvertToKind(NodeKind8.Table, node, list, context);
            if (list2.Count > 0)
            {
                var items = new ElementNode5.ChildList();
                items.Add(newItem);
                var wrapper = ElementFactory10.ConvertToKind(NodeKind8.Block, node, items, context);
                wrapper.Vector2Value().SetFlag(ElementNode5.StyleKeys.Anonymous);
                list2.Add(wrapper);
            }
            else
                list2.Add(newItem);
        }
        node.Extent(list2);
        return node;
    }

    /// <summary>
    /// Splits block children at the split points that SplitBlockAtAnchor finds. An IRangeSettings
    /// child is cut repeatedly. Each head up to a split point goes into an anonymous Block, and the
    /// tail from that split point is flagged Continued and processed recursively. The search then
    /// resumes from the returned anchor. All other children are processed recursively.
    /// </summary>
    public static IPropertySet RewrapBlockChildren(IPropertySet node, ParserState5 context)
    {
        if (!(node is IContentWriter))
        {
            return node;
        }
        var children = new ElementNode5.ChildList();
        var changed = false;
        foreach (var child in node.Extent())
        {
            IPropertySet replacement;
            if (child is IRangeSettings)
            {
                NodeInfo2 split = null;
                IPropertySet head = null;
                IPropertySet tail = null;
                var splitStart = children.Count;
                // Each pass returns head, tail and the anchor to resume from. A null tail means
                // there are no more split points, and head is then the remainder. Example:
                // children [a, s, b] with s a split point give Block([a]), then s flagged
                // Continued, then the remainder [b].
                while (true)
                {
                    var parts = SplitBlockAtAnchor((IRangeSettings)child, split, context);
                    head = parts.Item1;
                    tail = parts.Item2;
                    split = parts.Item3;
                    if (tail == null)
                    {
                        break;
                    }
                    tail.Vector2Value().SetFlag(ElementNode5.StyleKeys.Continued);
                    var headChildren = new ElementNode5.ChildList();
                    if (head != null)
                    {
                        headChildren.Add(head);
                    }
                    var wrapper = ElementFactory10.ConvertToKind(NodeKind8.Block, node, headChildren, context);
                    wrapper.Vector2Value().SetFlag(ElementNode5.StyleKeys.Anonymous);
                    children.Add(wrapper);
                    children.Add(RewrapBlockChildren(tail, context));
                }
                // The remainder gets its own anonymous Block when this child was split or an
                // earlier child already changed. Otherwise head, which may be the original child,
                // is kept as is.
                if (changed || children.Count > splitStart)
                {
                    var lastChildren = new ElementNode5.ChildList();
                    lastChildren.Add(head);
                    replacement = ElementFactory10.ConvertToKind(NodeKind8.Block, node, lastChildren, context);
                    replacement.Vector2Value().SetFlag(ElementNode5.StyleKeys.Anonymous);
                }
                else
                {
                    replacement = head;
                }
            }
            else
            {
                replacement = RewrapBlockChildren(child, context);
            }
            // Every child is re-added; the list is installed only when some child changed.
            if (!ReferenceEquals(replacement, child))
            {
                changed = true;
            }
            children.Add(replacement);
        }
        if (changed)
        {
            node.Extent(children);
        }
        return node;
    }

    /// <summary>
    /// Walks the block's children from the anchor's index and stops at the first split point. A
    /// split point is a child that is both animated and selected, or one found inside a nested
    /// CommentWrapper. It returns the block reopened with the children collected before the split,
    /// the child that starts the tail, and a chain of NodeInfo2 indices for resuming. When there is
    /// no split point, the block is reopened only if a child changed or the walk resumed part-way;
    /// otherwise the block itself comes back with a null tail.
    /// </summary>
    internal static Tuple<IPropertySet, IPropertySet, NodeInfo2> SplitBlockAtAnchor(IContentWriter block, NodeInfo2 anchor, ParserState5 context)
    {
        var pendingSplit = anchor;
        var current = block;
        var collected = new ElementNode5.ChildList();
        IPropertySet pendingNode = null;
        NodeInfo2 nextSplit = null;
        var changed = false;
        // A null anchor means a first pass from index 0. Otherwise the anchor's index is the
        // resume point, and its next link is the resume point inside the nested wrapper found
        // there.
        var isFirst = pendingSplit == null;
        int startIndex;
        if (isFirst)
        {
            startIndex = 0;
        }
        else
        {
            startIndex = pendingSplit.GetIndex();
            pendingSplit = pendingSplit.GetNext();
        }
        SequenceHelpers.ForEachOrElse(
            current.Extent().Select((n, i) => Tuple.Create(n, i)).Skip(startIndex),
            item =>
            {
                var child = item.Item1;
                var index = item.Item2;
                // The split child itself becomes the tail, and index is moved past it so that the
                // next pass resumes after it. Example: with [a, s, b] and s at index 1, the anchor
                // holds 2.
                if (child.IsAnimated() && child.IsSelected())
                {
                    pendingNode = child;
                    index++;
                }
                else
                {
                    IPropertySet result;
                    if (child is CommentWrapper wrapper)
                    {
                        // The nested anchor applies only to the first wrapper reached; later
                        // wrappers start fresh. The nested tail becomes this level's tail, and
                        // index is left unchanged, so the next pass re-enters the same wrapper and
                        // follows the nested chain.
                        var parts = SplitBlockAtAnchor(wrapper, pendingSplit, context);
                        pendingSplit = null;
                        result = parts.Item1;
                        pendingNode = parts.Item2;
                        nextSplit = parts.Item3;
                    }
                    else
                    {
                        result = RewrapBlockChildren(child, context);
                    }
                    if (!ReferenceEquals(result, child))
                    {
                        changed = true;
                    }
                    if (result != null)
                    {
                        collected.Add(result);
                    }
                }
                // Returning false ends the walk. The new link pairs this level's index with the
                // nested chain.
                if (pendingNode != null)
                {
                    nextSplit = new NodeInfo2(index, nextSplit);
                    current = current.Open(collected, isFirst, false);
                    return false;
                }
                return true;
            },
            () =>
            {
                // The final delegate handles a walk that found no split point.
                if (changed || startIndex != 0)
                {
                    current = current.Open(collected, isFirst, true);
                }
            });
        return new Tuple<IPropertySet, IPropertySet, NodeInfo2>((IPropertySet)current, pendingNode, nextSplit);
    }

    /// <summary>
    /// Applies one element's counter changes in a fixed order: resets push new values, increments
    /// add to the top value, and sets overwrite it, so on one element a set wins over an increment.
    /// The names of stacks this element starts are recorded in the last list of pathHistory, to be
    /// popped later. A list item with no explicit increments adds 1 to one particular counter.
    /// Example: reset x 0, increment x 2, set x 7 leaves the top of x at 7; without the set it
    /// would be 2.
    /// </summary>
    public static void UpdateListCounters(RevisionHistory history, NodeOptions options)
    {
        var counters = history.namedRevisions;
        var scopes = history.pathHistory;
        var scopeNames = scopes[scopes.Count - 1];
        var resets = options.GetCounterResets();
        var sets = options.GetCounterSets();
        // Resetting a name already recorded in this scope replaces its top value instead of
        // pushing another level.
        foreach (var reset in resets)
        {
            var name = reset.GetResourceName();
            if (scopeNames.Contains(name))
            {
                var values = counters[name];
                values.RemoveAt(values.Count - 1);
            }
            else
            {
                scopeNames.Add(name);
            }
            if (!counters.ContainsKey(name))
            {
                counters[name] = new List<int>();
            }
            counters[name].Add(reset.GetRevision());
        }
        var increments = new List<ResourceKey4>(options.GetCounterIncrements());
        if (increments.Count == 0 && options.GetDisplayType() == Brush2.ListItem)
        {
            increments.Add(new ResourceKey4(StringDecoder2.GetString(1580672018), 1));
        }
        foreach (var increment in increments)
        {
            var name = increment.GetResourceName();
            var amount = increment.GetRevision();
            // A missing or empty stack starts at an implicit 0 and is recorded in the scope, so an
            // increment of 3 there gives 3.
            if (!counters.TryGetValue(name, out var values))
            {
                values = new List<int>();
                counters[name] = values;
            }
            if (values.Count == 0)
            {
                scopeNames.Add(name);
                values.Add(0);
            }
            values[values.Count - 1] = SafeOffsetAdd(values[values.Count - 1], amount);
        }
        // Sets use the same implicit start but replace the top value outright.
        foreach (var set in sets)
        {
            var name = set.GetResourceName();
            var amount = set.GetRevision();
            if (!counters.TryGetValue(name, out var values))
            {
                values = new List<int>();
                counters[name] = values;
            }
            if (values.Count == 0)
            {
                scopeNames.Add(name);
                values.Add(0);
            }
            values[values.Count - 1] = amount;
        }
    }

    /// <summary>
    /// Adds in long so the sum cannot wrap, then clamps it to the int range. Example: int.MaxValue
    /// + 5 gives int.MaxValue rather than a negative number.
    /// </summary>
    private static int SafeOffsetAdd(int lhs, int rhs)
	{
        long x = lhs + (long)rhs;
        if (x < -2147483648L)
        {
            return int.MinValue;
        }
        if (x > 2147483647L)
        {
            return int.MaxValue;
        }
        return (int) x;
    }

    /// <summary>
    /// Recurses depth-first and rebuilds each IContentWriter from its processed children through
    /// RebuildWithChildren. Focused children are kept as they are, and their subtrees are not
    /// visited.
    /// </summary>
    public static IPropertySet NormalizeChildren(IPropertySet node, ParserState5 context)
    {
        if (!(node is IContentWriter))
        {
            return node;
        }
        var children = new List<IPropertySet>();
        foreach (var child in node.Extent())
        {
            children.Add(child.IsFocused() ? child : NormalizeChildren(child, context));
        }
        return RebuildWithChildren(node, children, context);
    }

    /// <summary>
    /// Only text items can match. A null predicate falls back to TextPatternReg, tested against the
    /// item's title.
    /// </summary>
    public static bool MatchesTextPredicate(IPropertySet node, StringPredicate predicate)
    {
        var text = node as IStyleSettings;
        if (text == null)
        {
            return false;
        }
        if (predicate == null)
        {
            predicate = value => TextPatternReg.Match(value).Success;
        }
        return predicate(text.GetTitle());
    }

    /// <summary>
    /// Resolves the borders of a table whose cells, rows, row groups, columns, column groups and
    /// the table itself all declare borders, so that each shared edge gets one winner. LeftGrid
    /// holds rows by columns+1 vertical edges, and TopGrid holds rows+1 by columns horizontal
    /// edges. After resolution each cell gets a transparent solid border of half the winning width
    /// on each side, and the grids are returned. A zero row or column count returns two nulls.
    /// </summary>
    public static Tuple<BorderEntry[][], BorderEntry[][]> BuildCellGrid(FlowContainer2 table, int columns, int rows)
    {
        var builder = new ColorGridBuilder();
        builder.TypeIndices = new Dictionary<Border2, int>();
        // Tie-break order when the hidden flag and the width are equal: the higher index wins, so
        // Double beats Solid, Solid beats Dashed, and None loses to all.
        builder.TypeIndices[Border2.None] = 0;
        builder.TypeIndices[Border2.Inset] = 1;
        builder.TypeIndices[Border2.Groove] = 2;
        builder.TypeIndices[Border2.Outset] = 3;
        builder.TypeIndices[Border2.Ridge] = 4;
        builder.TypeIndices[Border2.Dotted] = 5;
        builder.TypeIndices[Border2.Dashed] = 6;
        builder.TypeIndices[Border2.Solid] = 7;
        builder.TypeIndices[Border2.Double] = 8;
        builder.TypeIndices[Border2.Hidden] = 9;
        // Applied to the stored style only after ranking, so an Inset border competes with Inset's
        // rank and is then kept as Ridge.
        builder.Substitutions = new Dictionary<Border2, Border2>();
        builder.Substitutions[Border2.Inset] = Border2.Ridge;
        builder.Substitutions[Border2.Outset] = Border2.Groove;
        if (columns == 0 || rows == 0)
            return new Tuple<BorderEntry[][], BorderEntry[][]>(null, null);
        builder.EmptyColor = Color.Transparent;
        // The rank tuple is (hidden flag, width, style index). The default edge ranks (0, 0, 0),
        // so any border ranked higher replaces it; a zero-width Inset at (0, 0, 1) already does.
        var defaultInfo = Tuple.Create(Tuple.Create(0, 0f, builder.TypeIndices[Border2.None]), Tuple.Create(Border2.None, 0f, builder.EmptyColor));
        builder.LeftGrid = new BorderEntry[rows][];
        for (var i = 0; i < rows; i++)
        {
            builder.LeftGrid[i] = new BorderEntry[columns + 1];
            for (var j = 0; j < columns + 1; j++)
                builder.LeftGrid[i][j] = defaultInfo;
        }
        builder.TopGrid = new BorderEntry[rows + 1][];
        for (var k = 0; k < rows + 1; k++)
        {
            builder.TopGrid[k] = new BorderEntry[columns];
            for (var l = 0; l < columns; l++)
                builder.TopGrid[k][l] = defaultInfo;
        }
        // The hidden rank (1, 0, 9) outranks every non-hidden border whatever its width, because
        // the hidden flag is compared first.
        var hiddenInfo = Tuple.Create(Tuple.Create(1, 0f, builder.TypeIndices[Border2.Hidden]), Tuple.Create(Border2.Hidden, 0f, builder.EmptyColor));
        builder.Writer = new CellWriter(builder.WriteCell);
        Action<IPropertySet, int, int, int, int> fill = builder.FillCellRange;
        var row = 0;
        foreach (var group in table.Extent())
        {
            foreach (var tableRow in group.Extent())
            {
                foreach (IExtendedWriter cell in tableRow.Extent())
                {
                    // Edges strictly inside a spanning cell are marked hidden before any border is
                    // filled, so only another hidden border can replace them. Example: a cell
                    // spanning two columns and two rows has its interior vertical edge hidden in
                    // both rows and its interior horizontal edge hidden in both columns.
                    foreach (var column in SequenceHelpers.Range(cell.GetOffset() + 1, cell.GetColumnSpan() - 1))
                    {
                        foreach (var y in SequenceHelpers.Range(row, cell.GetRowSpan()))
                        {
                            builder.LeftGrid[y][column] = hiddenInfo;
                        }
                    }
                    foreach (var column in SequenceHelpers.Range(cell.GetOffset(), cell.GetColumnSpan()))
                    {
                        foreach (var y in SequenceHelpers.Range(row + 1, cell.GetRowSpan() - 1))
                        {
                            builder.TopGrid[y][column] = hiddenInfo;
                        }
                    }
                    fill((IPropertySet)cell, cell.GetOffset(), row, cell.GetColumnSpan(), cell.GetRowSpan());
                }
                row++;
            }
        }
        // Fills run from cells to rows, row groups, columns, column groups and finally the table.
        // WriteCell replaces an edge only on a strictly higher rank, so on an exact tie the box
        // filled earlier keeps the edge.
        row = 0;
        foreach (var group in table.Extent())
        {
            foreach (var tableRow in group.Extent())
            {
                fill(tableRow, 0, row, columns, 1);
                row++;
            }
        }
        row = 0;
        foreach (var group in table.Extent())
        {
            var rowCount = group.Extent().Count;
            fill(group, 0, row, columns, rowCount);
            row += rowCount;
        }
        // GetDepth is passed as the column position, and each column covers one column across all
        // rows.
        foreach (var columnGroup in table.GetChildren4())
        {
            foreach (ILayout column in columnGroup.Extent())
            {
                fill((IPropertySet)column, column.GetDepth(), 0, 1, rows);
            }
        }
        // Each column group is cast to IStreamWriter, whose GetPosition and GetLength are passed
        // as its column start and span.
        foreach (IStreamWriter columnGroup in table.GetChildren4())
        {
            fill((IPropertySet)columnGroup, columnGroup.GetPosition(), 0, columnGroup.GetLength(), rows);
        }
        fill((IPropertySet)table, 0, 0, columns, rows);
        // Second phase: boxes are restyled from the resolved grids. Rows, groups and columns get
        // zero borders, and each cell gets half of each resolved edge width, so two neighbours
        // sharing an edge together use its full width. Example: a winning edge 4 wide between two
        // cells gives each cell a border 2 wide.
        builder.CellSetter = new Action<IPropertySet, Direction3, float>(builder.ApplyBorderStyle);
        Action<IPropertySet> reset = builder.ResetCell;
        Func<int, int, int, float> verticalWidth = builder.GetVerticalBorderWidth;
        Func<int, int, int, float> horizontalWidth = builder.GetHorizontalBorderWidth;
        row = 0;
        foreach (var group in table.Extent())
        {
            reset(group);
            foreach (var tableRow in group.Extent())
            {
                reset(tableRow);
                foreach (var cell in tableRow.Extent().Cast<IExtendedWriter>())
                {
                    builder.CellSetter((IPropertySet)cell, Direction3.Top, horizontalWidth(cell.GetOffset(), row, cell.GetColumnSpan()));
                    builder.CellSetter((IPropertySet)cell, Direction3.Bottom, horizontalWidth(cell.GetOffset(), row + cell.GetRowSpan(), cell.GetColumnSpan()));
                    builder.CellSetter((IPropertySet)cell, Direction3.Left, verticalWidth(cell.GetOffset(), row, cell.GetRowSpan()));
                    builder.CellSetter((IPropertySet)cell, Direction3.Right, verticalWidth(cell.GetOffset() + cell.GetColumnSpan(), row, cell.GetRowSpan()));
                }
                row++;
            }
        }
        foreach (var columnGroup in table.GetChildren4())
        {
            reset(columnGroup);
            foreach (var column in columnGroup.Extent())
            {
                reset(column);
            }
        }
        // The table gets only left and right halves, queried at column 0 and at the column count
        // with row 0 and a span of 1. Its top and bottom borders are not touched here.
        builder.CellSetter((IPropertySet)table, Direction3.Left, verticalWidth(0, 0, 1));
        builder.CellSetter((IPropertySet)table, Direction3.Right, verticalWidth(columns, 0, 1));
        return Tuple.Create(builder.LeftGrid, builder.TopGrid);
    }

    /// <summary>
    /// Builds the box for a before or after pseudo-element from its computed style and generated
    /// content. It returns null when the boundary is the default value, the style is empty, display
    /// is none or there is no content. Its counter changes go into the element's own scope list, so
    /// they are undone when the element finishes. When quotes are given, history.revisionIds serves
    /// as ConvertNodesCore's quote-depth list, which reads and writes its first entry, so it must
    /// then hold at least one value.
    /// </summary>
    public static IPropertySet ConvertPseudoElement(Element6 element, TextBoundary boundary, RevisionHistory history, ResourceCache2 resources, StateTracker tracker, NodeOptions options, ParserState5 context)
    {
        if (boundary == default)
        {
            return null;
        }
        var scope = (IResourceScope)Accessors.GetState(element);
        var pseudoStyle = scope.GetComputedStyle(boundary);
        if (pseudoStyle.Length == 0)
        {
            scope.ReleaseKind(boundary);
            return null;
        }
        var pseudoElement = ElementFactory10.ResolveTagChild(element, context);
        var pseudoScope = (IResourceScope)Accessors.GetState(pseudoElement);
        pseudoScope.SetNode(pseudoStyle);
        options = new NodeOptions((Node4)pseudoElement, pseudoStyle, options);
        // For top-level conversions, both the element's pseudo style and the new pseudo scope are
        // released now, after the style has been captured in options.
        if (context.GetIsTopLevel())
        {
            scope.ReleaseKind(boundary);
            pseudoScope.ReleaseDefault();
        }
        var displayType = options.GetDisplayType();
        var content = options.GetContent();
        if (displayType == Brush2.None || content.Count == 0)
        {
            return null;
        }
        var box = CreateBox(displayType, options);
        // The box name gets a fixed separator and the boundary's enum name appended.
        box.Name(box.GetName() + StringDecoder2.GetString(1580383550) + boundary.ToString());
        var offsets = history.revisionIds;
        var counters = history.namedRevisions;
        UpdateListCounters(history, options);
        var children = new ElementNode5.ChildList();
        if (displayType == Brush2.ListItem)
        {
            var marker = CreateListMarker((Element8)box, counters, resources, context);
            if (marker != null)
            {
                children.Add(marker);
            }
        }
        children.AddRangeAttached(ConvertChildNodes(options, box, offsets, counters, resources, tracker, context));
        box.Extent(children);
        return box;
    }

    /// <summary>
    /// Passes no resources, quote depth or quotes, so ConvertNodesCore never takes its quote or
    /// image branches for this content.
    /// </summary>
    public static ElementNode5.ChildList ConvertInlineNodes(IList<DimensionBase> content, IPropertySet box, Dictionary<string, List<int>> counters, Action render, StateTracker tracker, ParserState5 context)
    {
        return ConvertNodesCore(content, box, counters, render, tracker, null, null, null, null, null, null, context);
    }

    /// <summary>
    /// Turns a list of generated content items into child boxes. Text, quotes and counters
    /// accumulate in a pooled StringBuilder, and each loaded image first flushes the pending text
    /// into its own text item, so order is kept. The final text, if any, becomes the last item.
    /// Example: text A, an image, then text B give [text A, image, text B].
    /// </summary>
    public static ElementNode5.ChildList ConvertNodesCore(IList<DimensionBase> content, IPropertySet box, Dictionary<string, List<int>> counters, Action render, StateTracker tracker, ResourceCache2 resources, List<int> quoteDepth, IList<QuotePair> quotes, object first, object second, Element6 element, ParserState5 context)
    {
        var destination = new ElementNode5.ChildList();
        var builder = StringBuilderPool.Rent();
        string text;
        foreach (var item in content)
        {
            // An open quote emits its mark and then deepens; a close quote shallows and then
            // emits; no-open-quote deepens silently; any other quote kind shallows silently. Depth
            // never drops below 0, and the pair index is clamped to the last pair. Example with
            // pairs P0 and P1: an open emits P0's open mark at depth 0, a nested open emits P1's,
            // a third open still uses P1, and a close at depth 3 falls to 2 and emits P1's close
            // mark.
            if (item.IsUnitTwo() && quoteDepth != null && quotes != null)
            {
                var quote = (VersionedKey)item;
                var isOpen = false;
                var emit = false;
                var target = quote.GetTarget();
                if (target == QuoteType.OpenQuote)
                {
                    isOpen = true;
                    emit = true;
                }
                else if (target == QuoteType.CloseQuote)
                {
                    emit = true;
                }
                else if (target == QuoteType.NoOpenQuote)
                {
                    isOpen = true;
                }
                if (!isOpen)
                {
                    quoteDepth[0] = Math.Max(0, quoteDepth[0] - 1);
                }
                if (emit && quotes.Count > 0)
                {
                    var pair = quotes[Math.Min(quoteDepth[0], quotes.Count - 1)];
                    builder.Append(isOpen ? pair.GetPrimary() : pair.GetSecondary());
                }
                if (isOpen)
                {
                    quoteDepth[0] += 1;
                }
                continue;
            }
            if (item.IsUnitThree())
            {
                builder.Append(((ValueRecord5)item).GetText());
            }
            else if (item.IsUnitOne() && resources != null)
            {
                var image = resources.Load(((TextKey)item).GetText(), box.Style());
                if (image != null)
                {
                    text = builder.ToString();
                    if (!string.IsNullOrEmpty(text))
                    {
                        destination.Add(ElementFactory10.CreateAttributeFor(box, text, context));
                    }
                    // Setting Capacity to 0 frees the buffer as well as clearing it; the builder
                    // is still returned to the pool at the end.
                    builder.Length = 0;
                    builder.Capacity = 0;
                    destination.Add(ElementFactory10.CreateNamedElement(box.Style(), image));
                }
            }
            else if (item.IsUnitZero())
            {
                var counter = (FontResourceKey)item;
                var name = counter.GetFamilyName();
                var listKey = counter.GetStyleName();
                // An embedded counter shows only the innermost value, or 0 when no stack exists.
                // Otherwise every level is formatted and joined with GetFileName as the separator.
                // Example: stack [1, 3] with a style that formats plain numbers and a separator of
                // "." gives "1.3".
                if (counter.IsEmbedded())
                {
                    int value;
                    if (counters.ContainsKey(name))
                    {
                        var values = counters[name];
                        value = values[values.Count - 1];
                    }
                    else
                    {
                        value = 0;
                    }
                    builder.Append(context.GetParser().GetCounterStyles()[listKey].GetKind().GetMessage(value));
                }
                else
                {
                    List<int> values;
                    if (!counters.ContainsKey(name))
                    {
                        values = new List<int>();
                        values.Add(0);
                    }
                    else
                    {
                        values = counters[name];
                    }
                    builder.Append(string.Join(counter.GetFileName(), values.Select(v => context.GetParser().GetCounterStyles()[listKey].GetKind().GetMessage(v)).ToArray()));
                }
            }
        }
        text = builder.ToString();
        StringBuilderPool.Return(builder);
        if (!string.IsNullOrEmpty(text))
        {
            destination.Add(ElementFactory10.CreateAttributeFor(box, text, context));
        }
        return destination;
    }

    /// <summary>
    /// Short overload that passes null for both extra objects.
    /// </summary>
    public static ElementNode5.ChildList ConvertChildNodes(NodeOptions options, IPropertySet box, List<int> offsets, Dictionary<string, List<int>> counters, ResourceCache2 resources, StateTracker tracker, ParserState5 context)
    {
        return ConvertChildNodes(options, box, offsets, counters, resources, tracker, (object)null, (object)null, context);
    }

    /// <summary>
    /// Makes deep copies of counters and offsets that only the render closure sees, so running
    /// render later rebuilds the box's children from the state at this moment. ConvertNodesCore
    /// itself gets the live lists, so any quote-depth changes it makes stay in the caller's offsets
    /// list.
    /// </summary>
    public static ElementNode5.ChildList ConvertChildNodes(NodeOptions options, IPropertySet box, List<int> offsets, Dictionary<string, List<int>> counters, ResourceCache2 resources, StateTracker tracker, object first, object second, ParserState5 context)
    {
        var newCounters = new Dictionary<string, List<int>>();
        foreach (var keyValuePair in counters)
        {
            newCounters[keyValuePair.Key] = new List<int>(keyValuePair.Value);
        }
        var newOffsets = new List<int>(offsets);
        Action render = () =>
        {
            var children = new ElementNode5.ChildList();
            if (options.GetDisplayType() == Brush2.ListItem)
            {
                var marker = CreateListMarker((Element8)box, newCounters, resources, context);
                if (marker != null)
                {
                    children.Add(marker);
                }
            }
            children.AddRangeAttached(ConvertChildNodes(options, box, newOffsets, newCounters, resources, tracker, context));
            box.Extent(children);
        };
        return ConvertNodesCore(options.GetContent(), box, counters, render, tracker, resources, offsets, options.GetQuotes(), first, second, null, context);
    }

    /// <summary>
    /// Makes a list marker from the item's list-style image. If there is none, or Load returns
    /// null, the marker is text: the list-style type formats the innermost value of one fixed
    /// counter, or 0 if that counter is absent. One particular type value means no marker at all.
    /// An inside marker is returned for the caller to add as a child. With the default position,
    /// the marker is attached to the item through Root and null is returned. Any other position
    /// returns null without attaching anything.
    /// </summary>
    public static IPropertySet CreateListMarker(Element8 item, Dictionary<string, List<int>> counters, ResourceCache2 resources, ParserState5 context)
    {
        IPropertySet marker;
        var style = item.Style();
        FilterPrimitive image = null;
        if (!string.IsNullOrEmpty(style.GetListStyleImage()))
        {
            image = resources.Load(style.GetListStyleImage(), item.Style());
        }
        if (image == null)
        {
            var listStyleType = style.GetListStyleType();
            if (string.Equals(StringDecoder2.GetString(1580699529), listStyleType))
            {
                return null;
            }
            if (!counters.TryGetValue(StringDecoder2.GetString(1580672018), out var values))
            {
                values = new List<int>();
                values.Add(0);
            }
            var counterStyle = context.GetParser().GetCounterStyles()[listStyleType];
            var text = counterStyle.GetKind().GetMessage(values[values.Count - 1]);
            // For these counter systems a fixed suffix is appended to the text, or placed in front
            // of it when the direction is not the default.
            if (counterStyle.GetSource() == EntryKind2.Numeric || counterStyle.GetSource() == EntryKind2.Alphabetic || counterStyle.GetSource() == EntryKind2.Fixed || counterStyle.GetSource() == EntryKind2.Additive)
            {
                if (item.Style().GetDirection() == default)
                {
                    text += StringDecoder2.GetString(1580704052);
                }
                else
                {
                    text = StringDecoder2.GetString(1580704052) + text;
                }
            }
            marker = ElementFactory10.CreateAttributeFor((IPropertySet)item, text, context);
        }
        else
        {
            marker = ElementFactory10.CreateNamedElement(item.Style(), image);
            ((IPrintable)marker).SetEnabled(true);
        }
        marker.Name(marker.GetName() + StringDecoder2.GetString(1580286538));
        var position = style.GetListStylePosition();
        var direction = style.GetDirection();
        // The gap is half the font size, converted by FromRoundedPercent. It goes on the right for
        // inside markers or the default direction, and on the left otherwise.
        var margin = CssValue.FromRoundedPercent((float)((CssValue)0.5f * style.GetFontSize()));
        marker.Style(ElementFactory10.ResolveNode(style, context));
        Node4.NodeAccess.GetUserData(marker.Style().GetNode()).SetFlag(Node4.NodeMutationEvents.EventCount);
        if (position == BoundsInfo.Inside || direction == default)
        {
            marker.Style().SetMarginRight(margin);
        }
        else
        {
            marker.Style().SetMarginLeft(margin);
        }
        if (position == BoundsInfo.Inside)
        {
            return marker;
        }
        if (position == default)
        {
            item.Root(marker);
        }
        return null;
    }

    /// <summary>
    /// Works post-order: children are processed before ProcessLeadingNodes runs on the parent, so
    /// wrappers created deeper down are already in place.
    /// </summary>
    public static IPropertySet ApplyLeadingPseudoStyle(IPropertySet node, ParserState5 context)
    {
        if (!(node is IContentWriter))
        {
            return node;
        }
        var children = new ElementNode5.ChildList();
        foreach (var child in node.Extent())
        {
            children.Add(ApplyLeadingPseudoStyle(child, context));
        }
        node.Extent(ProcessLeadingNodes(node, children, context));
        return node;
    }

    /// <summary>
    /// Acts only on IDocumentTree2 and ITableData containers. Non-split children get the
    /// container's mark: IsDirty for documents, IsCached for tables. Whitespace-only text is
    /// dropped. A reversed child is wrapped in a Block that takes the mark from it. So is an
    /// ILayoutState child of a vertical writing-mode container that is both IRenderable6 and
    /// IInlineFlow. A reversed IContentWriter is not kept itself: its wrapper takes its children
    /// and its style instead.
    /// </summary>
    public static ElementNode5.ChildList ProcessLeadingNodes(IPropertySet node, ElementNode5.ChildList children, ParserState5 context)
    {
        var isDocument = node is IDocumentTree2;
        var isTable = node is ITableData;
        if (!(node is IDocumentTree2) && !(node is ITableData))
        {
            return children;
        }
        var result = new ElementNode5.ChildList();
        foreach (var child in children)
        {
            if (!child.IsSplit())
            {
                if (isDocument)
                {
                    child.IsDirty(true);
                }
                else if (isTable)
                {
                    child.IsCached(true);
                }
            }
            if (child is IStyleSettings text)
            {
                var value = text.GetTitle();
                // In documents only text made of spaces is dropped; tables also drop any
                // all-whitespace text. Example: a text holding one tab survives in a document,
                // since Trim(' ') leaves it, but is dropped in a table. Empty text is dropped in
                // both.
                if (value.Trim(' ').Length == 0 || isTable && value.Length > 0 && value.Trim().Length == 0)
                {
                    continue;
                }
            }
            if (child.IsReversed())
            {
                IPropertySet wrapper;
                if (child is IContentWriter)
                {
                    wrapper = ElementFactory10.ConvertToKind(NodeKind8.Block, node, child.Extent(), context);
                    wrapper.Style(child.Style());
                }
                else
                {
                    var wrapperChildren = new ElementNode5.ChildList();
                    wrapperChildren.Add(child);
                    wrapper = ElementFactory10.ConvertToKind(NodeKind8.Block, node, wrapperChildren, context);
                }
                if (isDocument)
                {
                    wrapper.IsDirty(true);
                    child.IsDirty(false);
                }
                else if (isTable)
                {
                    wrapper.IsCached(true);
                    child.IsCached(false);
                }
                result.Add(wrapper);
            }
            else
            {
                if (child is ILayoutState && node is IRenderable6 && node is IInlineFlow)
                {
                    if (node.Style().GetWritingMode() == WritingMode2.VerticalRl || node.Style().GetWritingMode() == WritingMode2.VerticalLr)
                    {
                        var wrapperChildren = new ElementNode5.ChildList();
                        wrapperChildren.Add(child);
                        var wrapper = ElementFactory10.ConvertToKind(NodeKind8.Block, node, wrapperChildren, context);
                        if (isDocument)
                        {
                            wrapper.IsDirty(true);
                            child.IsDirty(false);
                        }
                        else if (isTable)
                        {
                            wrapper.IsCached(true);
                            child.IsCached(false);
                        }
                        result.Add(wrapper);
                        continue;
                    }
                }
                result.Add(child);
            }
        }
        return result;
    }

    /// <summary>
    /// Same post-order walk as ApplyLeadingPseudoStyle, ending in the same ProcessLeadingNodes call
    /// on each container.
    /// </summary>
    public static IPropertySet ApplyTrailingPseudoStyle(IPropertySet node, ParserState5 context)
    {
        if (!(node is IContentWriter))
        {
            return node;
        }
        var children = new ElementNode5.ChildList();
        foreach (var child in node.Extent())
        {
            children.Add(ApplyTrailingPseudoStyle(child, context));
        }
        node.Extent(ProcessLeadingNodes(node, children, context));
        return node;
    }

    public static bool TrimCollapsibleWhitespace(IPropertySet node)
    {
        return TrimCollapsibleWhitespace(node, false);
    }

    /// <summary>
    /// Normalizes whitespace in text items and threads a carry flag through siblings. The flag is
    /// true when the previous text ended with a fixed string; a following text that starts with
    /// that string loses its first character and is marked justified. The steps depend on
    /// white-space. Normal and nowrap also turn newlines into spaces unless the box name has a
    /// fixed prefix. Normal, nowrap and pre-line turn tabs into spaces and apply further pattern
    /// replacements, while every other mode resets the carry. Empty text passes the incoming flag
    /// through unchanged.
    /// </summary>
    public static bool TrimCollapsibleWhitespace(IPropertySet node, bool trimLastParagraph)
	{
        var ti = node as IStyleSettings;
        if (ti != null)
        {
            var text = ti.GetTitle();
            if (string.IsNullOrEmpty(text))
                return trimLastParagraph;
            // Applied in every white-space mode, before the mode-specific steps.
            text = Regex.Replace(text, StringDecoder2.GetString(1580286555), StringDecoder2.GetString(1580706464));
            var whiteSpace = node.Style().GetWhiteSpace();
            var flag = whiteSpace == AlignMode.NoWrap || whiteSpace == AlignMode.Normal;
            var flag2 = whiteSpace == AlignMode.NoWrap || whiteSpace == AlignMode.Normal || whiteSpace == AlignMode.PreLine;
            if (flag2)
                text = Regex.Replace(text, StringDecoder2.GetString(1580286573), StringDecoder2.GetString(1580706464));
            if (flag && !node.GetName().StartsWith(StringDecoder2.GetString(1580286591)))
                text = text.Replace('\n', ' ');
            if (flag2)
            {
                text = text.Replace('\t', ' ');
                text = Regex.Replace(text, StringDecoder2.GetString(1580286576), StringDecoder2.GetString(1580706615));
                // The carry is taken from the text as it was before the first character was
                // removed, so a text made only of that fixed string still passes the carry on.
                var other = text;
                if (trimLastParagraph
                    && text.StartsWith(StringDecoder2.GetString(1580706615)))
                {
                    text = text.Substring(1);
                    ti.SetJustified(true);
                }
                trimLastParagraph = other.EndsWith(StringDecoder2.GetString(1580706615));
            }
            else
                trimLastParagraph = false;
            ti.SetTitle(text);
            return trimLastParagraph;
        }
        if (node is IContentWriter)
        {
            // Text and CommentWrapper children share one carry chain, and other children are
            // trimmed with a fresh chain. A selected child breaks the chain when it is an
            // IPageSource or IPrintable, or when this node is not a CommentWrapper. Inside a
            // wrapper, a plain selected child lets the carry through, and unselected children
            // never touch it.
            var isWrapper = node is CommentWrapper;
            foreach (var child in node.Extent())
            {
                if (child is IStyleSettings || child is CommentWrapper)
                {
                    trimLastParagraph = TrimCollapsibleWhitespace(child, trimLastParagraph);
                }
                else
                {
                    TrimCollapsibleWhitespace(child, false);
                    if (child.IsSelected())
                    {
                        if (child is IPageSource || child is IPrintable || !isWrapper)
                        {
                            trimLastParagraph = false;
                        }
                    }
                }
            }
        }
        return trimLastParagraph;
    }

    /// <summary>
    /// Lazily partitions the children. Items that pass take are yielded as they are. Each run of
    /// other items is gathered into a new wrapper of the given kind, built with
    /// RebuildWithChildren, and yielded before the next taken item or at the end. Under an
    /// IDocumentTree2 parent the other items are dropped instead. Example: [a, x, y, b] with a and
    /// b taken gives a, W(x, y), b. Each enumeration repeats the work and creates new wrappers.
    /// </summary>
    public static IEnumerable<IPropertySet> FilterDescendants(IPropertySet parent, IEnumerable<IPropertySet> children, NodeKind8 kind, Func<IPropertySet, bool> take, ParserState5 context)
    {
        // By default an item is taken when its Font value equals kind.
        take ??= n => n.Font() == kind;
        var pending = new List<IPropertySet>();
        foreach (var item in children)
        {
            if (take(item))
            {
                if (pending.Count > 0)
                {
                    var wrapper = ElementFactory10.ConvertToKind(kind, parent, new ElementNode5.ChildList(), context);
                    yield return RebuildWithChildren(wrapper, pending, context);
                    pending = new List<IPropertySet>();
                }
                yield return item;
                continue;
            }
            if (!(parent is IDocumentTree2))
            {
                pending.Add(item);
            }
        }
        if (pending.Count > 0)
        {
            var wrapper = ElementFactory10.ConvertToKind(kind, parent, new ElementNode5.ChildList(), context);
            yield return RebuildWithChildren(wrapper, pending, context);
        }
    }

    private sealed partial class ConversionFlag : ScopeGuard2<bool>
    {
    }

    private sealed partial class ColorGridBuilder
    {
        /// <summary>
        /// Style index used as the last tie-break in WriteCell; every style WriteCell may see needs
        /// an entry here.
        /// </summary>
        public Dictionary<Border2, int> TypeIndices;
        /// <summary>
        /// Styles swapped after ranking; a style without an entry is stored unchanged.
        /// </summary>
        public Dictionary<Border2, Border2> Substitutions;
        /// <summary>
        /// Points at WriteCell; FillCellRange writes every edge through it.
        /// </summary>
        public CellWriter Writer;
        /// <summary>
        /// Vertical edges, indexed [row][column edge], with columns+1 edges per row.
        /// </summary>
        public BorderEntry[][] LeftGrid;
        /// <summary>
        /// Horizontal edges, indexed [row edge][column], with rows+1 edge rows.
        /// </summary>
        public BorderEntry[][] TopGrid;
        /// <summary>
        /// Colour given to every border in the restyling phase.
        /// </summary>
        public Color EmptyColor;
        /// <summary>
        /// Points at ApplyBorderStyle once the grids are resolved. ResetCell calls through it, so
        /// it must be set before ResetCell runs.
        /// </summary>
        public Action<IPropertySet, Direction3, float> CellSetter;

        /// <summary>
        /// Offers one side of a box's border for the edge at grid[y][x] and keeps it only if it
        /// outranks what is already there. Ranks compare the hidden flag, then the width, then the
        /// style index. Example: a Dashed border 3 wide (0, 3, 6) beats a Double 2 wide (0, 2, 8),
        /// because width comes before style, while a Hidden border 0 wide (1, 0, 9) beats both.
        /// </summary>
        internal void WriteCell(BorderEntry[][] grid, NodeOptions style, Direction3 side, int x, int y)
        {
            var direction = Border2.None;
            var width = default(CssValue);
            var color = default(Color);
            switch (side)
            {
                case Direction3.Left:
                    direction = style.GetBorderLeftStyle();
                    width = style.GetBorderLeftWidth();
                    color = style.GetBorderLeftColor();
                    break;
                case Direction3.Top:
                    direction = style.GetBorderTopStyle();
                    width = style.GetBorderTopWidth();
                    color = style.GetBorderTopColor();
                    break;
                case Direction3.Right:
                    direction = style.GetBorderRightStyle();
                    width = style.GetBorderRightWidth();
                    color = style.GetBorderRightColor();
                    break;
                case Direction3.Bottom:
                    direction = style.GetBorderBottomStyle();
                    width = style.GetBorderBottomWidth();
                    color = style.GetBorderBottomColor();
                    break;
            }
            var rank = Tuple.Create(direction == Border2.Hidden ? 1 : 0, (float)width, TypeIndices[direction]);
            direction = Substitutions.ContainsKey(direction) ? Substitutions[direction] : direction;
            var exists = grid[y][x].Item1;
            if (exists.Item1 < rank.Item1 || (exists.Item1 == rank.Item1 && exists.Item2 < rank.Item2) ||
                exists.Item1 == rank.Item1 && exists.Item2 == rank.Item2 && exists.Item3 < rank.Item3)
            {
                grid[y][x] = Tuple.Create(rank, Tuple.Create(direction, (float)width, color));
            }
        }

        /// <summary>
        /// Offers a box's four sides for the edges around a rectangle. Left and right go to the
        /// vertical edges at column and column+columnSpan in each covered row; top and bottom go to
        /// the horizontal edges at row and row+rowSpan in each covered column. Example: column 1,
        /// span 2, row 0, rowSpan 1 offers its left to LeftGrid[0][1], its right to LeftGrid[0][3],
        /// its top to TopGrid[0][1] and [0][2], and its bottom to TopGrid[1][1] and [1][2].
        /// </summary>
        internal void FillCellRange(IPropertySet node, int column, int row, int columnSpan, int rowSpan)
        {
            var style = node.Style();
            foreach (var y in SequenceHelpers.Range(row, rowSpan))
            {
                Writer(LeftGrid, style, Direction3.Left, column, y);
                Writer(LeftGrid, style, Direction3.Right, column + columnSpan, y);
            }
            foreach (var x in SequenceHelpers.Range(column, columnSpan))
            {
                Writer(TopGrid, style, Direction3.Top, x, row);
                Writer(TopGrid, style, Direction3.Bottom, x, row + rowSpan);
            }
        }

        /// <summary>
        /// Sets one side to a solid border of half the given width in EmptyColor; a side value
        /// outside the four cases leaves the box unchanged.
        /// </summary>
        internal void ApplyBorderStyle(IPropertySet node, Direction3 side, float width)
        {
            switch (side)
            {
                case Direction3.Left:
                    node.Style().SetBorderLeftStyle(Border2.Solid);
                    node.Style().SetBorderLeftWidth((CssValue)(width / 2f));
                    node.Style().SetBorderLeftColor(EmptyColor);
                    return;
                case Direction3.Top:
                    node.Style().SetBorderTopStyle(Border2.Solid);
                    node.Style().SetBorderTopWidth((CssValue)(width / 2f));
                    node.Style().SetBorderTopColor(EmptyColor);
                    return;
                case Direction3.Right:
                    node.Style().SetBorderRightStyle(Border2.Solid);
                    node.Style().SetBorderRightWidth((CssValue)(width / 2f));
                    node.Style().SetBorderRightColor(EmptyColor);
                    return;
                case Direction3.Bottom:
                    node.Style().SetBorderBottomStyle(Border2.Solid);
                    node.Style().SetBorderBottomWidth((CssValue)(width / 2f));
                    node.Style().SetBorderBottomColor(EmptyColor);
                    return;
            }
        }

        /// <summary>
        /// Zeroes all four sides through CellSetter. It is used for rows, groups and columns, whose
        /// border widths the cells take instead.
        /// </summary>
        internal void ResetCell(IPropertySet node)
        {
            CellSetter(node, Direction3.Top, 0f);
            CellSetter(node, Direction3.Right, 0f);
            CellSetter(node, Direction3.Bottom, 0f);
            CellSetter(node, Direction3.Left, 0f);
        }
    }

    /// <summary>
    /// Matches WriteCell's signature, so FillCellRange can write through the Writer field.
    /// </summary>
    private delegate void CellWriter(BorderEntry[][] grid, NodeOptions style, Direction3 side, int x, int y);

    /// <summary>
    /// Test that MatchesTextPredicate applies to a text item's title.
    /// </summary>
    internal delegate bool StringPredicate(string value);
}
