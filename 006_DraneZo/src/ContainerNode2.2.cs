/// <summary>
/// Builds a position-keyed table of child jobs for a container element during Layout. Children of
/// one kind are repeated by a count attribute, moved to a requested 1-based position, processed,
/// and copied into Children. If none qualify, blank jobs are made to match the widest node found by
/// DocumentLoader2.CollectMatching. ApplyPages later walks Children by those integer keys and hands
/// each job the source's page number, so Layout must run first and Source must be set.
/// </summary>
internal sealed class ContainerNode2 : ActionBase3
{
    public int Index;
    public bool IsCollapsed;
    public System.Collections.Hashtable Children = new System.Collections.Hashtable();
    public System.Collections.Hashtable OrderedChildren = new System.Collections.Hashtable();
    public System.Collections.Hashtable PendingChildren = new System.Collections.Hashtable();
    public int Level;
    public KeywordToken54 Owner;
    public SourceElement Source;
    public bool IsActive;
    public int Order;
    public bool IsLocked;
    public int Weight;
    public int Priority;
    public KeywordToken53 Template;
    public int Width;
    public int Height;
    public string Label;
    public int Offset;

    public ContainerNode2(ActionBase3 parent, AttributeMap attributes, string name)
        : base(parent, attributes, name)
    {
        this.Order = 0;
        this.IsActive = false;
        this.Index = 0;
        this.Owner = null;
        this.Template = null;
        this.IsCollapsed = false;
        this.IsLocked = false;
        // Replaces the Hashtable made by the field initializer, while OrderedChildren and
        // PendingChildren keep theirs. Source stays null until assigned.
        this.Children = new System.Collections.Hashtable();
    }

    /// <summary>
    /// Unlike GetDepth, this does not guard against a null Source.
    /// </summary>
    public int GetSourceIndex()
    {
        return this.Source.GetIndex();
    }

    public override void Layout()
    {
        // References are resolved before CollectChildren reads child attributes.
        this.ResolveReferences(this);
        this.CollectChildren();
    }

    private void CollectChildren()
    {
        int index = 0;
        // With no child nodes, both tables keep their previous contents.
        if (ChildNodes.Count > 0)
        {
            this.OrderedChildren.Clear();
            foreach (ActionBase3 child in ChildNodes)
            {
                if (!child.GetKind().Equals(StringTable5.Lookup(-844726377)))
                {
                    continue;
                }
                // The first count attribute wins when both are present, and a count of 0 or less
                // adds nothing. Example: child A with count 2 and child B with no count give 0:A,
                // 1:A, 2:B.
                if (child.Attributes.Contains(StringTable5.Lookup(-844717067)))
                {
                    int count = System.Convert.ToInt32(child.Attributes[StringTable5.Lookup(-844717067)]);
                    for (int n = 0; n < count; n++)
                    {
                        this.OrderedChildren.Add(index, child);
                        index++;
                    }
                }
                else if (child.Attributes.Contains(StringTable5.Lookup(-844676768)))
                {
                    int count = System.Convert.ToInt32(child.Attributes[StringTable5.Lookup(-844676768)]);
                    for (int n = 0; n < count; n++)
                    {
                        this.OrderedChildren.Add(index, child);
                        index++;
                    }
                }
                else
                {
                    this.OrderedChildren.Add(index, child);
                    index++;
                }
            }
            for (int position = 0; position < this.OrderedChildren.Count; position++)
            {
                if ((this.OrderedChildren[position] as JobContext).Attributes.ContainsKey(StringTable5.Lookup(-844726364)))
                {
                    string text = System.Convert.ToString((this.OrderedChildren[position] as JobContext).Attributes[StringTable5.Lookup(-844726364)]);
                    // The attribute is 1-based, so a value of 3 gives target 2. Example: 0:A, 1:B,
                    // 2:C, with A asking for 3, become 0:C, 1:B, 2:A. A missing target key leaves
                    // a blank JobContext at the old position. Because the loop re-reads Count, it
                    // can also extend the table.
                    int target = System.Convert.ToInt32(text) - 1;
                    if (target != position)
                    {
                        JobContext moved = this.OrderedChildren[position] as JobContext;
                        if (this.OrderedChildren[target] != null)
                        {
                            this.OrderedChildren[position] = this.OrderedChildren[target];
                        }
                        else
                        {
                            this.OrderedChildren[position] = new JobContext(this, new AttributeMap(), string.Empty);
                        }
                        this.OrderedChildren[target] = moved;
                    }
                }
            }

            // This runs only when no child qualified. CollectMatching fills matches, and each
            // match is scored by how many of its cell-kind children are LayoutContext. Counting
            // stops before a cell whose first property resolves to a given table value, and just
            // after a cell whose second property does.
            if (this.OrderedChildren.Count == 0)
            {
                System.Collections.Hashtable matches = new System.Collections.Hashtable();
                DocumentLoader2.CollectMatching(this, StringTable5.Lookup(-844714937), new System.Collections.Hashtable(), out matches);
                int maxCells = 0;
                ActionBase3 widest = null;
                foreach (System.Collections.DictionaryEntry match in matches)
                {
                    int cells = 0;
                    foreach (ActionBase3 cell in (match.Value as ActionBase3).ChildNodes)
                    {
                        if (cell.GetKind().Equals(StringTable5.Lookup(-844717399)))
                        {
                            LayoutContext layout = cell as LayoutContext;
                            if (layout != null)
                            {
                                if (layout.Properties.ContainsKey(StringTable5.Lookup(-844702526)) && (layout.Properties[StringTable5.Lookup(-844702526)] as FactoryProduct254).ResolvedValue == StringTable5.Lookup(-844711448))
                                {
                                    break;
                                }
                                cells++;
                                if (layout.Properties.ContainsKey(StringTable5.Lookup(-844702511)) && (layout.Properties[StringTable5.Lookup(-844702511)] as PathMatchedItem).ResolvedValue == StringTable5.Lookup(-844711448))
                                {
                                    break;
                                }
                            }
                        }
                    }
                    // The strict comparison keeps the first best-scoring match in Hashtable
                    // enumeration order, which is unspecified. A best score of 0 leaves widest
                    // null, so nothing is added.
                    if (cells > maxCells)
                    {
                        maxCells = cells;
                        widest = match.Value as ActionBase3;
                    }
                }
                if (widest != null)
                foreach (ActionBase3 cell in widest.ChildNodes)
                {
                    if (cell.GetKind().Equals(StringTable5.Lookup(-844717399)))
                    {
                        // Adds one blank job per cell-kind child of the widest match, keyed from 0
                        // upward because the table is empty here.
                        this.OrderedChildren.Add(this.OrderedChildren.Count, new JobContext(this, new AttributeMap(), string.Empty));
                    }
                }
            }
            // Process runs in the Hashtable's enumeration order, which need not follow the keys.
            // Children ends up with the same key-to-job pairs as OrderedChildren.
            this.Children.Clear();
            foreach (System.Collections.DictionaryEntry entry in this.OrderedChildren)
            {
                (entry.Value as JobContext).Process();
                this.Children.Add(entry.Key, entry.Value);
            }
        }
    }

    public override void SetContext(ChangeArgs args)
    {
        this.Changes = args;
    }

    /// <summary>
    /// Returns 0 when Source is unset instead of throwing.
    /// </summary>
    public override int GetDepth()
    {
        if (this.Source == null)
        {
            return 0;
        }
        return this.Source.GetDepth();
    }

    public override string GetKind()
    {
        return StringTable5.Lookup(-844717856);
    }

    /// <summary>
    /// Reads keys 0 to Count-1, matching how CollectChildren numbered them, and skips any missing
    /// key, which yields null. Source must be set, and its page number is read once per job.
    /// </summary>
    public void ApplyPages()
    {
        for (int i = 0; i < this.Children.Count; i++)
        {
            JobContext job = (JobContext)this.Children[i];
            if (job != null)
            {
                job.ApplyPage(this.Source.GetPageNumber());
            }
        }
    }
}
