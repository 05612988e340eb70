/*
 * Merges the appearance entries of an incoming node into the field dictionary this object wraps.
 * The constructor caches the field's "AP" map and its "N", "R" and "D" maps. ApplyNode copies
 * flags from "FixedDefAppearance", then either copies a whole new "AP" when none exists or merges
 * "N", "R", "Popup" and "D" in that order. Every copy goes through the GraphCloner given to
 * SetConverter, so it must be set before ApplyNode runs. During the "R" merge a TreeWalker2 calls
 * back HandlePair and HandlePairList, and PageIndexer hands out structural page indexes starting
 * from "ABBoxSPIndexes"; RenumberPages later shifts indexes on pages appended to a target
 * document.
 */
using System;
using System.Collections.Generic;
using DraneZo;
using DraneZo.Annotations;

internal sealed class FormFieldMerger : TreeWalker2.IPairHandler
{
    /// <summary>
    /// Used only by RenumberPages, which hands it each added page when the source document has no
    /// "AP" entry.
    /// </summary>
    private readonly IPageVisitor pageVisitor;
    private readonly INamedValueMap fieldDictionary;
    /// <summary>
    /// Every object taken from an incoming node is copied through this before it is attached, so
    /// the field never shares the node's objects directly.
    /// </summary>
    private GraphCloner converter;
    /// <summary>
    /// These caches stay null while an entry is missing or does not resolve to a map.
    /// LoadAppearanceEntries refills them after a new entry is added, but it never clears one.
    /// </summary>
    private INamedValueMap appearance;
    private INamedValueMap normalAppearance;
    private INamedValueMap rolloverAppearance;
    private INamedValueMap downAppearance;

    public FormFieldMerger(INamedValueMap field, IPageVisitor visitor)
    {
        this.fieldDictionary = field;
        this.pageVisitor = visitor;
        // The caches are filled here so that ApplyNode can decide between copying a whole entry
        // and merging into an existing one.
        this.LoadAppearanceEntries();
    }

    internal GraphCloner GetConverter() => this.converter;

    internal void SetConverter(GraphCloner newConverter)
    {
        this.converter = newConverter;
    }

    private void LoadAppearanceEntries()
    {
        // A null field leaves every cache null.
        if (this.fieldDictionary == null)
        {
            return;
        }

        if (this.fieldDictionary.ContainsKey("AP") && this.fieldDictionary["AP"].__na9da9eac0c02df734c1add76() != null)
        {
            this.appearance = this.fieldDictionary["AP"].__na9da9eac0c02df734c1add76();
            // "N" is taken only when the key exists and resolves to a map; otherwise
            // normalAppearance keeps whatever value it already had.
            if (this.appearance.ContainsKey("N"))
            {
                if (this.appearance["N"].__na9da9eac0c02df734c1add76() != null)
                {
                    this.normalAppearance = this.appearance["N"].__na9da9eac0c02df734c1add76();
                }
            }

            if (this.appearance.ContainsKey("R") && this.appearance["R"].__na9da9eac0c02df734c1add76() != null)
            {
                this.rolloverAppearance = this.appearance["R"].__na9da9eac0c02df734c1add76();
            }

            if (this.appearance.ContainsKey("D") && this.appearance["D"].__na9da9eac0c02df734c1add76() != null)
            {
                this.downAppearance = this.appearance["D"].__na9da9eac0c02df734c1add76();
            }
        }
    }

    private IChannelState ToChannelState(IStreamObject source)
    {
        // An object that already yields GetWav() is returned as it is. Anything else is wrapped in
        // a new LazyPdfObject built against the field dictionary, with 0 as its third argument.
        if (source.GetWav() != null)
        {
            return source.GetWav();
        }

        return new LazyPdfObject(this.fieldDictionary, this.fieldDictionary.__nbf4de1c10f1baece75e16c6f().__nf1f94fae131207b915e21028(), 0, source);
    }

    private void CopyFlag(INamedValueMap target, INamedValueMap source, string key)
    {
        // A flag is copied only when the source holds it and it reads true. A false or missing
        // flag leaves the target untouched, so a true flag already in the target is never cleared.
        if (source.ContainsKey(key) && source[key].GetFwk() != null)
        {
            if (source[key].GetFwk().GetFlag())
            {
                target.AddChild(key, new PdfBoolean(true));
            }
        }
    }

    public void ApplyNode(INamedValueMap node)
    {
        // A node without a resolvable "AP" map is skipped entirely, including its
        // "FixedDefAppearance" flags.
        if (!node.ContainsKey("AP") || node["AP"].__na9da9eac0c02df734c1add76() == null)
        {
            return;
        }

        var newAp = node["AP"].__na9da9eac0c02df734c1add76();

        if (node.ContainsKey("FixedDefAppearance") && node["FixedDefAppearance"].__na9da9eac0c02df734c1add76() != null)
        {
            var da = node["FixedDefAppearance"].__na9da9eac0c02df734c1add76();
            INamedValueMap newFrm = null;
            // The field's own "FixedDefAppearance" map is reused when present. Otherwise a new map
            // owned by the field is attached first, so the flags land in the field.
            if (this.fieldDictionary.ContainsKey("FixedDefAppearance") && this.fieldDictionary["FixedDefAppearance"].__na9da9eac0c02df734c1add76() != null)
            {
                newFrm = this.fieldDictionary["FixedDefAppearance"].__na9da9eac0c02df734c1add76();
            }
            else
            {
                newFrm = new DictionaryNode(this.fieldDictionary);
                this.fieldDictionary.AddChild("FixedDefAppearance", newFrm);
            }

            this.CopyFlag(newFrm, da, "PrefixDAR");
            this.CopyFlag(newFrm, da, "PrefixDA");
            this.CopyFlag(newFrm, da, "PrefixQ");
        }

        // With no existing "AP", the incoming map is copied whole and the caches are reloaded, and
        // no per-entry merge takes place.
        if (this.appearance == null)
        {
            this.fieldDictionary.AddChild("AP", this.ToChannelState(this.converter.Copy(newAp)));
            this.LoadAppearanceEntries();
            return;
        }

        // The terminal fields of the existing "AP" are collected before any merge, so the "D"
        // merge later compares against the state as it was before "N", "R" and "Popup" changed it.
        List<IChannelState> existingWaxFrms = [];
        PdfFormMerger.CollectTerminalFields(this.fieldDictionary["AP"].GetWav(), existingWaxFrms);

        // Each merge step reads the caches, and the "N" and "R" steps may add an entry and reload
        // them.
        this.MergeNormalAppearance(newAp);
        this.MergeRolloverAppearance(newAp);
        this.MergePopups(newAp);
        this.MergeDownAppearance(newAp, existingWaxFrms);
    }

    private void MergeDownAppearance(INamedValueMap newAppearance, List<IChannelState> existingFields)
    {
        if (newAppearance.ContainsKey("D") && newAppearance["D"].__na9da9eac0c02df734c1add76() != null)
        {
            // The new-field list is read from the field's current "AP", after the earlier merges.
            // Fields those merges added therefore appear here but not in the snapshot taken in
            // ApplyNode.
            var newNormalFrms = this.fieldDictionary["AP"].GetWav();
            List<IChannelState> newDnormalFrms = [];
            PdfFormMerger.CollectTerminalFields(newNormalFrms, newDnormalFrms);
            ITreeNode2 objD;
            // Without an existing "D", a new outline root owned by the appearance map becomes the
            // target; otherwise the existing "D" is loaded as a string-keyed section.
            if (this.downAppearance == null)
            {
                objD = PdfObjectFactory.CreateOutlineRoot(this.appearance);
            }
            else
            {
                objD = CollectionLoader.LoadStringKeyedSection(this.appearance, "D", this.appearance);
            }

            var gapD = CollectionLoader.LoadStringKeyedSection(newAppearance, "D", newAppearance);
            var existingNames = this.CollectNames(existingFields);
            this.MergeTree(gapD, objD, existingFields, newDnormalFrms, existingNames);
            // The target tree is written back under "D" even when it was loaded from there.
            this.appearance.AddChild("D", objD);
        }
    }

    private HashSet<string> CollectNames(List<IChannelState> fields)
    {
        HashSet<string> namesSet = [];
        foreach (var existing in fields)
        {
            var obj = existing.__na9da9eac0c02df734c1add76();
            // The "Name" entry is read as text first and then in string form, so a field without
            // any name adds null to the set.
            var name = CommonHelpers.GetTextEntry(obj, "Name") ?? CommonHelpers.GetStringEntry(obj, "Name");
            namesSet.Add(name);
        }

        return namesSet;
    }

    private void MergeTree(ITreeNode2 source, ITreeNode2 target, List<IChannelState> existingFields, List<IChannelState> newFields, HashSet<string> names)
    {
        // For each source child, the boolean it reports chooses which of two target accessors
        // supplies the matching child, and the recursion continues on that pair.
        if (source.GetChildren() != null)
        {
            foreach (var gapKeyValue in source.GetChildren())
            {
                ITreeNode2 child;
                if (gapKeyValue.__ndeaabe4b8a9c6bc8a2c737d3())
                {
                    child = target.__n81d72c2ccaf89fa85bbab05c();
                }
                else
                {
                    child = target.__ndfab7753932a7cbfddba9127();
                }

                this.MergeTree(gapKeyValue, child, existingFields, newFields, names);
            }
        }

        if (source.__n7535d0428b4be4b2f722cfea() != null)
        {
            // The first value of each source leaf entry is the name it expects. Every new field
            // that finds no identity match among the existing fields is offered that name.
            foreach (var gapProperties in source.__n7535d0428b4be4b2f722cfea())
            {
                IChannelState match;
                string objName;
                foreach (var newFrm in newFields)
                {
                    match = FindMatch(newFrm, existingFields);
                    if (match == null)
                    {
                        objName = ExpressionHelper.ToStringOrDefault(gapProperties.First(), null);
                        var name = ReserveName(newFrm, objName, names);
                        // ReserveName returns null unless the field's own name equals the entry's
                        // name, so only fields whose name matches the entry are attached under it.
                        if (name != null)
                        {
                            // The reserved name is stored as a string object created against the
                            // target and paired with the field.
                            target.__na9daade0179e1daecc2a0426(PdfObjectFactory.CreateStringObjectFromText(name, target), newFrm);
                        }
                    }
                }
            }
        }
    }

    private static string ReserveName(IChannelState field, string name, HashSet<string> names)
    {
        var obj = field.__na9da9eac0c02df734c1add76();
        var ownName = ExpressionHelper.ToStringOrDefault(obj["Name"], null);
        // The comparison ignores case, so a field named "btn1" matches an entry "Btn1", and "Btn1"
        // is the name that gets reserved.
        if (ownName == null || !ownName.Equals(name, StringComparison.OrdinalIgnoreCase))
        {
            return null;
        }

        // The set uses its default case-sensitive comparer. If the name is already taken,
        // "N"-format GUID strings of 32 hex digits are drawn until one is new, and the field's own
        // "Name" is rewritten to that value.
        if (!names.Add(name))
        {
            do
            {
                name = Guid.NewGuid().ToString("N");
            }
            while (!names.Add(name));

            obj.AddChild("Name", PdfObjectFactory.CreateStringObjectFromText(name, field));
        }

        return name;
    }

    private static IChannelState FindMatch(IChannelState field, List<IChannelState> candidates)
    {
        IChannelState match = null;
        // The first candidate whose value compares equal under == wins; when none does, the result
        // is null.
        foreach (var x in candidates)
        {
            if (x.__n36ed031f86baed71a7a0b0b7() == field.__n36ed031f86baed71a7a0b0b7())
            {
                match = x;
                break;
            }
        }

        return match;
    }

    private void MergeNormalAppearance(INamedValueMap newAppearance)
    {
        if (newAppearance.ContainsKey("N") && newAppearance["N"].__na9da9eac0c02df734c1add76() != null)
        {
            var newRfrms = newAppearance["N"].__na9da9eac0c02df734c1add76();
            // With no existing "N", the incoming map is copied whole and the caches are reloaded.
            if (this.normalAppearance == null)
            {
                this.appearance.AddChild("N", this.ToChannelState(this.converter.Copy(newRfrms)));
                this.LoadAppearanceEntries();
                return;
            }

            // Otherwise each key of the incoming "N" is copied separately and added to the
            // existing map through AddChild.
            foreach (var key in newRfrms.Keys())
            {
                this.normalAppearance.AddChild(key, this.converter.Copy(newRfrms[key]));
            }
        }
    }

    public void HandlePair(IStreamObject element, IChannelState state, FormFieldMerger.PageIndexer indexer)
    {
        // HandlePair is called back during the rollover walk. It copies the state before giving it
        // a structural page index.
        var newFrm = this.converter.Copy(state).GetWav();
        AssignStructPage(element, newFrm, indexer);
    }

    public void HandlePairList(IStreamObject element, IMutableNodeList list, FormFieldMerger.PageIndexer indexer)
    {
        var newBox = this.converter.Copy(list);
        // A node list is copied first and then wrapped through CreateNewWav, so both callbacks
        // index an IChannelState.
        var newWaxFrm = this.converter.CreateNewWav(newBox);
        AssignStructPage(element, newWaxFrm, indexer);
    }

    private static void AssignStructPage(IStreamObject element, IChannelState state, FormFieldMerger.PageIndexer indexer)
    {
        // The index is allocated first and then passed with the state to the walker built over the
        // existing "R".
        var structPageIndex = indexer.AllocateIndex(element);
        indexer.Walker.Filter(structPageIndex, state);
        INamedValueMap xFrmObj;
        var limits = state.GetSdl();
        // Only the first entry of the state's GetSdl list is inspected, and only a "StructParents"
        // map found there gets "Pg" set to the new index.
        if (limits != null)
        {
            if (limits.GetCount() > 0)
            {
                xFrmObj = limits[0].__na9da9eac0c02df734c1add76();
                if (xFrmObj != null)
                {
                    if (xFrmObj.ContainsKey("StructParents") && xFrmObj["StructParents"].__na9da9eac0c02df734c1add76() != null)
                    {
                        xFrmObj["StructParents"].__na9da9eac0c02df734c1add76().AddChild("Pg", new NumericValue4(structPageIndex));
                    }
                }
            }
        }
    }

    internal void RenumberPages(Document target, int addedPageCount, Document source)
    {
        // The offset defaults to 0 and otherwise comes from "ABBoxSPIndexes", which
        // MergeRolloverAppearance writes.
        var existingLowestPageIndex = 0;
        if (this.appearance != null)
        {
            if (this.appearance.ContainsKey("ABBoxSPIndexes") && this.appearance["ABBoxSPIndexes"].GetSm() != null)
            {
                existingLowestPageIndex = this.appearance["ABBoxSPIndexes"].GetSm().IntValue();
            }
        }

        var remoteExistsInbuilt = HasAppearance(source);
        // Page numbers run 1-based up to Count, so this covers only the appended pages: with 10
        // pages and 3 added, pages 8, 9 and 10.
        for (var pageNumber = target.Pages.Count - addedPageCount + 1; pageNumber <= target.Pages.Count; pageNumber++)
        {
            if (!remoteExistsInbuilt)
            {
                this.pageVisitor.__nae60a613062eeca06d2dc368(target.Pages[pageNumber]);
            }

            if (target.Pages[pageNumber].hjxy.__n5fec31c1d8b52bf0bb64d73d().__nb18b5b770a21ca696a890c8a() != null && target.Pages[pageNumber].hjxy.__n5fec31c1d8b52bf0bb64d73d().__nb18b5b770a21ca696a890c8a().GetSm() != null)
            {
                var pgIndex = target.Pages[pageNumber].hjxy.__n5fec31c1d8b52bf0bb64d73d().__nb18b5b770a21ca696a890c8a().IntValue();
                // A zero offset leaves pages unchanged. For example, a pgIndex of 2 with an offset
                // of 5 writes "Pg" as 7 and adds 5 to the StructParent of each annotation on that
                // page.
                if (existingLowestPageIndex > 0)
                {
                    var newPageIndex = pgIndex + existingLowestPageIndex;
                    target.Pages[pageNumber].hjxy.__na9da9eac0c02df734c1add76().AddChild("Pg", new NumericValue4(newPageIndex));
                    ShiftStructParents(target, existingLowestPageIndex, pageNumber);
                }
            }
        }
    }

    private static bool HasAppearance(Document document)
    {
        return document.rawDocument.__n269fb76b3df4cc1da017bd42().__n03c373c9e6ebf2a959a77105().ContainsKey("AP");
    }

    private static void ShiftStructParents(Document document, int offset, int pageNumber)
    {
        foreach (Annotation annotation in document.Pages[pageNumber].Annotations)
        {
            // Only annotations whose dictionary holds "StructParent" are shifted: the value read
            // through hean() is raised by offset and written back through heao().
            if (annotation.heam().ContainsKey("StructParent"))
            {
                annotation.heao(annotation.hean() + offset);
            }
        }
    }

    private void MergeRolloverAppearance(INamedValueMap newAppearance)
    {
        if (newAppearance.ContainsKey("R") && newAppearance["R"].__na9da9eac0c02df734c1add76() != null)
        {
            var newRcs = newAppearance["R"].__na9da9eac0c02df734c1add76();
            // With no existing "R", the incoming map is copied whole and the caches are reloaded.
            if (this.rolloverAppearance == null)
            {
                this.appearance.AddChild("R", this.ToChannelState(this.converter.Copy(newRcs)));
                this.LoadAppearanceEntries();
                return;
            }

            // Walking the incoming "R" calls HandlePair or HandlePairList for each pair, and the
            // indexer's walker wraps the existing "R".
            TreeWalker2 rcToUpdate = new TreeWalker2(newRcs);
            TreeWalker2 rdXRef = new TreeWalker2(this.rolloverAppearance);
            // Indexes continue from the stored offset. The next free index after the walk is saved
            // under "ABBoxSPIndexes" for later merges and for RenumberPages.
            var initStructPageIndex = 0;
            if (this.appearance.ContainsKey("ABBoxSPIndexes") && this.appearance["ABBoxSPIndexes"].GetSm() != null)
            {
                initStructPageIndex = this.appearance["ABBoxSPIndexes"].GetSm().IntValue();
            }

            FormFieldMerger.PageIndexer stPageIndexHandler = new(initStructPageIndex, rdXRef);
            rcToUpdate.Walk(this, stPageIndexHandler);
            this.appearance.AddChild("ABBoxSPIndexes", new NumericValue4(stPageIndexHandler.PeekIndex()));
        }
    }

    private void MergePopups(INamedValueMap newAppearance)
    {
        if (newAppearance.ContainsKey("Popup"))
        {
            // When both sides have "Popup", copies of the incoming entries are appended to the
            // existing list; otherwise the incoming "Popup" is copied in whole.
            if (this.appearance.ContainsKey("Popup"))
            {
                INamedValueMap xFrmFont = null;
                if (this.appearance.ContainsKey("N"))
                {
                    xFrmFont = this.appearance["N"].__na9da9eac0c02df734c1add76();
                }

                INamedValueMap newFrmFont = null;
                if (newAppearance.ContainsKey("N"))
                {
                    newFrmFont = newAppearance["N"].__na9da9eac0c02df734c1add76();
                }

                var newHome = GetPopupList(
                    this.appearance,
                    xFrmFont,
                    this.fieldDictionary,
                    0
                );

                foreach (var x in GetPopupList(newAppearance, newFrmFont, newAppearance.GetPdfValue(), 0))
                {
                    newHome.Add(this.converter.Copy(x));
                }
                var popupDict = this.appearance["Popup"];
                var gapLimits = popupDict.GetSdl();
                IChannelState popupXFrm;
                // With a single popup entry, that entry's object becomes the parent when it is in
                // the "/On" state, and the appearance map's own value is used otherwise. With more
                // than one entry, the appearance value is always used.
                if (gapLimits.GetCount() == 1)
                {
                    var existingXFrm = FindActiveState(gapLimits, xFrmFont);
                    popupXFrm = existingXFrm ?? this.appearance.GetPdfValue();
                }
                else
                {
                    popupXFrm = this.appearance.GetPdfValue();
                }

                // Parent links of the chosen object's "Popup" entries are pointed back at it, so
                // the appended copies refer to their new owner.
                SetParent(popupXFrm.__na9da9eac0c02df734c1add76()["Popup"].GetSdl(), popupXFrm);
                return;
            }

            this.appearance.AddChild("Popup", this.converter.Copy(newAppearance["Popup"]));
            SetParent(this.appearance["Popup"].GetSdl(), this.appearance.GetPdfValue());
        }
    }

    private static void SetParent(IStreamObject children, IChannelState parent)
    {
        // A single object (HasOsu) or each entry of a list (HasSdl) gets "Parent" set unless it
        // already equals parent, and any other shape is left alone.
        if (children.HasOsu())
        {
            var gapProperties = children.__na9da9eac0c02df734c1add76();
            if (!parent.Equals(gapProperties["Parent"]))
            {
                gapProperties.AddChild("Parent", parent);
            }
        }
        else if (children.HasSdl())
        {
            foreach (var x in children.GetSdl())
            {
                var gapProperties = x.__na9da9eac0c02df734c1add76();
                if (parent.Equals(gapProperties["Parent"]))
                {
                    continue;
                }

                gapProperties.AddChild("Parent", parent);
            }
        }
    }

    private static IMutableNodeList GetPopupList(INamedValueMap owner, INamedValueMap states, DocumentContext context, int depth)
    {
        var gapLimits = owner["Popup"].GetSdl();
        IMutableNodeList home;
        // A lone popup that is not a list is wrapped in a new array, which is stored back under
        // "Popup" as a LazyPdfObject so callers can always append to it.
        if (gapLimits == null)
        {
            home = new JsonArrayNode(context);
            home.Add(owner["Popup"]);
            owner.AddChild("Popup", new LazyPdfObject(context, context.__nbf4de1c10f1baece75e16c6f().__nf1f94fae131207b915e21028(), 0, home));
        }
        else
        {
            home = owner["Popup"].GetSdl();
        }

        // A single-entry list is examined only at depth 0. If its entry is "/On" and has its own
        // "Popup", that nested list is returned, and depth 1 stops any further descent. An "/On"
        // entry without "Popup" is removed, leaving an empty list.
        if (home.GetCount() == 1 && depth <= 0)
        {
            var existingXFrm = FindActiveState(home, states);
            if (existingXFrm == null)
            {
                return home;
            }

            var gapProperties = existingXFrm.__na9da9eac0c02df734c1add76();
            if (gapProperties.ContainsKey("Popup"))
            {
                home = GetPopupList(gapProperties, states, context, depth + 1);
            }
            else
            {
                home.RemoveAt(0);
            }
        }

        return home;
    }

    private static IChannelState FindActiveState(IMutableNodeList list, INamedValueMap states)
    {
        // Only the first list entry is inspected. Its "AS" text is mapped through states when
        // states has a key of that name, and the entry's GetWav() is returned only if the final
        // text equals "/On".
        IStreamObject gapUnit = list[0];
        var gapProperties = gapUnit.__na9da9eac0c02df734c1add76();
        if (gapProperties == null || !gapProperties.ContainsKey("AS"))
        {
            return null;
        }

        var stateName = gapProperties["AS"].ToString();
        if (!string.IsNullOrEmpty(stateName) && states != null && states.ContainsKey(stateName))
        {
            stateName = states[stateName].ToString();
        }

        if (!(stateName == "/On"))
        {
            return null;
        }

        return gapUnit.GetWav();
    }

    /// <summary>
    /// Hands out structural page indexes in sequence, starting from a fixed offset, during one
    /// rollover walk.
    /// </summary>
    internal sealed class PageIndexer
    {
        internal readonly TreeWalker2 Walker;
        private readonly int offset;
        private int nextIndex;

        internal PageIndexer(int startIndex, TreeWalker2 walker)
        {
            this.offset = startIndex;
            this.SetNextIndex(startIndex);
            this.Walker = walker;
        }

        internal int PeekIndex() => this.nextIndex;

        private void SetNextIndex(int index)
        {
            this.nextIndex = index;
        }

        internal int AllocateIndex(IStreamObject element)
        {
            // A numbered element gets its number plus the offset, and the counter moves past that
            // result: with an offset of 4, number 2 gives 6 and the next index becomes 7. An
            // unnumbered element takes the counter, 7, which then becomes 8. A low number can move
            // the counter back, since number 0 gives 4 and sets it to 5.
            var num = element.GetSm();
            int result;
            if (num != null)
            {
                result = num.IntValue() + this.offset;
                this.SetNextIndex(result + 1);
            }
            else
            {
                result = this.PeekIndex();
                this.SetNextIndex(this.PeekIndex() + 1);
            }

            return result;
        }
    }
}
