/*
 * Turns presentation nodes, concepts, dimension columns and fact rows into an ordered list of
 * header and data sections for one report table. Callers first fill the lazily created lists.
 * BuildCells then numbers the concepts, PrepareColumns derives concept orders from the
 * presentation tree and sorts the columns, FillRowValues gives each row a list of sort keys, and
 * GroupRows sorts the rows and emits sections. The order matters: GroupRows reads the keys from
 * FillRowValues and the cell map from BuildCells, and FillRowValues reads the orders and column
 * maps set up by PrepareColumns.
 */
using System;
using System.Collections.Generic;

/// <summary>Builds the columns, rows and sections of a report table</summary>
internal sealed class TableBuilder
{
    private XbrlReportBuilder reportBuilder;
    private bool enabled;
    private String label;
    private String caption;
    private List<ConceptWeightMap> columns;
    private List<FactRecord> rows;
    private List<ContextEntry> concepts;
    private List<IndexedItem> cells;
    private List<SourceInfo> sections;
    /// <summary>
    /// Cached delegates over static methods, created on first use and shared by all instances.
    /// </summary>
    private static Comparison<ContextEntry> conceptComparison;
    private static Comparison<FactRecord> rowComparison;
    private List<PresentationArcNode> nodes = new List<PresentationArcNode>();
    private List<String> names = new List<String>();
    private bool showHeaders = true;
    /// <summary>
    /// Maps each concept to its numbered cell; filled by BuildCells and read by AddToSection and
    /// CreateSection.
    /// </summary>
    private Dictionary<ContextEntry, IndexedItem> cellsByConcept = new Dictionary<ContextEntry, IndexedItem>();
    /// <summary>
    /// Keyed by namespace URI plus concept name. The values encode presentation position as built
    /// in CollectChildOrders.
    /// </summary>
    private Dictionary<String, decimal> conceptOrders = new Dictionary<String, decimal>();
    private Dictionary<String, String> conceptLabels = new Dictionary<String, String>();

    internal TableBuilder(XbrlReportBuilder builder)
    {
        reportBuilder = builder;
    }

    public bool IsEnabled()
    {
        return enabled;
    }

    public void SetEnabled(bool value)
    {
        enabled = value;
    }

    public String GetLabel()
    {
        return label;
    }

    public void SetLabel(String value)
    {
        label = value;
    }

    public String GetCaption()
    {
        return caption;
    }

    public void SetCaption(String value)
    {
        caption = value;
    }

    public List<PresentationArcNode> GetNodes()
    {
        return nodes;
    }

    public List<String> GetNames()
    {
        return names;
    }

    public bool GetShowHeaders()
    {
        return showHeaders;
    }

    public void SetShowHeaders(bool value)
    {
        showHeaders = value;
    }

    /// <summary>
    /// Each list getter creates its list on first call, so a field stays null until its getter is
    /// used.
    /// </summary>
    public List<ConceptWeightMap> GetColumns()
    {
        if (columns == null)
        {
            columns = new List<ConceptWeightMap>();
        }

        return columns;
    }

    public List<FactRecord> GetRows()
    {
        if (rows == null)
        {
            rows = new List<FactRecord>();
        }

        return rows;
    }

    public List<ContextEntry> GetConcepts()
    {
        if (concepts == null)
        {
            concepts = new List<ContextEntry>();
        }

        return concepts;
    }

    public List<IndexedItem> GetCells()
    {
        if (cells == null)
        {
            cells = new List<IndexedItem>();
        }

        return cells;
    }

    public List<SourceInfo> GetSections()
    {
        if (sections == null)
        {
            sections = new List<SourceInfo>();
        }

        return sections;
    }

    public void BuildCells()
    {
        // Does nothing if GetConcepts was never called. Concepts are sorted by period date so that
        // cell indexes 0, 1, 2... follow period order.
        if (concepts != null)
        {
            if (conceptComparison == null)
                conceptComparison = new Comparison<ContextEntry>(CompareByPeriod);
            concepts.Sort(conceptComparison);

            int count = 0;
            IndexedItem cell;
            foreach (ContextEntry o in concepts)
            {
                cell = new IndexedItem(count++, o);
                GetCells().Add(cell);
                // Dictionary.Add throws ArgumentException for a concept listed twice, and likewise
                // if BuildCells runs a second time.
                cellsByConcept.Add(o, cell);
            }
        }
    }

    private void CollectOrders()
    {
        decimal order;
        String key;
        String key2;
        foreach (PresentationArcNode dr in GetNodes())
        {
            order = new decimal(0);
            // A node without an arc gets order 0. The first occurrence of a concept keeps its
            // order and label, and later occurrences are ignored.
            if (dr.nvp() != null)
                order = dr.nvp().Order;
            key = dr.gbr().NamespaceUri + dr.gbr().Name;
            if (!conceptOrders.ContainsKey(key))
                conceptOrders.Add(key, order);
            key2 = key;
            // The label key is the concept key plus the preferred label URI, or plus a fixed
            // string-table suffix when there is none.
            if (dr.nvp() != null && dr.nvp().PreferredLabel != null && !string.IsNullOrEmpty(dr.nvp().PreferredLabel.AbsoluteUri))
            {
                key2 = key2 + dr.nvp().PreferredLabel.AbsoluteUri;
            }
            else
            {
                key2 = key2 + StringTable2.fmp(1901549010);
            }

            if (!conceptLabels.ContainsKey(key) && reportBuilder.GetLabelMap().ContainsKey(key2))
            {
                conceptLabels.Add(key, reportBuilder.GetLabelMap()[key2]);
            }

            this.CollectChildOrders(dr, order);
        }
    }

    private void CollectChildOrders(PresentationArcNode syn, decimal pOrder)
    {
        decimal order;
        String netKey;
        String refKey;
        foreach (PresentationArcNode sn in syn.nvq())
        {
            order = new decimal(0);
            if (sn.nvp() != null)
                order = sn.nvp().Order;
            // A child's order is its parent's order times 10 plus its own. Top node 2 with child 3
            // gives 23, and that child's child 1 gives 231.
            order = pOrder * new decimal(10) + order;
            netKey = sn.gbr().NamespaceUri + sn.gbr().Name;
            if (!conceptOrders.ContainsKey(netKey))
                conceptOrders.Add(netKey, order);

            refKey = netKey;
            if (sn.nvp() != null && sn.nvp().PreferredLabel != null && !string.IsNullOrEmpty(sn.nvp().PreferredLabel.AbsoluteUri))
            {
                refKey = refKey + sn.nvp().PreferredLabel.AbsoluteUri;
            }
            else
            {
                refKey = refKey + StringTable2.fmp(1901549010);
            }

            if (!conceptLabels.ContainsKey(netKey) && reportBuilder.GetLabelMap().ContainsKey(refKey))
            {
                conceptLabels.Add(netKey, reportBuilder.GetLabelMap()[refKey]);
            }

            this.CollectChildOrders(sn, order);
        }
    }

    public void PrepareColumns()
    {
        Comparison<ConceptWeightMap> columnComparison = null;
        // Orders and labels are rebuilt on each call.
        conceptOrders.Clear();
        conceptLabels.Clear();
        // Without nodes, the column order is left as it is and every column numbers its members
        // with AssignOrder instead of SortByOrderMap.
        if (nodes.Count > 0)
        {
            CollectOrders();
            if (columns != null)
            {
                if (columnComparison == null)
                    columnComparison = new Comparison<ConceptWeightMap>(this.CompareColumns);
                // Columns whose concept has no order compare as 0, so they sort before positive
                // orders.
                columns.Sort(columnComparison);
            }
        }

        foreach (ConceptWeightMap column in GetColumns())
        {
            if (conceptOrders.Count > 0)
            {
                column.SortByOrderMap(conceptOrders);
            }
            else
            {
                column.AssignOrder();
            }
        }
    }

    public void FillRowValues()
    {
        DimensionMemberItem vt;
        String key;
        foreach (FactRecord fi in GetRows())
        {
            // Rebuilds the key list with one entry per column, then the concept order as the last
            // entry.
            fi.nii().Clear();
            foreach (ConceptWeightMap column in GetColumns())
            {
                if (fi.nih().ContainsKey(column.GetOrderKey()))
                {
                    vt = (DimensionMemberItem)(object)fi.nih()[column.GetOrderKey()];
                    // The value is the member's position from the column's order map, with 0
                    // meaning no member. AddHeaderSections reads nonzero values as 1-based
                    // positions into GetOrderedItems. Example: two columns, the member at position
                    // 2 in the first and none in the second, and concept order 23 give [2, 0, 23].
                    fi.nii().Add(column.GetOrderMap()[vt.Label()]);
                }
                else
                {
                    fi.nii().Add(new decimal(0));
                }
            }

            if (fi.ecv().SchemaConcept != null)
            {
                key = fi.ecv().SchemaConcept.NamespaceUri + fi.ecv().SchemaConcept.Name;
                if (conceptOrders.ContainsKey(key))
                {
                    fi.nii().Add(conceptOrders[key]);
                }
                else
                {
                    fi.nii().Add(new decimal(0));
                }
            }
            else
                fi.nii().Add(new decimal(0));
        }
    }

    public void GroupRows()
    {
        if (rows != null)
        {
            if (rowComparison == null)
                rowComparison = new Comparison<FactRecord>(CompareRows);
            // List.Sort is not stable, so rows with identical key lists may come out in any order.
            rows.Sort(rowComparison);
            FactRecord gr = null;
            SourceInfo lr = null;
            foreach (FactRecord fe in rows)
            {
                // The first row, or a row that starts a new dimension group, emits header sections
                // for its nonzero column values.
                if (gr == null || !this.IsSameGroup(gr, fe))
                {
                    this.AddHeaderSections(fe.nii());
                }

                // A row in the same group with the same concept instance as the previous row joins
                // the previous data section; otherwise a new titled section starts.
                if (gr != null && this.IsSameGroup(gr, fe) && (object)gr.ecv().SchemaConcept == (object)fe.ecv().SchemaConcept)
                {
                    if (lr != null)
                        this.AddToSection(fe, lr);
                }
                else
                    lr = this.CreateSection(fe);
                gr = fe;
            }
        }
    }

    private void AddToSection(FactRecord pr, SourceInfo pb)
    {
        // Looks up the cell for the context entry stored under a fixed key in nih(). A context
        // that was not among the concepts when BuildCells ran throws KeyNotFoundException.
        IndexedItem fi = cellsByConcept[(ContextEntry)(object)pr.nih()[StringTable2.fmp(1901543939)]];
        CellEntry ar = new CellEntry();
        ar.glu(fi);
        ar.glu(pb);
        ar.glu(pr.ecv());
        ar.glu(pr.ecv().Value);
        pb.GetItems().Add(ar);
    }

    private SourceInfo CreateSection(FactRecord pr)
    {
        IndexedItem fi = cellsByConcept[(ContextEntry)(object)pr.nih()[StringTable2.fmp(1901543939)]];
        SourceInfo my = new SourceInfo();
        // The section title is the concept label, resolved against the preferred labels gathered
        // by PrepareColumns and the builder's label map.
        my.SetTitle(XbrlReportBuilder.GetConceptLabel(pr.ecv().SchemaConcept, conceptLabels, reportBuilder.GetLabelMap()));
        CellEntry ar = new CellEntry();
        ar.glu(fi);
        ar.glu(my);
        ar.glu(pr.ecv());
        ar.glu(pr.ecv().Value);
        my.GetItems().Add(ar);
        GetSections().Add(my);
        return my;
    }

    private void AddHeaderSections(List<decimal> al)
    {
        int c;
        SourceInfo ec;
        int i = 0;
        // Skips the last entry, which holds the concept order. i and c advance together, so entry
        // c belongs to column c.
        for (c = 0; c < al.Count - 1; c++)
        {
            decimal id = al[c];
            if (id != new decimal(0))
            {
                DimensionMemberItem value;
                ConceptWeightMap column = GetColumns()[i];
                // Entry values are 1-based, so a value of 2 picks the second ordered item.
                value = column.GetOrderedItems()[(int)id - 1];
                ec = new SourceInfo();
                ec.SetEnabled(true);
                ec.SetSource(value);
                ec.SetTitle(value.ResolveText(conceptLabels, reportBuilder.GetLabelMap()));
                GetSections().Add(ec);
            }

            i++;
        }
    }

    private bool IsSameGroup(FactRecord pr, FactRecord pe)
    {
        bool retVal = true;
        List<decimal> list1 = pr.nii();
        List<decimal> list2 = pe.nii();
        // Compares all but the last entry, so rows that differ only in concept order share a
        // group. Lists of unequal length also count as the same group.
        if (list1.Count == list2.Count)
        {
            for (int i = 0; i < list1.Count - 1; i++)
            {
                if (list1[i] > list2[i])
                {
                    retVal = false;
                    break;
                }
                else if (list1[i] < list2[i])
                {
                    retVal = false;
                    break;
                }
            }
        }

        return retVal;
    }

    private static int CompareByPeriod(ContextEntry one, ContextEntry two)
    {
        return one.GetPeriodDate().CompareTo(two.GetPeriodDate());
    }

    private int CompareColumns(ConceptWeightMap one, ConceptWeightMap two)
    {
        decimal c1 = new decimal(0);
        String key = one.GetConcept().NamespaceUri + one.GetConcept().Name;
        // A concept missing from conceptOrders counts as order 0.
        if (conceptOrders.ContainsKey(key))
        {
            c1 = conceptOrders[key];
        }

        decimal c2 = new decimal(0);
        key = two.GetConcept().NamespaceUri + two.GetConcept().Name;
        if (conceptOrders.ContainsKey(key))
        {
            c2 = conceptOrders[key];
        }

        return c1.CompareTo(c2);
    }

    private static int CompareRows(FactRecord one, FactRecord two)
    {
        int c = 0;
        List<decimal> list1 = one.nii();
        List<decimal> list2 = two.nii();
        // Compares lexicographically over every entry, including the concept order. Lists of
        // unequal length compare as equal.
        if (list1.Count == list2.Count)
        {
            for (int i = 0; i < list1.Count; i++)
            {
                if (list1[i] > list2[i])
                {
                    c = 1;
                    break;
                }
                else if (list1[i] < list2[i])
                {
                    c = -1;
                    break;
                }
            }
        }

        return c;
    }
}
