/*
 * Turns an XBRL instance into report tables: one for each presentation link, plus a catch-all
 * table for facts that no presentation table took. The constructor runs Build at once. Build first
 * loads concept labels, then builds each link's concept tree, binds each fact's concept to the
 * tables whose tree holds it, and adds the fact as a row with its period and dimension members.
 * Facts that reached no table are then placed, after the shared maps are cleared, into one extra
 * table that takes every dimension as a column. Each table with rows is finished by BuildCells,
 * PrepareColumns, FillRowValues and GroupRows, in that order.
 */
using System;
using System.Collections.Generic;
using Aspose.Finance.Xbrl;

internal sealed class XbrlReportBuilder
{
    private readonly XbrlInstance instance;
    private readonly List<TableBuilder> tables;
    /// <summary>
    /// Label text keyed by concept namespace plus name, and also by that key plus a label role; the
    /// first label seen for a key is kept.
    /// </summary>
    private Dictionary<string, string> labels = new Dictionary<string, string>();
    /// <summary>
    /// Maps locators of the current presentation link to their concepts. BuildTree clears and
    /// refills it, and GetArcsFrom and AddChildren only see locators cached here.
    /// </summary>
    private Dictionary<LocatorElement, Concept> conceptCache = new Dictionary<LocatorElement, Concept>();
    private List<ConceptBinding> bindings;
    /// <summary>
    /// One binding per fact item name; the binding's item list holds the tables that show that
    /// concept.
    /// </summary>
    private Dictionary<QualifiedName, ConceptBinding> bindingMap;
    /// <summary>
    /// Period entries keyed by GetPeriodKey, so facts with the same period share one entry whatever
    /// their dimensions.
    /// </summary>
    private Dictionary<string, ContextEntry> contextEntries;
    /// <summary>
    /// Member lists per context object, so the dimension walk in AssignFacts runs once per context.
    /// </summary>
    private Dictionary<Context, List<DimensionMemberItem>> contextMembers;
    /// <summary>
    /// One map per dimension, keyed by dimension namespace plus name; that key is also the map's
    /// order key.
    /// </summary>
    private Dictionary<string, ConceptWeightMap> dimensionMaps;
    /// <summary>
    /// Member items keyed by dimension key plus the member's identity, so equal members in
    /// different contexts share one item.
    /// </summary>
    private Dictionary<string, DimensionMemberItem> memberItems;
    /// <summary>
    /// Facts added as a row to at least one presentation table; Build sends all other facts to the
    /// catch-all table.
    /// </summary>
    private List<Aspose.Finance.Xbrl.Fact> processedFacts = new List<Aspose.Finance.Xbrl.Fact>();

    public XbrlReportBuilder(XbrlInstance source)
    {
        instance = source;
        tables = new List<TableBuilder>();
        bindings = new List<ConceptBinding>();
        bindingMap = new Dictionary<QualifiedName, ConceptBinding>();
        contextEntries = new Dictionary<string, ContextEntry>();
        contextMembers = new Dictionary<Context, List<DimensionMemberItem>>();
        dimensionMaps = new Dictionary<string, ConceptWeightMap>();
        memberItems = new Dictionary<string, DimensionMemberItem>();
        // Build runs inside the constructor, so GetSections and GetLabelMap return finished
        // results right after construction.
        Build();
    }

    /// <summary>
    /// Returns the live list, not a copy; BuildPresentationTables adds tables through it.
    /// </summary>
    public List<TableBuilder> GetSections()
    {
        return tables;
    }

    /// <summary>
    /// Returns the same dictionary that LoadLabels fills, by reference.
    /// </summary>
    internal Dictionary<string, string> GetLabelMap()
    {
        return labels;
    }

    private void ClearMaps()
    {
        // Clears the binding, period, member and dimension maps but not labels, processedFacts or
        // tables, so the catch-all pass starts with no binding that points at a presentation
        // table.
        bindings.Clear();
        bindingMap.Clear();
        contextEntries.Clear();
        contextMembers.Clear();
        dimensionMaps.Clear();
        memberItems.Clear();
    }

    private void LoadLabels()
    {
        string key;
        Concept c;
        string str2;
        LabelLinkbaseRef ref2;
        List<LocatorElement> list2;
        List<Label> list3;
        // Walks every label arc of every label linkbase. A later arc for a concept that already
        // has a label adds nothing for that key, so document order decides which text wins.
        List<LinkbaseRefCollection> list = instance.GetAllLinkbaseRefCollections();
        foreach (LinkbaseRefCollection ref4 in list)
        {
            foreach (LinkbaseRef ref5 in ref4)
            {
                ref2 = ref5 as LabelLinkbaseRef;
                if (ref2 != null)
                {
                    foreach (LabelLink link in ref2.Links)
                    {
                        foreach (LabelArc arc in link.LabelArcs)
                        {
                            list2 = arc.GetFromLocs();
                            if (list2 != null)
                            {
                                foreach (LocatorElement loc in list2)
                                {
                                    c = instance.GetConceptByLoc(loc);
                                    if (c != null)
                                    {
                                        key = c.NamespaceUri + c.Name;
                                        list3 = arc.GetToLabels();
                                        if (list3 != null)
                                        {
                                            foreach (Label label in list3)
                                            {
                                                // The bare key keeps the first label of any role,
                                                // and GetConceptLabel uses it as its last map
                                                // lookup.
                                                if (!labels.ContainsKey(key))
                                                {
                                                    labels.Add(key, label.Text);
                                                }
                                                str2 = label.Role;
                                                if (string.IsNullOrEmpty(str2))
                                                {
                                                    // A label without a role is stored under the same
                                                    // default role string that GetConceptLabel appends,
                                                    // so that lookup finds it.
                                                    str2 = StringTable2.fmp(1901549010);
                                                }
                                                // For example, a concept with namespace "ns" and
                                                // name "Assets" has key "nsAssets", and a label with
                                                // role R is also stored under "nsAssetsR".
                                                string roleKey = key + str2;
                                                if (!labels.ContainsKey(roleKey))
                                                {
                                                    labels.Add(roleKey, label.Text);
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
    }

    public void Build()
    {
        // Order matters: labels come first, then the presentation tables, which mark the facts
        // they took; only the leftover facts go to the catch-all table.
        LoadLabels();
        BuildPresentationTables();
        List<Aspose.Finance.Xbrl.Fact> list = GetUnprocessedFacts();
        if (list.Count > 0)
        {
            // Without this clear, the bindings would still list presentation tables, and the
            // catch-all pass would add its rows to them too.
            ClearMaps();
            BuildFallbackTable(list);
        }
    }

    private List<Aspose.Finance.Xbrl.Fact> GetUnprocessedFacts()
    {
        List<Aspose.Finance.Xbrl.Fact> list = new List<Aspose.Finance.Xbrl.Fact>();
        // Returns, in instance order, the facts AssignFacts added to no table, including facts
        // that are not Items and items lacking a schema concept, context or period.
        foreach (Aspose.Finance.Xbrl.Fact fact in instance.Facts)
        {
            if (!processedFacts.Contains(fact))
            {
                list.Add(fact);
            }
        }
        return list;
    }

    private void BuildPresentationTables()
    {
        // Only presentation links with this arcrole string are used; FilterParentChildArcs filters
        // arcs by the same string.
        List<PresentationLink> list2 = instance.GetPresentationLinks(null, StringTable2.fmp(1901570150));
        foreach (PresentationLink link in list2)
        {
            TableBuilder table = new TableBuilder(this);
            ApplyRoleDefinition(table, link.Role);
            // The table is listed before its tree is built, so every link gets a table even if its
            // tree ends up empty.
            GetSections().Add(table);
            BuildTree(table, link);
        }
        // Facts are assigned once, after all trees exist, because linking a concept to a table
        // needs the nodes that BuildTree sets up.
        AssignFacts(instance.Facts);
        foreach (TableBuilder section in GetSections())
        {
            // Tables with no rows stay in the list but are not built.
            if (section.GetRows().Count != 0)
            {
                section.BuildCells();
                section.PrepareColumns();
                section.FillRowValues();
                section.GroupRows();
            }
        }
    }

    private void AssignFacts(List<Aspose.Finance.Xbrl.Fact> facts)
    {
        Aspose.Finance.Xbrl.Item item;
        string memberKey;
        DimensionMemberItem memberItem;
        ConceptWeightMap dimensionMap;
        ContextEntry entry;
        Aspose.Finance.Xbrl.Item item2;
        List<DimensionMemberItem> members;
        string dimensionKey, periodKey;
        FactRecord record;
        List<DimensionMember> container;
        ConceptBinding binding, factBinding;
        // First pass: one binding per item name, created from the first item with that name; no
        // table is linked yet.
        foreach (Aspose.Finance.Xbrl.Fact fact in facts)
        {
            item2 = fact as Aspose.Finance.Xbrl.Item;
            // Items without a schema concept get no binding, and the third pass skips them.
            if ((item2 != null) && (item2.SchemaConcept != null))
            {
                binding = null;
                if (!bindingMap.ContainsKey(item2.Name))
                {
                    binding = new ConceptBinding(item2.SchemaConcept);
                    bindingMap.Add(item2.Name, binding);
                }
            }
        }
        // Second pass: walking each table's tree links every bound concept found in it to that
        // table. This needs the bindings from the first pass to exist already.
        foreach (TableBuilder table in tables)
        {
            foreach (PresentationArcNode node in table.GetNodes())
            {
                RegisterNodeConcepts(table, node);
            }
        }
        foreach (Aspose.Finance.Xbrl.Fact fact2 in facts)
        {
            item = fact2 as Aspose.Finance.Xbrl.Item;
            // Items with no context, no period or no binding are skipped, so they stay unprocessed
            // and go to the catch-all table.
            if (((item != null) && (item.ContextRef != null)) && (item.ContextRef.Period != null) && bindingMap.ContainsKey(item.Name))
            {
                factBinding = bindingMap[item.Name];
                record = new FactRecord(item);
                entry = null;
                // Facts with the same period key share one ContextEntry even when their dimensions
                // differ; the record holds it under a fixed key.
                periodKey = GetPeriodKey(item.ContextRef);
                if (contextEntries.ContainsKey(periodKey))
                {
                    entry = contextEntries[periodKey];
                }
                else
                {
                    entry = new ContextEntry(periodKey, item.ContextRef);
                    contextEntries.Add(periodKey, entry);
                }
                record.nih().Add(StringTable2.fmp(1901543939), entry);
                members = null;
                // The member list is cached per Context object, so facts sharing a context reuse
                // it and skip the walk below.
                if (contextMembers.ContainsKey(item.ContextRef))
                {
                    members = contextMembers[item.ContextRef];
                }
                else
                {
                    members = new List<DimensionMemberItem>();
                    container = new List<DimensionMember>();
                    // Entity members come before scenario members, and that order is kept in the
                    // member list.
                    if ((item.ContextRef.Entity != null) && (item.ContextRef.Entity.DimensionMemberList.Count > 0))
                    {
                        container.AddRange(item.ContextRef.Entity.DimensionMemberList);
                    }
                    if ((item.ContextRef.Scenario != null) && (item.ContextRef.Scenario.DimensionMemberList.Count > 0))
                    {
                        container.AddRange(item.ContextRef.Scenario.DimensionMemberList);
                    }
                    foreach (DimensionMember member in container)
                    {
                        dimensionKey = member.DimensionConcept.NamespaceUri + member.DimensionConcept.Name;
                        dimensionMap = null;
                        if (dimensionMaps.ContainsKey(dimensionKey))
                        {
                            dimensionMap = dimensionMaps[dimensionKey];
                        }
                        else
                        {
                            dimensionMap = new ConceptWeightMap(member.DimensionConcept);
                            dimensionMap.SetOrderKey(dimensionKey);
                            dimensionMaps.Add(dimensionKey, dimensionMap);
                        }
                        // For example, dimension key "nsSegment" with an explicit member of
                        // namespace "ns" and name "Retail" gives "nsSegmentnsRetail". A typed
                        // member appends its element text instead, and a typed member with no
                        // element keeps the dimension key itself.
                        memberKey = dimensionKey;
                        if (member.IsExplicit)
                        {
                            memberKey = memberKey + member.ExplicitMemberConcept.NamespaceUri + member.ExplicitMemberConcept.Name;
                        }
                        else if (member.TypedMemberElement == null)
                        {
                            memberKey = memberKey ?? string.Empty;
                        }
                        else
                        {
                            memberKey = memberKey + member.TypedMemberElement.TextContent;
                        }
                        memberItem = null;
                        if (memberItems.ContainsKey(memberKey))
                        {
                            memberItem = memberItems[memberKey];
                        }
                        else
                        {
                            memberItem = new DimensionMemberItem(member);
                            memberItem.Reference(dimensionMap);
                            memberItem.Label(memberKey);
                            memberItems.Add(memberKey, memberItem);
                            // A new item is appended to its dimension's ordered list, so members
                            // appear in the order they are first met across facts.
                            if (!dimensionMap.GetOrderedItems().Contains(memberItem))
                            {
                                dimensionMap.GetOrderedItems().Add(memberItem);
                            }
                        }
                        members.Add(memberItem);
                    }
                    // Stored after the walk, so each context is walked at most once.
                    contextMembers[item.ContextRef] = members;
                }
                foreach (DimensionMemberItem contextMember in members)
                {
                    // Each member is stored in the record under its dimension's order key.
                    record.nih().Add(contextMember.Reference().GetOrderKey(), contextMember);
                    foreach (TableBuilder table2 in factBinding.GetItems())
                    {
                        // A dimension becomes a column of a table only when the dimension concept
                        // is among that table's tree names, and it is added only once.
                        if (table2.GetNames().Contains(contextMember.Reference().GetOrderKey()) && !table2.GetColumns().Contains(contextMember.Reference()))
                        {
                            table2.GetColumns().Add(contextMember.Reference());
                        }
                    }
                }
                // The record goes into every table bound to the concept. A concept bound to no
                // table leaves the fact unprocessed.
                foreach (TableBuilder table3 in factBinding.GetItems())
                {
                    table3.GetRows().Add(record);
                    // The fact is marked once, at its first table; GetUnprocessedFacts relies on
                    // this list.
                    if (!processedFacts.Contains(fact2))
                    {
                        processedFacts.Add(fact2);
                    }
                    // Each period entry is added once per table.
                    if (!table3.GetConcepts().Contains(entry))
                    {
                        table3.GetConcepts().Add(entry);
                    }
                }
            }
        }
    }

    private void BuildFallbackTable(List<Aspose.Finance.Xbrl.Fact> facts)
    {
        // The table is created and listed first, then filled, then finished with the same four
        // steps used for presentation tables.
        TableBuilder table = CreateFallbackTable();
        table.SetCaption(StringTable2.fmp(1901462540));
        AssignFactsToTable(facts, table);
        table.BuildCells();
        table.PrepareColumns();
        table.FillRowValues();
        table.GroupRows();
    }

    private void AssignFactsToTable(List<Aspose.Finance.Xbrl.Fact> facts, TableBuilder table)
    {
        Aspose.Finance.Xbrl.Item item;
        string dimensionKey;
        ConceptWeightMap dimensionMap;
        DimensionMemberItem memberItem;
        Aspose.Finance.Xbrl.Item item2;
        ContextEntry entry;
        string memberKey;
        ConceptBinding binding;
        string periodKey;
        FactRecord record;
        List<DimensionMember> container;
        ConceptBinding factBinding;
        // A null table skips binding, and then facts without a binding are skipped below.
        if (table != null)
        {
            // Unlike AssignFacts, every item with a schema concept is bound directly to the given
            // table, with no tree check.
            foreach (Aspose.Finance.Xbrl.Fact fact in facts)
            {
                item2 = fact as Aspose.Finance.Xbrl.Item;
                if ((item2 != null) && (item2.SchemaConcept != null))
                {
                    binding = null;
                    if (!bindingMap.ContainsKey(item2.Name))
                    {
                        binding = new ConceptBinding(item2.SchemaConcept);
                        bindingMap.Add(item2.Name, binding);
                    }
                    else
                    {
                        binding = bindingMap[item2.Name];
                    }
                    if (!binding.GetItems().Contains(table))
                    {
                        binding.GetItems().Add(table);
                    }
                }
            }
        }
        // Works like the third pass of AssignFacts, except that members are not cached per
        // context, facts are not marked processed, and every dimension met becomes a column.
        foreach (Aspose.Finance.Xbrl.Fact fact2 in facts)
        {
            item = fact2 as Aspose.Finance.Xbrl.Item;
            if (((item != null) && (item.ContextRef != null)) && (item.ContextRef.Period != null) && bindingMap.ContainsKey(item.Name))
            {
                factBinding = bindingMap[item.Name];
                record = new FactRecord(item);
                entry = null;
                periodKey = GetPeriodKey(item.ContextRef);
                if (contextEntries.ContainsKey(periodKey))
                {
                    entry = contextEntries[periodKey];
                }
                else
                {
                    entry = new ContextEntry(periodKey, item.ContextRef);
                    contextEntries.Add(periodKey, entry);
                }
                record.nih().Add(StringTable2.fmp(1901543939), entry);
                container = new List<DimensionMember>();
                if ((item.ContextRef.Entity != null) && (item.ContextRef.Entity.DimensionMemberList.Count > 0))
                {
                    container.AddRange(item.ContextRef.Entity.DimensionMemberList);
                }
                if ((item.ContextRef.Scenario != null) && (item.ContextRef.Scenario.DimensionMemberList.Count > 0))
                {
                    container.AddRange(item.ContextRef.Scenario.DimensionMemberList);
                }
                foreach (DimensionMember member in container)
                {
                    dimensionKey = member.DimensionConcept.NamespaceUri + member.DimensionConcept.Name;
                    dimensionMap = null;
                    if (dimensionMaps.ContainsKey(dimensionKey))
                    {
                        dimensionMap = dimensionMaps[dimensionKey];
                    }
                    else
                    {
                        dimensionMap = new ConceptWeightMap(member.DimensionConcept);
                        dimensionMap.SetOrderKey(dimensionKey);
                        dimensionMaps.Add(dimensionKey, dimensionMap);
                    }
                    memberKey = dimensionKey;
                    if (member.IsExplicit)
                    {
                        memberKey = memberKey + member.ExplicitMemberConcept.NamespaceUri + member.ExplicitMemberConcept.Name;
                    }
                    else if (member.TypedMemberElement == null)
                    {
                        memberKey = memberKey ?? string.Empty;
                    }
                    else
                    {
                        memberKey = memberKey + member.TypedMemberElement.TextContent;
                    }
                    memberItem = null;
                    if (memberItems.ContainsKey(memberKey))
                    {
                        memberItem = memberItems[memberKey];
                    }
                    else
                    {
                        memberItem = new DimensionMemberItem(member);
                        memberItem.Reference(dimensionMap);
                        memberItem.Label(memberKey);
                        memberItems.Add(memberKey, memberItem);
                        if (!dimensionMap.GetOrderedItems().Contains(memberItem))
                        {
                            dimensionMap.GetOrderedItems().Add(memberItem);
                        }
                    }
                    // The member is stored under the dimension key, which equals the order key
                    // that SetOrderKey gave the map.
                    record.nih().Add(dimensionKey, memberItem);
                    foreach (TableBuilder table2 in factBinding.GetItems())
                    {
                        if (!table2.GetColumns().Contains(dimensionMap))
                        {
                            table2.GetColumns().Add(dimensionMap);
                        }
                    }
                }
                foreach (TableBuilder table3 in factBinding.GetItems())
                {
                    table3.GetRows().Add(record);
                    if (!table3.GetConcepts().Contains(entry))
                    {
                        table3.GetConcepts().Add(entry);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Recursively registers the concepts of the nodes reached through nvq(), not the concept of
    /// the starting node itself. For each one, it links the table to an existing binding and
    /// appends namespace plus name to the table's names once.
    /// </summary>
    private void RegisterNodeConcepts(TableBuilder table, PresentationArcNode node)
    {
        foreach (PresentationArcNode child in node.nvq())
        {
            // The key is built as name, null, namespace and must equal the item names used as
            // bindingMap keys; otherwise the concept is only added to the names.
            QualifiedName key = new QualifiedName(child.gbr().Name, null, child.gbr().NamespaceUri);
            if (bindingMap.ContainsKey(key))
            {
                List<TableBuilder> list = bindingMap[key].GetItems();
                if (!list.Contains(table))
                {
                    list.Add(table);
                }
            }
            // Uses the same namespace-plus-name format as the dimension keys that AssignFacts
            // checks against table names.
            string item = child.gbr().NamespaceUri + child.gbr().Name;
            if (!table.GetNames().Contains(item))
            {
                table.GetNames().Add(item);
            }
            RegisterNodeConcepts(table, child);
        }
    }

    private void ApplyRoleDefinition(TableBuilder table, string roleUri)
    {
        // Presentation tables start disabled; the catch-all table is created enabled.
        table.SetEnabled(false);
        RoleType roleTypeByURI = instance.GetRoleTypeByURI(roleUri);
        if ((roleTypeByURI != null) && !string.IsNullOrEmpty(roleTypeByURI.Definition))
        {
            // Caption and label become the last dash-separated part, trimmed: "100 - Statement -
            // Balance Sheet" gives "Balance Sheet". A definition with no dash is used whole, and a
            // missing role or empty definition leaves both unset.
            string[] strArray = roleTypeByURI.Definition.Split(new char[] { '-' });
            string caption;
            table.SetCaption(caption = strArray[strArray.Length - 1].Trim());
            table.SetLabel(caption);
        }
    }

    private void BuildTree(TableBuilder table, PresentationLink link)
    {
        Concept concept2;
        List<PresentationArc> list = FilterParentChildArcs(link.PresentationArcs);
        // Cleared for each link so that concepts from another link are not mixed in.
        conceptCache.Clear();
        List<Concept> list2 = new List<Concept>();
        // First pass: collects every concept that is the target of some arc; these cannot be
        // roots.
        foreach (PresentationArc arc in list)
        {
            foreach (LocatorElement loc in arc.GetToLocs())
            {
                Concept concept = null;
                if (conceptCache.ContainsKey(loc))
                {
                    concept = conceptCache[loc];
                }
                else
                {
                    concept = instance.GetConceptByLoc(loc);
                    if (concept != null)
                    {
                        // Unresolved locators are not cached, so they are looked up again each
                        // time and never become nodes.
                        conceptCache[loc] = concept;
                    }
                }
                if ((concept != null) && !list2.Contains(concept))
                {
                    list2.Add(concept);
                }
            }
        }
        Dictionary<Concept, PresentationArcNode> dictionary = new Dictionary<Concept, PresentationArcNode>();
        foreach (PresentationArc arc2 in list)
        {
            foreach (LocatorElement loc2 in arc2.GetFromLocs())
            {
                concept2 = null;
                if (conceptCache.ContainsKey(loc2))
                {
                    concept2 = conceptCache[loc2];
                }
                else
                {
                    concept2 = instance.GetConceptByLoc(loc2);
                    if (concept2 != null)
                    {
                        conceptCache[loc2] = concept2;
                    }
                }
                // Second pass: a source concept that is never a target becomes a root, with one
                // node per concept, gathering direct children from each of its arcs. If every
                // concept is some arc's target, as in a pure cycle, the table gets no nodes.
                if ((concept2 != null) && !list2.Contains(concept2))
                {
                    PresentationArcNode node = null;
                    if (dictionary.ContainsKey(concept2))
                    {
                        node = dictionary[concept2];
                    }
                    else
                    {
                        node = new PresentationArcNode(concept2, null);
                        dictionary[concept2] = node;
                    }
                    foreach (LocatorElement loc3 in arc2.GetToLocs())
                    {
                        if (conceptCache.ContainsKey(loc3))
                        {
                            node.nvq().Add(new PresentationArcNode(conceptCache[loc3], arc2));
                        }
                    }
                }
            }
        }
        foreach (PresentationArcNode root in dictionary.Values)
        {
            foreach (PresentationArcNode child in root.nvq())
            {
                // The chain starts with the root and the child, so neither can reappear beneath
                // this child.
                List<Concept> triedConceptChain = new List<Concept>();
                triedConceptChain.Add(root.gbr());
                triedConceptChain.Add(child.gbr());
                AddChildren(child, triedConceptChain, list);
            }
            // Each root is added after its whole subtree is built.
            table.GetNodes().Add(root);
        }
    }

    /// <summary>
    /// The chain is copied for each branch, and a concept already in the chain is not added again,
    /// so a cycle among parent-child arcs ends.
    /// </summary>
    private void AddChildren(PresentationArcNode node, List<Concept> chain, List<PresentationArc> arcs)
    {
        List<Concept> list;
        PresentationArcNode child;
        // A concept reached by two separate paths appears under each of them, since the chain only
        // blocks concepts on the current path.
        foreach (PresentationArc arc in GetArcsFrom(arcs, node.gbr()))
        {
            foreach (LocatorElement loc in arc.GetToLocs())
            {
                if (conceptCache.ContainsKey(loc) && !chain.Contains(conceptCache[loc]))
                {
                    child = new PresentationArcNode(conceptCache[loc], arc);
                    node.nvq().Add(child);
                    list = new List<Concept>();
                    list.AddRange(chain);
                    list.Add(conceptCache[loc]);
                    // Depth-first: the child's subtree is finished before the next target locator
                    // is handled.
                    AddChildren(child, list, arcs);
                }
            }
        }
    }

    private List<PresentationArc> GetArcsFrom(List<PresentationArc> arcs, Concept concept)
    {
        List<PresentationArc> list = new List<PresentationArc>();
        foreach (PresentationArc arc in arcs)
        {
            foreach (LocatorElement loc in arc.GetFromLocs())
            {
                // Compared by reference to the cached Concept object; the break adds an arc once
                // even when several of its source locators match.
                if (conceptCache.ContainsKey(loc) && ReferenceEquals(conceptCache[loc], concept))
                {
                    list.Add(arc);
                    break;
                }
            }
        }
        return list;
    }

    private List<PresentationArc> FilterParentChildArcs(List<PresentationArc> arcs)
    {
        List<PresentationArc> list = new List<PresentationArc>();
        foreach (PresentationArc arc in arcs)
        {
            // Keeps the matching arcs in input order and drops arcs whose Arcrole differs from
            // this string.
            if (arc.Arcrole.Equals(StringTable2.fmp(1901570150)))
            {
                list.Add(arc);
            }
        }
        return list;
    }

    private TableBuilder CreateFallbackTable()
    {
        TableBuilder item = new TableBuilder(this);
        item.SetEnabled(true);
        item.SetLabel(StringTable2.fmp(1901462586));
        // Appended last, after all presentation tables.
        tables.Add(item);
        return item;
    }

    private string GetPeriodKey(Context context)
    {
        string period = null;
        if (context.Period != null)
        {
            if (context.Period.PeriodType == ContextPeriodType.Forever)
            {
                period = StringTable2.fmp(1901543863);
            }
            else if (context.Period.PeriodType == ContextPeriodType.Instant)
            {
                DateTime instantDate = context.Period.InstantDate;
                period = instantDate.ToString(ContextEntry.PeriodToken);
            }
            else if (context.Period.PeriodType == ContextPeriodType.Duration)
            {
                DateTime periodStartDate = context.Period.PeriodStartDate;
                // A duration whose start equals its end gets the same key as an instant on that
                // date, so both share one ContextEntry.
                if (periodStartDate.Equals(context.Period.PeriodEndDate))
                {
                    DateTime periodEndDate = context.Period.PeriodEndDate;
                    period = periodEndDate.ToString(ContextEntry.PeriodToken);
                }
                else
                {
                    DateTime time2 = context.Period.PeriodStartDate;
                    // Otherwise the key is the start date, a fixed separator, then the end date,
                    // each formatted with ContextEntry.PeriodToken.
                    period = time2.ToString(ContextEntry.PeriodToken) + StringTable2.fmp(1901582745) + context.Period.PeriodEndDate.ToString(ContextEntry.PeriodToken);
                }
            }
        }
        // A null period, another period type or an empty formatted date falls back to a fixed key.
        if (string.IsNullOrEmpty(period))
        {
            period = StringTable2.fmp(1901561501);
        }
        return period;
    }

    /// <summary>
    /// Looks up the preferred map by bare key, then the fallback map by key plus the default role,
    /// then the fallback map by bare key, and last uses the concept's own name. For example, if
    /// only the fallback map holds "nsAssets" plus the default role, that text is returned; if no
    /// map holds anything, "Assets" is returned. An empty value found in the preferred map skips
    /// the fallback map and yields the name.
    /// </summary>
    internal static string GetConceptLabel(Concept concept, Dictionary<string, string> preferred, Dictionary<string, string> fallback)
    {
        string str2 = null;
        string key = concept.NamespaceUri + concept.Name;
        if (preferred.ContainsKey(key))
        {
            str2 = preferred[key];
        }
        else
        {
            string str3 = key + StringTable2.fmp(1901549010);
            if (fallback.ContainsKey(str3))
            {
                str2 = fallback[str3];
            }
            else if (fallback.ContainsKey(key))
            {
                str2 = fallback[key];
            }
        }
        if (string.IsNullOrEmpty(str2))
        {
            str2 = concept.Name;
        }
        return str2;
    }
}
