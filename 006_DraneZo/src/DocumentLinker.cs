/// <summary>
/// Gives chart nodes parsed sources and sorts them into layout columns. ProcessDocument first runs
/// TryUnifyStyle, which fills the shared title and label in the state. It then calls ProcessPages
/// with label resolution on only if that scan found one consistent title. ProcessPages resolves
/// each stop through ResolveTextLabel, gathers matching plain sources into Columns, and prunes
/// overlaps between layouts.
/// </summary>
internal sealed class DocumentLinker : DynamicMemberBase
{
    public DocumentLinker()
    {
        Initialize(this);
    }
    protected static void Initialize(DocumentLinker linker)
    {
    }
    public static void ProcessDocument(ComponentState state)
    {
        if (TryUnifyStyle(state))
        {
            ProcessPages(state, true);
        }
        else
        {
            ProcessPages(state, false);
        }
    }

    /// <summary>
    /// A node joins Columns only when ResolveTextLabel has already given it a plain Source whose
    /// text equals the owner's number as rendered by TextEscaper.
    /// </summary>
    public static void AddIfMatching(ChartNode node, GridLayout3 layout)
    {
        if ((node.Source != null)
            && (node.Source.IsPlain)
            && (node.Source.Text == TextEscaper.DescribeValue(layout.GetOwner().GetNumber())))
        {
            layout.Columns.Add(node);
        }
    }

    public static void ProcessPages(ComponentState state, bool resolveLabels)
    {
        // Columns are gathered only with more than one section, but the overlap pass below runs
        // either way.
        bool hasSeveralSections = (state.Sections.Count > 1);
        foreach (GridLayout3 layout in state.GetLayers())
        {
            foreach (RouteGroup group in layout.Groups)
            {
                foreach (ChartNode node in group.GetStops())
                {
                    ResolveTextLabel(node, state.Title, state.Label, resolveLabels);

                    if (hasSeveralSections)
                    {
                        AddIfMatching(node, layout);
                    }
                }
            }
        }

        // This runs after every layout has collected its columns, so overlaps are checked across
        // all layouts.
        foreach (GridLayout3 layout in state.GetLayers())
        {
            foreach (GridLayout3 other in state.GetLayers())
            {
                if (other != layout)
                {
                    RemoveMatchingItems(layout, other);
                }
            }
        }
    }

    /// <summary>
    /// For each source column, counts the target columns it overlaps, with the count reset per
    /// item. Any nonzero count asks target.Columns to remove that same item object. ProcessPages
    /// calls this for every ordered pair of distinct layouts, so each pair is handled in both
    /// directions.
    /// </summary>
    public static void RemoveMatchingItems(GridLayout3 source, GridLayout3 target)
    {
        int matches = 0;
        foreach (ChartNode item in source.Columns)
        {
            matches = 0;
            foreach (ChartNode other in target.Columns)
            {
                if (item.OverlapsInterval(other))
                {
                    matches++;
                }
            }

            if (matches != 0)
            {
                target.Columns.Remove(item);
            }
        }
    }
    /// <summary>
    /// The first parsed stop sets state.Title, and the first one with a second part sets
    /// state.Label. A later mismatch in either part returns false at once and keeps the values
    /// already stored. The method also returns false when no stop gave a title.
    /// </summary>
    public static bool TryUnifyStyle(ComponentState state)
    {
        Owner2 parsed;
        foreach (GridLayout3 layout in state.GetLayers())
        {
            foreach (Command row in layout.Rows)
            {
                foreach (RouteGroup group in row.Groups)
                {
                    foreach (ChartNode node in group.GetStops())
                    {
                        parsed = Owner2.Parse(node.GetContentText());
                        if (parsed != null)
                        {
                            if (state.Title == null)
                            {
                                // While no title is set, a stop whose partner holds a numeric
                                // string is skipped, so it cannot set the title.
                                if (node.Partner != null && TextUtilities.IsNumericString(node.Partner.GetContentText()))
                                {
                                    continue;
                                }
                                state.Title = parsed.FirstPart;
                            }
                            else if (state.Title != parsed.FirstPart)
                            {
                                return false;
                            }

                            if (parsed.SecondPart != null)
                            {
                                if (state.Label == null)
                                {
                                    state.Label = parsed.SecondPart;
                                }
                                else if (state.Label != parsed.SecondPart)
                                {
                                    return false;
                                }
                            }
                        }
                    }
                }
            }
        }

        if (state.Title == null)
        {
            return false;
        }

        return true;
    }
    /// <summary>
    /// Acts only on non-head nodes holding exactly one cluster with exactly one item. Other text is
    /// built against the title and label only when resolveLabels is true. The result is kept only
    /// if it has a label or is plain.
    /// </summary>
    public static void ResolveTextLabel(ChartNode node, string title, string label, bool resolveLabels)
    {
        if (!node.IsGroupHead && node.Entries.Count == 1 && ((Cluster)node.Entries[0]).Items.Count == 1)
        {
            string content = ((Cluster)node.Entries[0]).GetFirstItem().GetText().Trim();

            if (TextUtilities.IsSignedNumber(content))
            {
                // Longer numbers get no source: "-1234567890" (11 characters) passes,
                // "123456789012" (12) does not.
                if (content.Length > 11)
                {
                    return;
                }
                node.Source = new Owner2();
                node.Source.IsPlain = true;
                node.Source.IsShort = true;
                node.Source.Text = content;
            }
            else if (resolveLabels)
            {
                Owner2 parsed = Owner2.Build(content, title, label);
                if (parsed != null)
                {
                    if (parsed.HasLabel || parsed.IsPlain)
                    {
                        node.Source = parsed;
                    }
                }
            }
        }
    }
}
