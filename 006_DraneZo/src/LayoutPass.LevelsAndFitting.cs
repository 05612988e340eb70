/*
 * Rebuilds a layout pass's level tree, moves wrapped child content between level copies, and
 * widens measured cells until their content fits. BuildLevels produces one node per level; the
 * layout then carries qft wrappers whose entries name a target level. Redistribute walks that tree
 * recursively, tracking a path of identifiers so FindByPath can find the matching container in
 * another level. FitExtents is separate: it measures up to three cells through FitCalculator and
 * ArrangeSource and gives them one common extent when any of them overflows.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading;

internal sealed partial class LayoutPass : ElementContext
{
    private ElementOwner elementOwner;
    private CancellationToken cancellationToken;
    private TaggedElement element;
    /// <summary>
    /// Not set by the constructor; stays null until SetOwner is called.
    /// </summary>
    private fvt.fvw owner;

    public LayoutPass(ElementOwner elementOwner, rxv source, CancellationToken cancellationToken, TaggedElement element) : base(source)
    {
        this.elementOwner = elementOwner;
        this.cancellationToken = cancellationToken;
        this.element = element;
    }

    internal void SetOwner(fvt.fvw value) => owner = value;

    public override void Accept(ElementQuery query)
    {
        query.__na53c102d5285fdeb391ee294(__n2776283eaf5b66bdb780e698());
    }

    /// <summary>
    /// Disposes gama and clears it so a second Release does not dispose it again.
    /// </summary>
    public override void Release(ElementQuery query)
    {
        query.__n73fbe01542952ece4719a60f();
        galz.arww();
        if (gama != null)
        {
            gama.Dispose();
            gama = null;
        }
        if (gamb != null) gamb.Dispose();
    }

    /// <summary>
    /// Builds the level nodes, then returns a deferred projection that rewires each node's first
    /// child. The rewiring runs only when the result is enumerated, and again on each enumeration.
    /// </summary>
    private IEnumerable<kwg> BuildLevels(rxv source, ekj context, kih root, mxa options)
    {
        // For each node in a group, turns its qft wrappers into content at the given level. Each
        // wrapper first pushes an hbx built from the node's values into the context, then resolves
        // its content, lays it out through dcm.azvu and rewraps it for that level.
        Func<int, IEnumerable<kwg>, IEnumerable<kih>> selectLevel = (level, group) =>
            group.SelectMany(node => node.__n8ed43fd0960d7e1856dbe40a()
                .Select<qft, kih>(wrapper =>
                {
                    context.bgfy(new hbx((float)node.__nb864ed9e9bb7f2cd31e7a94f(),
                        context.bgge((float)(node.__n39df779c7a4cbee839c5c5f4() + node.__n92d5046eb57c7235083e59be()))));
                    kih content;
                    // Non-isr content is treated as pus and rebuilt from its own children.
                    if (!(wrapper.eaem() is isr))
                        content = ((pus)wrapper.eaem()).__n1a3242527fd0d86778272b92(wrapper.eaem().__n07f6edc2a768560703f4c77c());
                    else
                        content = wrapper.eaem().__nffd4067374bede5540016863();
                    return dcm.azvu(context, level, true, content, (kih)node, 0f, true).First().Item2;
                })
                .Select<kih, kih>(item => qft.eaec(item, level)));

        List<kwg> nodes = pgs.dvbg(source, context, root, new List<kwg>(), options).ToList();
        // Every level style in the context records the number of built nodes under the same key.
        foreach (xeu level in context.bgee)
            level.fvaw().gcpn[StringTable.foup(619596026)] = new List<int> { nodes.Count };

        return nodes.Select<kwg, kwg>((node, index) =>
        {
            rln.rlp children = new rln.rlp();
            kih first = node.__n07f6edc2a768560703f4c77c()[0];
            // The children are built in three parts: wrappers from earlier nodes, then the first
            // child's own children, then wrappers from later nodes. For three nodes at index 1,
            // that is node 0's wrappers at level 2, first's children, then node 2's wrappers at
            // level 2.
            children.ehjw(selectLevel(index + 1, nodes.Take(index)));
            children.ehjw(first.__n07f6edc2a768560703f4c77c());
            children.ehjw(selectLevel(index + 1, nodes.Skip(index + 1)));
            first.__na0353b66349b24e3ae03532b(children);
            // context.bgee must have an entry at index + 1, so it needs one more entry than there
            // are nodes.
            ygf style = context.bgee[index + 1].fvaw();
            node.__na0353b66349b24e3ae03532b(new rln.rlp(new List<kih> { first }.Concat(pgs.dvax(context, source, node, style))));
            return node;
        });
    }

    /// <summary>
    /// Starts the recursive walk with an empty identifier path.
    /// </summary>
    private void Redistribute(kih node, int index, Func<int, kwg> getTarget, bool continued, Dictionary<int, List<kih>> groups)
    {
        Redistribute(node, index, getTarget, continued, groups, new List<int>());
    }

    private void Redistribute(kih node, int index, Func<int, kwg> getTarget, bool continued, Dictionary<int, List<kih>> groups, List<int> path)
    {
        if (node == null) return;
        bool pushed = false;
        // Only nodes that fail __n225cf23f4bf9b33f088351ca, are not aawf and whose lowercased name
        // differs from the table string add to the path. These are the nodes FindByPath later
        // looks for again.
        if (!node.__n225cf23f4bf9b33f088351ca() && !(node is aawf) &&
            node.__n790340da969a09f1a235bea9().ToLower() != StringTable.foup(619610680))
        {
            pushed = true;
            path.Add(node.__nb406c32305fa4394789c1be7());
        }

        List<qft> removed = new List<qft>();
        // The children are copied first because wrappers found here are removed from the node
        // after the loop.
        foreach (kih child in node.__n4a60109c2474b32ce54b13a1().ToList())
        {
            qft wrapper = child as qft;
            // Only wrappers whose kind matches the continued flag are handled. Other children are
            // walked with the same index.
            if (wrapper != null &&
                (continued && wrapper.__n0cd73b047ad314ea208f2c33().bkhe() == cmi.Continued ||
                 !continued && wrapper.__n0cd73b047ad314ea208f2c33().bkhe() != cmi.Continued))
            {
                // A wrapper is removed later only if it was not already resolved and none of its
                // entries belongs to the current index.
                bool keep = !wrapper.eaea;
                foreach (Tuple<int, kih> entry in wrapper.eaek())
                {
                    // The entry for the current level replaces the wrapper's content and marks the
                    // wrapper as resolved.
                    if (entry.Item1 == index)
                    {
                        wrapper.eaeh(entry.Item2);
                        wrapper.eaea = true;
                        keep = false;
                        continue;
                    }

                    int key = entry.Item1;
                    kih target = null;
                    // A wrapper with an explicit target uses it only if groups[key] holds an item
                    // whose bkfo tag is the same reference as the target's. Otherwise getTarget
                    // supplies the target for that level.
                    if (wrapper.__nfdee7cc4adedc96464cfbafe() != null)
                    {
                        List<kih> group;
                        if (groups.TryGetValue(key, out group) &&
                            group.Select(item => item.__n0cd73b047ad314ea208f2c33().bkfo())
                                .Any(tag => (object)tag == wrapper.__nfdee7cc4adedc96464cfbafe().__n0cd73b047ad314ea208f2c33().bkfo()))
                            target = wrapper.__nfdee7cc4adedc96464cfbafe();
                    }
                    else target = getTarget(key);

                    if (target != null)
                    {
                        // Takes the target's first child that passes __n225cf23f4bf9b33f088351ca,
                        // then that child's first child with the table name. First throws if
                        // either is missing.
                        pus container = (pus)((pus)target.__n07f6edc2a768560703f4c77c()
                                .Where(item => item.__n225cf23f4bf9b33f088351ca()).First())
                            .__n07f6edc2a768560703f4c77c()
                            .Where(item => item.__n790340da969a09f1a235bea9().ToLower() == StringTable.foup(619610680))
                            .First();
                        if (continued) container.__n07f6edc2a768560703f4c77c().Add(entry.Item2);
                        else
                        {
                            kih destination;
                            // On a miss, FindByPath still returns a node, so destination is never
                            // null. With an empty path it returns the container and false, so the
                            // entry is flagged and appended to the container.
                            if (!FindByPath(container, path, 0, out destination)) entry.Item2.__na07f0baf9138e7ec186620ff(true);
                            destination.__n07f6edc2a768560703f4c77c().Add(entry.Item2);
                        }
                    }
                }

                // Each entry is then walked under its own level index, sharing the same path.
                foreach (Tuple<int, kih> entry in wrapper.eaek())
                    Redistribute(entry.Item2, entry.Item1, getTarget, continued, groups, path);
                // The entries are cleared so a later walk does not move them again.
                wrapper.eaek().Clear();
                if (keep) removed.Add(wrapper);
                continue;
            }
            Redistribute(child, index, getTarget, continued, groups, path);
        }

        foreach (qft item in removed)
        {
            // A wrapper may not sit in the plain child list. A myz keeps it in a second list, and
            // a wqp holds it as a single slot, which is cleared.
            int position = node.__n07f6edc2a768560703f4c77c().IndexOf(item);
            if (position != -1) node.__n07f6edc2a768560703f4c77c().RemoveAt(position);
            else
            {
                myz table = node as myz;
                if (table != null)
                {
                    position = table.__n36b025b877f251652cb2fec6().IndexOf(item);
                    table.__n36b025b877f251652cb2fec6().RemoveAt(position);
                }
                else
                {
                    wqp holder = node as wqp;
                    if (holder != null && (object)holder.__n7c89da9343694a9981fd33d2() == item) holder.__n971a0dbf3f0bb3a3c9173f4d(null);
                }
            }
        }
        // Pops only what this call pushed, so the path matches the current nesting depth on
        // return.
        if (pushed) path.RemoveAt(path.Count - 1);
    }

    /// <summary>
    /// Follows path from depth downward, one identifier per level. It matches only unresolved plain
    /// children or resolved wrappers, unwrapped, that are pus and pass the
    /// __ne539346490fb90848833f2b2 check. For path [4, 7], it finds child 4 and then child 7 inside
    /// it. On failure the result is the last node reached, or node itself if nothing matched.
    /// </summary>
    private bool FindByPath(pus node, List<int> path, int depth, out kih result)
    {
        if (depth >= path.Count)
        {
            result = node;
            return false;
        }

        kih current = node;
        int wanted = path[depth];
        depth++;
        IEnumerable<kih> candidates = current.__n07f6edc2a768560703f4c77c()
            .Where(item =>
            {
                qft wrapper = item as qft;
                return wrapper == null || wrapper.eaea;
            })
            .Select(item =>
            {
                qft wrapper = item as qft;
                return wrapper != null ? wrapper.eaem() : item;
            })
            .Where(item => item.__nb406c32305fa4394789c1be7() == wanted && !item.__ne539346490fb90848833f2b2() && item is pus);

        foreach (kih candidate in candidates)
        {
            current = candidate;
            if (depth >= path.Count)
            {
                result = current;
                return true;
            }
            // The recursive call overwrites current, so after a failed branch current holds that
            // branch's deepest node.
            if (FindByPath((pus)current, path, depth, out current))
            {
                result = current;
                return true;
            }
        }
        result = current;
        return false;
    }

    /// <summary>
    /// Returns true when at least one measured cell overflowed. In that case each measured cell is
    /// set to the largest measured width.
    /// </summary>
    private bool FitExtents(kwn layout, ekj context, fvt.fvw[] sources, mxa options)
    {
        ArrangeSource arrange = new ArrangeSource();
        arrange.gapl = sources;
        arrange.gapm = layout;
        arrange.gapn = context;
        // Nothing is measured when there are no sources or when beod is false.
        if (arrange.gapl.Length == 0) return false;
        if (!options.dhpg().beod()) return false;

        FitCalculator calculator = new FitCalculator();
        calculator.gano = arrange;
        // Sizes flagged by dahd count as zero; others are converted to aakj.gszx units.
        calculator.gann = size => size.dahd() ? 0f : (float)size.daha().bvas(aakj.gszx);

        bool changed = false;
        int used = 0;
        float extent = 0f;
        if (options.dhpg().beom() != null)
        {
            // The beom cell is measured first. used then becomes 1, which changes the start
            // argument of the later measurements.
            float width = calculator.ganp(options.dhpg().beom(), used, 1, 1);
            changed |= calculator.FitsWithin(options.dhpg().beom(), width);
            extent = width;
            used++;
        }
        if (options.dhpg().beok() == null)
        {
            // Without beok, beoj and beoi are both measured, and extent tracks the larger width.
            // For example, widths of 40, 55 and 50 give an extent of 55.
            float width = calculator.ganp(options.dhpg().beoj(), used == 1 ? 2 : 0, calculator.gano.gapl.Length, 2);
            changed |= calculator.FitsWithin(options.dhpg().beoj(), width);
            extent = Math.Max(width, extent);
            width = calculator.ganp(options.dhpg().beoi(), 1, calculator.gano.gapl.Length, 2);
            changed |= calculator.FitsWithin(options.dhpg().beoi(), width);
            extent = Math.Max(width, extent);
            if (changed)
            {
                calculator.SetExtent(options.dhpg().beoi(), extent);
                calculator.SetExtent(options.dhpg().beoj(), extent);
            }
        }
        else
        {
            float width = calculator.ganp(options.dhpg().beok(), used, calculator.gano.gapl.Length, 1);
            changed |= calculator.FitsWithin(options.dhpg().beok(), width);
            extent = Math.Max(width, extent);
            if (changed) calculator.SetExtent(options.dhpg().beok(), extent);
        }
        // beom is resized last so it takes the extent that already includes the other cells'
        // widths.
        if (changed && options.dhpg().beom() != null) calculator.SetExtent(options.dhpg().beom(), extent);
        return changed;
    }

    private float Greater(float first, float second)
    {
        return first < second ? second : first;
    }

    private sealed partial class FitCalculator
    {
        /// <summary>
        /// Returns true when the content size plus both paddings exceeds the cell's current size,
        /// which means the cell is too small.
        /// </summary>
        internal bool FitsWithin(ohc cell, float size)
        {
            float padding = gann(cell.dpqt().ascj()) + gann(cell.dpqt().ascf());
            return size + padding > cell.dpqr().gcgi().bvas(aakj.gszx);
        }

        internal void SetExtent(ohc cell, float size)
        {
            yeu frame = cell.dpqr();
            // The stored size is the extent plus both paddings, passed through MathHelper2.dqln.
            frame.gcgj(MathHelper2.dqln(size + gann(cell.dpqt().ascj()) + gann(cell.dpqt().ascf())));
        }
    }

    private sealed partial class ArrangeSource
    {
        /// <summary>
        /// Indexes gapl directly, so the index must be within the sources array.
        /// </summary>
        internal fvt.fvw GetSourceAt(int index) => gapl[index];

        /// <summary>
        /// Delegates to the layout, using the stored context.
        /// </summary>
        internal IEnumerable<RectangleF> GetBoundsFor(fvt.fvw item) => gapm.cvyp(item, gapn);
    }
}
