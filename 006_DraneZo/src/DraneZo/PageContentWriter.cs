/*
 * Builds lists of graphics operators that redraw graphic elements or form placements on a page,
 * and appends them to the page's contents. Each element's style operators are replayed inside
 * save/restore pairs. Resource names in style slots 0 to 5, and in form-drawing operators, are
 * renamed for the destination page through ResourceNamer.dyfs. CollectFormMatrices flattens
 * placement chains into outermost-first clips and matrices plus a style set in which the nearest
 * entry wins. AppendToContents wraps the existing contents once in a save/restore pair and adds
 * the new list after it.
 */
using DraneZo;
using DraneZo.Operators;
using DraneZo.Vector;
using System;
using System.Collections.Generic;

namespace DraneZo
{
    internal sealed class PageContentWriter
    {
        private Page page;

        public PageContentWriter(Page page)
        {
            this.page = page;
        }

        /// <summary>
        /// Moves xform object (which is allready in page resource collection) to a new page
        /// </summary>
        /// <param name="page">New page</param>
        public static void WrapWithGraphicState(
            Page page,
            GraphicState gs,
            XFormPlacement place,
            List<Operator> ops)
        {
            // Do not optimize operators if nothing to out.
            if (ops == null || ops.Count == 0)
                return;

            // Replace gs const keys with corresponding resource names on new page and update the graphic state.
            var newOperators = new List<Operator>();
            // Order of the result: save, styles in ascending key order, ancestor clips and
            // matrices, gs's own clips, ops, restore.
            newOperators.Add(new GSave());

            SortedDictionary<byte, Operator> cs;
            List<Operator> clip;
            // Every key of gs maps to gs before ancestors are collected, and CollectFormMatrices
            // only adds missing keys, so gs's own styles and resources win over those of the
            // placement chain.
            var topGstates = new Dictionary<byte, GraphicState>();
            foreach (byte k in gs.ColorsAndStyles.Keys)
                topGstates.Add(k, gs);
            if (place == null)
            {
                cs = gs.ColorsAndStyles;
                clip = gs.ClipsAndMatrices;
            }
            else
            {
                // A copy, so ancestor entries added by CollectFormMatrices leave
                // gs.ColorsAndStyles unchanged.
                cs = new SortedDictionary<byte, Operator>(gs.ColorsAndStyles);
                clip = CollectFormMatrices(place, topGstates, cs);
                if (gs.ClipsAndMatrices != null)
                    clip.AddRange(gs.ClipsAndMatrices);
            }
            foreach (byte rid in cs.Keys)
            {
                // Only keys 0 to 5 hold resource-naming operators that get renamed; no map is
                // passed, so every name is resolved anew.
                Operator newOp = (0 <= rid && rid <= 5) 
                    ? ResolveResourceOperator(page, cs[rid], topGstates[rid], null) 
                    : cs[rid];
                newOperators.Add(newOp);
            }
            if (clip != null)
                newOperators.AddRange(clip);

            newOperators.AddRange(ops);
            newOperators.Add(new GRestore());


            AppendToContents(page.Contents, newOperators);

        }

        /// <summary>
        /// Moves the graphic elements (containing references to the resources in a master page which are valid for a new page) from the collection to a new page
        /// </summary>
        /// <param name="gec">the collection</param>
        public void AddGraphicElements(GraphicElementCollection gec, Rectangle rc)
        {
            // Do not optimize operators if nothing to out.
            if (gec == null || gec.Count == 0)
                return;

            List<Operator> newOperators;
            // Without a parent placement the elements are written directly; with one, the parent
            // chain's styles and matrices are emitted first around them.
            if (gec.hktc() == null)
            {
                newOperators = BuildElementOperators(gec.hktd(), rc);
            }
            else
            {
                newOperators = BuildFormOperators(gec.hktd(), gec.hktc(), rc);
            }

            AppendToContents(page.Contents, newOperators);
        }

        private static void AppendToContents(OperatorCollection col, List<Operator> newOperators)
        {
            col.SuppressUpdate();

            // When the contents are empty or the operator at index 1 is not a GSave, a GSave goes
            // in at index 1 and a GRestore at the end, undoing any state the existing operators
            // leave before the new list runs. After one such call index 1 holds a GSave, so later
            // calls add no further wrapper.
            if (col.IsContentEmpty() || (!(col[1] is DraneZo.Operators.GSave)))
            {
                col.Insert(1, new GSave());
                col.Add(new GRestore());
            }

            col.Add(newOperators);

            col.ResumeUpdate();
        }


        /// <summary>
        /// activeOps tracks the style operator currently in effect for each key, so unchanged
        /// styles are not repeated. Example: after an element with keys 1 and 6, an element with
        /// only key 1 finds 6 active but absent, so it emits restore, save and all its own styles.
        /// An element with keys 1 and 6 and a new key-6 operator emits only that one. The same
        /// gsave and grestore instances are added many times.
        /// </summary>
        internal List<Operator> BuildElementOperators(List<GraphicElement> gec, Rectangle extRec)
        {
            List<Operator> newOperators = new List<Operator>();
            GraphicState gs;
            var activeOps = new Dictionary<byte, Operator>();


            Operators.GSave gsave = new DraneZo.Operators.GSave();
            newOperators.Add(gsave);
            Operators.GRestore grestore = new DraneZo.Operators.GRestore();
            // Shared by all elements in this call, so a source resource or form name maps to one
            // destination name throughout.
            var renamedXObjects = new Dictionary<string, string>();
            activeOps = new Dictionary<byte, Operator>();
            foreach (GraphicElement ge in gec)
            {
                gs = ge.hkss();
                if (ge.Operators == null || ge.Operators.Count == 0)
                    continue;

                // Elements whose Position lies outside extRec are left out; a null extRec keeps
                // them all.
                if (extRec != null && !extRec.Contains(ge.Position, false))
                    continue;

                bool inQ = false;
                foreach (byte id in activeOps.Keys)
                {
                    if (!gs.ColorsAndStyles.ContainsKey(id))
                    {

                        // Returning to the outer save clears every active style, after which the
                        // element's whole style set is replayed.
                        newOperators.Add(grestore);
                        newOperators.Add(gsave);
                        activeOps.Clear();
                        foreach (byte rid in gs.ColorsAndStyles.Keys)
                        {
                            Operator newOp = (0 <= rid && rid <= 5) ? ResolveResourceOperator(page, gs.ColorsAndStyles[rid], gs, renamedXObjects) : gs.ColorsAndStyles[rid];
                            newOperators.Add(newOp);
                            activeOps.Add(rid, newOp);
                        }
                        inQ = true;
                        break;
                    }
                }

                if (!inQ)
                {
                    foreach (byte rid in gs.ColorsAndStyles.Keys)
                    {
                        Operator newOp;
                        Operator actOp;
                        newOp = (0 <= rid && rid <= 5) ? ResolveResourceOperator(page, gs.ColorsAndStyles[rid], gs, renamedXObjects) : gs.ColorsAndStyles[rid];
                        activeOps.TryGetValue(rid, out actOp);
                        if (actOp == null || !newOp.Equals(actOp))
                        {
                            newOperators.Add(newOp);
                            activeOps[rid] = newOp;
                        }
                    }
                }

                // Clips and matrices go inside an inner save/restore, so they apply only to this
                // element and not to the next.
                newOperators.Add(gsave);

                if (gs.ClipsAndMatrices != null)
                    newOperators.AddRange(gs.ClipsAndMatrices);

                // For a placement only its first operator is written, as a form-drawing operator
                // whose name is resolved for the destination page.
                if (ge is XFormPlacement)
                {
                    newOperators.Add(ResolveXObjectOperator(page, ge.Operators[0], gs, renamedXObjects));
                }
                else
                {
                    newOperators.AddRange(ge.Operators);
                }

                newOperators.Add(grestore);
            }

            // Closes the outer save opened at the start.
            newOperators.Add(grestore);
            return newOperators;
        }

        /// <summary>
        /// Nests the element list from BuildElementOperators inside the parent chain's styles and
        /// its outermost-first clips and matrices, all within one save/restore.
        /// </summary>
        internal List<Operator> BuildFormOperators(List<GraphicElement> gec, XFormPlacement parent, Rectangle extRec)
        {
            var topGstates = new Dictionary<byte, GraphicState>();
            var activeOps = new SortedDictionary<byte, Operator>();
            var newOperators = new List<Operator>();
            newOperators.Add(new GSave());
            List<Operator> parentOperators = CollectFormMatrices(parent, topGstates, activeOps);

            foreach (byte rid in activeOps.Keys)
            {
                Operator newOp = (0 <= rid && rid <= 5) ? ResolveResourceOperator(page, activeOps[rid], topGstates[rid], null) : activeOps[rid];
                newOperators.Add(newOp);
            }
            newOperators.AddRange(parentOperators);
            newOperators.AddRange(BuildElementOperators(gec, extRec));
            newOperators.Add(new GRestore());
            return newOperators;
        }

        /// <summary>
        /// Walks from parent up through Parent. Styles are added only for keys not already present,
        /// so the nearest placement, or an entry the caller filled in beforehand, wins, and
        /// topGstates records whose resources to rename with. Each level contributes its clips and
        /// matrices plus a ConcatenateMatrix, unless its matrix is null or hhoc() is true. The
        /// levels are then reversed: a child P under G gives G's operators, then P's. A null parent
        /// returns an empty list.
        /// </summary>
        internal static List<Operator> CollectFormMatrices(XFormPlacement parent, Dictionary<byte, GraphicState> topGstates, SortedDictionary<byte, Operator> activeOps)
        {
            var st = new List<List<Operator>>();
            for (; parent != null; parent = parent.Parent)
            {
                foreach (var item in parent.hkss().ColorsAndStyles)
                {
                    if (!activeOps.ContainsKey(item.Key))
                        activeOps.Add(item.Key, item.Value);
                    if (!topGstates.ContainsKey(item.Key))
                        topGstates.Add(item.Key, parent.hkss());
                }
                List<Operator> ops = new List<Operator>();
                if (parent.hkss().ClipsAndMatrices != null)
                    ops.AddRange(parent.hkss().ClipsAndMatrices);
                Matrix m = parent.XForm.Matrix;
                if (m != null && !m.hhoc())
                    ops.Add(new DraneZo.Operators.ConcatenateMatrix(m));
                st.Add(ops);

            }
            var parentOperators = new List<Operator>();

            for (int i = st.Count - 1; i >= 0; i--)
            {
                parentOperators.AddRange(st[i]);
            }
            return parentOperators;
        }

        /// <summary>
        /// op must be a Do. With a map, the first sighting of a name calls dyfs with false, always
        /// builds a new Do and stores the new name; later sightings reuse the stored name and keep
        /// op when that name is unchanged. Without a map, each call resolves with true and builds a
        /// new Do.
        /// </summary>
        internal static Operator ResolveXObjectOperator(Page destinationPage, Operator op, GraphicState gs, Dictionary<string, string> renamedXObjects)
        {
            string oldXFormName = ((Do)op).Name;
            Operator nop = op;
            if (renamedXObjects != null)
            {
                string value;
                if (!renamedXObjects.TryGetValue(oldXFormName, out value))
                {
                    string newXFormName = ResourceNamer.dyfs(destinationPage, oldXFormName, StringTable5.Lookup(-845082739), StringTable5.Lookup(-844427214), gs.GetResources(), false);
                    nop = new Do(newXFormName);
                    renamedXObjects[oldXFormName] = newXFormName;
                }
                else if (value != oldXFormName)
                {
                    nop = new Do(value);
                }
            }
            else
            {
                nop = new Do(ResourceNamer.dyfs(destinationPage, oldXFormName, StringTable5.Lookup(-845082739), StringTable5.Lookup(-844427214), gs.GetResources(), true));
            }
            return nop;
        }

        /// <summary>
        /// Only GS, fill and stroke color space, and fill and stroke pattern-color operators are
        /// renamed; any other operator comes back as it is, and a new operator is built only when
        /// the name changes. Fill and stroke color spaces use the same category and prefix, so with
        /// a map they share one entry.
        /// </summary>
        internal static Operator ResolveResourceOperator(Page destinationPage, Operator op, GraphicState gs, Dictionary<string, string> renamedXObjects)
        {
            Operator nop = op;
            string oldResName;
            string newResName;
            if (op is DraneZo.Operators.GS)
            {
                oldResName = ((DraneZo.Operators.GS)op).Name;
                newResName = ResolveResourceName(destinationPage, oldResName, StringTable5.Lookup(-845082634), StringTable5.Lookup(-845082746), gs, renamedXObjects);
                if (newResName != oldResName)
                    nop = new DraneZo.Operators.GS(newResName);
            }
            else if (op is DraneZo.Operators.SetColorSpace)
            {
                string oldName = ((DraneZo.Operators.SetColorSpace)op).Name;
                newResName = ResolveResourceName(destinationPage, oldName, StringTable5.Lookup(-845037446), StringTable5.Lookup(-845108191), gs, renamedXObjects);
                if (newResName != oldName)
                    nop = new DraneZo.Operators.SetColorSpace(newResName);
            }
            else if (op is DraneZo.Operators.SetColorSpaceStroke)
            {
                string oldName = ((DraneZo.Operators.SetColorSpaceStroke)op).Name;
                newResName = ResolveResourceName(
                    destinationPage, oldName, StringTable5.Lookup(-845037446), StringTable5.Lookup(-845108191),
                    gs, renamedXObjects);
                if (newResName != oldName)
                    nop = new DraneZo.Operators.SetColorSpaceStroke(newResName);
            }
            else if (op is DraneZo.Operators.SetAdvancedColor)
            {
                DraneZo.Operators.SetAdvancedColor cop = (DraneZo.Operators.SetAdvancedColor)op;
                string pattern = cop.PatternName;
                newResName = ResolveResourceName(destinationPage, pattern, StringTable5.Lookup(-845087208), StringTable5.Lookup(-844735391), gs, renamedXObjects);
                if (newResName != pattern)
                    nop = new DraneZo.Operators.SetAdvancedColor(cop.Color, newResName);
            }
            else if (op is DraneZo.Operators.SetAdvancedColorStroke)
            {
                DraneZo.Operators.SetAdvancedColorStroke cop = (DraneZo.Operators.SetAdvancedColorStroke)op;
                string pattern = cop.PatternName;
                newResName = ResolveResourceName(destinationPage, pattern, StringTable5.Lookup(-845087208), StringTable5.Lookup(-844735391), gs, renamedXObjects);
                if (newResName != pattern)
                    nop = new DraneZo.Operators.SetAdvancedColorStroke(cop.Color, newResName);
            }
            return nop;
        }

        /// <summary>
        /// With a map, the first result for resName in its category is stored and reused on every
        /// later call with that category and name. Without one, each call resolves the name again.
        /// </summary>
        internal static string ResolveResourceName(Page destinationPage, string resName, string category, string prefix, GraphicState gs, Dictionary<string, string> renamedXObjects)
        {
            string newResName;
            if (renamedXObjects != null)
            {
                // Joining category and name with a slash keeps names from different categories
                // apart in the shared map; category A and name B give key A/B.
                string key = category + "/" + resName;
                if (!renamedXObjects.TryGetValue(key, out newResName))
                {
                    newResName = ResourceNamer.dyfs(destinationPage, resName, category, prefix, gs.GetResources(), false);
                    renamedXObjects[key] = newResName;
                }
            }
            else
            {
                newResName = ResourceNamer.dyfs(destinationPage, resName, category, prefix, gs.GetResources(), true);
            }
            return newResName;
        }
    }
}
