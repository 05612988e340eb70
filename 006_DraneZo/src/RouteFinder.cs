/// <summary>
/// Tries to treat a chart node's parent, whose text parses as a short label, as a heading by
/// matching it against labels found in commands above and below, then merges the parent into the
/// node. FindBestEntry decides: ParseNode reads the parent, and SearchUpward and SearchDownward
/// walk the Above and Below command chains, calling FindCandidate on each. AppendRoute applies the
/// result: with no words claimed yet it first links a sibling via FindSiblingNode and
/// CreateSegment, then LinkNodes styles, trims and merges. The words list is shared between calls
/// and collects each claimed first word.
/// </summary>
internal sealed class RouteFinder : DynamicMemberBase {
    public RouteFinder() {
        InitializeBase(this);
    }
    protected static void InitializeBase(RouteFinder finder) {
    }
    /// <summary>
    /// Looks above and below the parent of a node for a matching short label that can serve as its heading.
    /// </summary>
    public static ChainLink FindBestEntry(ChartNode node, DynamicArray<object> words) {
        // A node without a parent has nothing to serve as its heading.
        if (node.Parent == null) {
            return null;
        }
        ChainLink candidate = ParseNode(node.Parent);
        if (candidate != null) {
            // Matching goes on only when the combined height stays below the parent's width times
            // LayoutHelper3.DefaultLimit.
            if (node.Parent.CombinedHeight(node) < node.Parent.Width() * LayoutHelper3.DefaultLimit) {
                ChainLink below = null;
                ChainLink above = null;
                // Both locals start as null, so both searches always run here.
                if (above == null) {
                    above = SearchUpward(node.Parent, candidate, node.GetCommand());
                }
                int index;
                WordBox word;
                if (below == null) {
                    below = SearchDownward(node.Parent, candidate, node.GetCommand());
                    // Fallback scan over claimed words: the loop keeps overwriting below, so the
                    // last word separated from the parent supplies the style.
                    if (below == null) {
                        index = 0;
                        while (index < words.Count) {
                            word = (WordBox)words[index];
                            index++;
                            if (word.IsSeparatedFrom(node.Parent)) {
                                below = word.Style;
                            }
                        }
                    }
                }
                bool noBelow = below == null;
                bool noAbove = above == null;
                if (!noBelow) {
                    // Once a label below exists the candidate is disabled, and it stays disabled
                    // if returned on either path below.
                    candidate.IsEnabled = false;
                    if (candidate.IsReverseOf(below)) {
                        // Amount is the node's offset from its parent, for example node position
                        // 30 and parent position 12 give 18.
                        candidate.Amount = node.Position - node.Parent.Position;
                        return candidate;
                    }
                    if (candidate.HasSameShape(below) && candidate.Path == StringDecoder2.GetString(1580726572)) {
                        candidate.Amount = node.Position - node.Parent.Position;
                        return candidate;
                    }
                } else if (!noAbove) {
                    // With only a label above, the candidate must carry the Compact or Extended
                    // marker, compared by reference, and the label above must be its reverse; it
                    // is then enabled.
                    if (ReferenceEquals(candidate.Marker, MarkerKind2.Compact) || ReferenceEquals(candidate.Marker, MarkerKind2.Extended)) {
                        if (above.IsReverseOf(candidate)) {
                            candidate.Amount = node.Position - node.Parent.Position;
                            candidate.IsEnabled = true;
                            return candidate;
                        }
                    }
                }
            }
        }
        // Every failed check ends here with null.
        return null;
    }
    /// <summary>
    /// Links the candidate to the node and records the claimed words.
    /// </summary>
    public static void AppendRoute(ChainLink link, ChartNode node, DynamicArray<object> words) {
        ChartNode sibling;
        WordBox segment;
        // Only the first call, with an empty list, links a sibling first, so its word is recorded
        // before this node's.
        if (words.Count == 0) {
            sibling = FindSiblingNode(link, node);
            if (sibling != null) {
                segment = CreateSegment(sibling);
                if (segment != null) {
                    words.Add(segment);
                }
            }
        }
        ChartNode parent = node.Parent;
        // The id comes from the root's counter and is set before LinkNodes hands the link to the
        // first word.
        link.SourceId = node.GetCommand().Owner.GetRoot().NextId();
        LinkNodes(node, link);
        // Read after LinkNodes, which left the parent with only its first word, now styled with
        // this link.
        words.Add((WordBox)parent.Words[0]);
    }
    /// <summary>
    /// Needs a node with a parent; returns null when the parent's text is not a label, otherwise
    /// links the node enabled with its offset and returns the parent's first word.
    /// </summary>
    public static WordBox CreateSegment(ChartNode node) {
        ChartNode parent = node.Parent;
        ChainLink link = ParseNode(parent);
        if (link != null) {
            link.Amount = node.Position - parent.Position;
            link.IsEnabled = true;
            link.SourceId = parent.GetCommand().Owner.GetRoot().NextId();
            LinkNodes(node, link);
            return (WordBox)parent.Words[0];
        }
        return null;
    }
    /// <summary>
    /// Scans the groups of the parent track for one whose first stop carries the link's label.
    /// </summary>
    public static ChartNode FindSiblingNode(ChainLink link, ChartNode node) {
        ChartNode parent = node.Parent;
        RouteGroup layout = parent.GetLayout();
        Command track = layout.ParentTrack;
        string label = link.GetLabel();
        int index = 0;
        DynamicArray<object> groups = track.Groups;
        while (index < groups.Count) {
            RouteGroup group = (RouteGroup)groups[index];
            index++;
            // The scan ends at the first group whose Top is not greater than the layout's Top, so
            // only groups listed before it are considered.
            if (group.Top <= layout.Top) {
                break;
            }
            // A match needs the first stop's text to equal the label, more than one stop, and next
            // offsets within 10 percent of each other.
            if (((ChartNode)group.GetStops()[0]).GetContentText() == label && group.GetStops().Count > 1 && PixelMath.IsWithinPercent(parent.GetNextOffset(), ((ChartNode)group.GetStops()[0]).GetNextOffset(), 10d)) {
                return ((ChartNode)group.GetStops()[0]).Sibling;
            }
        }
        return null;
    }
    /// <summary>
    /// Visits the stops of every group lying strictly above or below the node by Top and separated
    /// from it, parsing each as a label on the same route. Upward the first match ends the scan;
    /// downward later matches overwrite earlier ones, so the last one in scan order wins.
    /// </summary>
    public static ChainLink FindCandidate(ChartNode node, ChainLink link, Command command, bool upward) {
        if (command == null) {
            return null;
        }
        int groupIndex, stopIndex;
        ChartNode stop;
        ChainLink found = null;
        groupIndex = 0;
        ChainLink match;
        DynamicArray<object> groups = command.Groups;
        while (groupIndex < groups.Count) {
            RouteGroup group = (RouteGroup)groups[groupIndex];
            groupIndex++;
            stopIndex = 0;
            DynamicArray<object> stops = group.GetStops();
            while (stopIndex < stops.Count) {
                stop = (ChartNode)stops[stopIndex];
                stopIndex++;
                if (upward) {
                    // A stop at the same Top as the node is skipped in both directions.
                    if (stop.Top >= node.Top) {
                        continue;
                    }
                } else if (stop.Top <= node.Top) {
                    continue;
                }
                if (node.IsSeparatedFrom(stop)) {
                    match = ParseNode(stop);
                    if (match != null && link.IsSameRoute(match)) {
                        found = match;
                        if (upward) {
                            break;
                        }
                    }
                }
            }
            // Leaves the outer loop too, so the upward result is the first match found.
            if (upward && found != null) {
                break;
            }
        }
        return found;
    }
    /// <summary>
    /// Recurses through Above until a command yields a match or the chain ends with null.
    /// </summary>
    public static ChainLink SearchUpward(ChartNode node, ChainLink link, Command command) {
        if (command == null) {
            return null;
        }
        ChainLink found = FindCandidate(node, link, command, true);
        if (found == null) {
            return SearchUpward(node, link, command.Above);
        }
        return found;
    }
    /// <summary>
    /// Same recursion as SearchUpward, following Below instead.
    /// </summary>
    public static ChainLink SearchDownward(ChartNode node, ChainLink link, Command command) {
        if (command == null) {
            return null;
        }
        ChainLink found = FindCandidate(node, link, command, false);
        if (found == null) {
            return SearchDownward(node, link, command.Below);
        }
        return found;
    }
    /// <summary>
    /// Order matters: the first word takes the link as its style before the other words are
    /// dropped, then the parent is merged into the node and its cluster reset.
    /// </summary>
    public static void LinkNodes(ChartNode node, ChainLink link) {
        ChartNode parent = node.Parent;
        WordBox first = (WordBox)parent.Words[0];
        first.Style = link;
        TrimChildren(parent);
        parent.MergeInto(node, default(OptionalValue<bool>));
        parent.LineStyle = ProviderRegistry3.SecondProvider;
        HitGrouper.ResetCluster(parent, parent.GetCommand().Owner);
    }
    public static void TrimChildren(ChartNode node) {
        // Keeps only the first word; the parent is expected to hold at least one.
        node.Words.RemoveRange(1, node.Words.Count - 1);
    }
    /// <summary>
    /// Tokens from text longer than two characters never count; for two-character text the second
    /// character is also checked.
    /// </summary>
    public static bool IsSeparatorToken(string text, string line, int length) {
        if (length > 2) {
            return false;
        }
        if (!TextUtilities.ContainsKeyword(text)) {
            return false;
        }
        if (length == 2) {
            if (StringFunctions.SubstringOptional(line, 1, new OptionalValue<int>(1, true)) != StringDecoder2.GetString(1580704052) || StringFunctions.SubstringOptional(line, 1, new OptionalValue<int>(1, true)) == StringDecoder2.GetString(1580704161)) {
                return false;
            }
        }
        return true;
    }
    /// <summary>
    /// Tries to read a short label from the node's text. Returns null on mismatch.
    /// </summary>
    public static ChainLink ParseNode(ChartNode node) {
        ChainLink link = new ChainLink();
        link.Code = string.Empty;
        // The result is discarded; the call stores an option built from the first word's color in
        // the link's properties.
        _ = (ColorMatchOption)StringOps.GetOrAdd(link.Properties, StringDecoder2.GetString(1580696711), 1247572323, new ColorMatchOption((string)null, new OptionalValue<int>(((WordBox)node.Words[0]).Color, true)));
        link.Timestamp = ((WordBox)node.Words[0]).Position;
        string current;
        int group;
        // Trimmed text sets the length limit, while the loop reads characters from the untrimmed
        // content by index.
        string text = node.GetContentText().TrimEnd();
        link.Id = 0;
        group = 0;
        bool separated = false;
        int length = text.Length;
        // Labels are at most six characters after trimming the end.
        if (length > 6) {
            return null;
        }
        for (int i = 0; i < length; i++) {
            current = StringFunctions.SubstringOptional(node.GetContentText(), i, new OptionalValue<int>(1, true));
            if (TextUtilities.IsWhiteSpaceOnly(current)) {
                // Leading whitespace marks the label as Compact.
                if (i == 0) {
                    link.Marker = MarkerKind2.Compact;
                }
                // On entering a new group the collected path is parsed as an integer into Numbers
                // and a new path starts; within the same group characters are appended.
                if (link.Id != group) {
                    if (current == StringDecoder2.GetString(1580706923)) {
                        return null;
                    }
                    link.Numbers.Add(TextEscaper.ParseInteger(link.Path).Value);
                    link.Id = group;
                    link.Path = current;
                    link.IsRelative = true;
                    link.Code = string.Empty;
                } else {
                    link.Path = StringOps.Concat(link.Path, current);
                }
            } else if (IsSeparatorToken(current, node.GetContentText(), length)) {
                link.Marker = MarkerKind2.Extended;
                link.Path = current;
                if (link.Id != group) {
                    link.Numbers.Add(TextUtilities.IndexOfKeyword(link.Path));
                    link.Id = group;
                    link.Path = current;
                    link.IsRelative = true;
                    link.Code = string.Empty;
                }
            } else if (current == StringDecoder2.GetString(1580704052)) {
                // Only the first such character sets Code; each one advances the group counter.
                if (!separated) {
                    separated = true;
                    link.Code = StringDecoder2.GetString(1580704052);
                }
                group++;
            } else if (!(current == StringDecoder2.GetString(1580704161)) || i != text.Length - 1) {
                return null;
            }
        }
        // A label is returned only if a separator character was seen or the whole text equals one
        // fixed string.
        if (separated || text == StringDecoder2.GetString(1580726572)) {
            StringOps.SetValue(link.Properties, StringDecoder2.GetString(1580717151), 1280549057, ((WordBox)node.Words[0]).Height());
            // The payload value is unboxed as int, then stored as double.
            StringOps.SetValue(link.Properties, StringDecoder2.GetString(1580698838), 69051697, (double)(int)StringOps.GetValue(((WordBox)node.Words[0]).BuildPayload(), StringDecoder2.GetString(1580698838), 69051697, true));
            return link;
        }
        return null;
    }
}
