/*
 * Lays out a block's content into an ItemLayout box whose appearance, start and end state, metrics
 * and columns come from the host block model. Layout creates the box through GetOrCreateVisual,
 * lays out the nested nodes that belong to other parents, then applies tags and boundaries. It
 * finally clears the box and all flags so the next pass starts fresh. SetBoundary, MarkStartEmpty
 * and MarkEndEmpty record boundary vectors and empty edges in fields read when the box is created
 * and when boundaries are applied.
 */
namespace DraneZo
{
  using System.Collections.Generic;

  internal sealed class LayoutElementRenderer : ContentElement, ITagBinder
    {
        private ItemLayout currentLayout;
        private bool startEmptyAtStart;
        private bool startEmptyAtEnd;
        private bool endEmptyAtStart;
        private bool endEmptyAtEnd;

        private IntVector3 startBoundary;

        private IntVector3 endBoundary;

        #region Fields

        /// <summary>
        /// The fixed length used in compact mode.
        /// </summary>
        internal int fixedLength;

        /// <summary>
        /// Whether the layout is compact.
        /// </summary>
        private bool isCompact;

        #endregion

        #region Properties

        /// <summary>
        /// Gets the host model.
        /// </summary>
        protected BlockLayoutRenderer GetHostModel()
        {
            // Owner is cast through object, so the conversion is checked only at run time, and an
            // owner of another type throws InvalidCastException.
            return (BlockLayoutRenderer)(object)Owner;
        }

        #endregion

        #region Methods

        /// <inheritdoc/>
        public override void UpdateSlots()
        {
            this.StartSlot = ((ITimingValues)GetHostModel().Metrics().StartSpacing).GetSlot(this);
            this.EndSlot = ((ITimingValues)GetHostModel().Metrics().EndSpacing).GetSlot(this);
        }

        /// <summary>
        /// Clears the empty-edge flags and the boundaries; it is called at the start of
        /// CollectAnnotations and at the end of Layout.
        /// </summary>
        private void ResetState()
        {
            this.startEmptyAtStart = false;
            this.startEmptyAtEnd = false;
            this.endEmptyAtStart = false;
            this.endEmptyAtEnd = false;

            this.startBoundary = null;
            this.endBoundary = null;
        }

        /// <inheritdoc/>
        public override List<IGraphicsState2> CollectAnnotations(RenderOptions6 uowner, int child)
        {
            this.ResetState();
            var childrenBlocks = base.CollectAnnotations(uowner, child);

            this.isCompact = uowner.IsCompact();
            // A limit of zero skips the call. Otherwise the blocks go to ElementScanner with the
            // count from the host's widow setting, and below, from the end, with the orphan
            // setting.
            var firstRowIndex = (((ITimingValues)GetHostModel().WidowContentLimit()).GetSlot());
            if (firstRowIndex != 0)
            {
              ElementScanner.FitsWithinCount(childrenBlocks, firstRowIndex);
            }

            var lastRowIndex = (((ITimingValues)GetHostModel().OrphanContentLimit()).GetSlot());
            if (lastRowIndex != 0)
            {
              ElementScanner.FitsWithinCountReverse(childrenBlocks, lastRowIndex);
            }

            return childrenBlocks;
        }

        /// <inheritdoc/>
        public override void Layout(ICursor2<NodeBase6> e, RenderOptions6 id)
        {
            // Creates the box first, because AttachChild ignores sections while no box exists.
            GetOrCreateVisual(null);

            if (id.GetColumnWidth() > 0)
            {
              SetInset(0, IntVector3.CreateUniform(id.GetColumnWidth()));
            }

            this.SyncState();

            NodeBase6 c;
            RenderOptions6 order = new RenderOptions6(0, id);

            NodeBase6 rr;
            NodeBase6 lr;

            ILayoutNode2 el = null;
            ILayoutNode2 lel = null;

            rr = null;
            lr = null;

            List<NodeBase6> l = new List<NodeBase6>();
            // Scans every node once: rr becomes the first node with a nonnegative index and lr the
            // last. For a NestedNode whose next node has a different parent, that next node is
            // queued and its parent tracked, with el keeping the first such parent and lel the
            // latest.
            while (e.MoveNext())
            {
                c = e.Next();
                if (c.GetIndex() >= 0)
                {
                    if (rr == null)
                    {
                        rr = c;
                    }

                    lr = c;
                }

                if (c is NestedNode && c.GetNext() != null && c.GetNext().GetParent() != this)
                {
                    l.Add(c.GetNext());

                    lel = c.GetNext().GetParent();
                    if (el == null)
                    {
                        el = lel;
                    }
                }
            }

            // ApplyFlags runs once before and once after the nested layouts with the same first
            // and last nodes, and only the first argument tells the two calls apart.
            this.ApplyFlags(true, this.UpdateMin(rr), this.IsCurrentPosition(lr));

            DeferredValue<NodeBase6> zz = new DeferredValue<NodeBase6>(new ListCursor3<NodeBase6>(l));

            ILayoutNode2 rt;
            // Each value returned by zz is laid out with the one reused order object. It copies
            // offset and parse mode from id, sets flag 32 only when the value is el and flag 128
            // only when it is lel. The loop ends when GetValue returns null.
            while ((rt = zz.GetValue()) != null)
            {
                order.SetOffset(id.GetOffset());
                order.SetFlag(32, rt == el);
                order.SetFlag(128, rt == lel);
                order.SetParseMode(id.GetParseMode());

                rt.Layout(zz, order);
            }

            this.ApplyFlags(false, this.UpdateMin(rr), this.IsCurrentPosition(lr));

            CacheWriter.ApplyTags(this.currentLayout, GetHostModel().Area(), this);
            CacheWriter.ApplyBoundaries(this.currentLayout, id.GetOffset(), this.startBoundary, this.endBoundary);

            this.FinishLayout();

            // Dropping the box makes the next GetOrCreateVisual build a new one.
            this.currentLayout = null;
            this.ResetState();

            Detach(lr);
        }

        /// <inheritdoc/>
        public override LayoutBox7 GetOrCreateVisual(LayoutBox7 parentSection)
        {
            if (currentLayout == null)
            {
                currentLayout = new ItemLayout();

                this.Current.Merge(this.currentLayout);

                CacheWriter.ApplyAppearance(this.currentLayout, GetHostModel().GetAppearance());
                CacheWriter.ApplyStartState(this.currentLayout, GetHostModel().Area(), this.startEmptyAtStart, this.startEmptyAtEnd, false, false, this);
                CacheWriter.ApplyEndState(this.currentLayout, GetHostModel().Area(), this.endEmptyAtStart, this.endEmptyAtEnd, false, false, this);
                CacheWriter.ApplyMetrics(this.currentLayout, GetHostModel().Area(), GetHostModel().Metrics(), this);
                CacheWriter.ApplyColumns(this.currentLayout, GetHostModel().GetColumns(), GetHostModel().GetColumnSpacing());

                // Compact layouts use fixedLength; otherwise the width is the remaining length, so
                // MaxLength 500 with 120 used gives 380.
                var puffer = this.isCompact ? this.fixedLength : (this.MaxLength - this.GetUsedLength());
                this.currentLayout.SetWidth(puffer);

                RegisterVisual(this.currentLayout);
            }

            // Node data is applied on every call without a parent section, not only when the box
            // is first created.
            if (GetContext() != null && parentSection == null)
            {
                CachedNodeSource.ApplyNode(this.currentLayout, this.GetContext(), this.GetPlan());
            }

            return this.currentLayout;
        }

        /// <inheritdoc/>
        public override void AttachChild(LayoutBox7 section)
        {
            if (this.currentLayout != null)
            {
                var sSection = section as ItemLayout;
                // A section that is not an ItemLayout is cast to CounterNode, wrapped in a new
                // Container3 and merged in.
                if (sSection == null)
                {
                    var t = new Container3();
                    t.AddChild((CounterNode)section);
                    t.UpdateMetrics();

                    this.currentLayout.MergeFrom(t);
                    return;
                }

                if (sSection.GetChildren() != null)
                {
                    foreach (var c in sSection.GetChildren())
                    {
                        var ctn = c as Container3;
                        if (ctn != null)
                        {
            // Each Container3 child is shifted by the host area's indent before the section is
            // appended; other children keep their position.
            ctn.SetPosition(ctn.Position() + GetHostModel().Area().GetIndent(false, this));
                        }
                    }
                }

                this.currentLayout.Append2(sSection);
            }
        }

        /// <inheritdoc/>
        public override Node6 GetHeaderStyle() => GetHostModel().KeepTogether();

        /// <inheritdoc/>
        public override Node6 GetBodyStyle() => GetHostModel().KeepWithPrevious();

        /// <inheritdoc/>
        public override Node6 GetFooterStyle() => GetHostModel().KeepWithNext();

        /// <inheritdoc/>
        public void SetBoundary(Position3 h, IntVector3 v)
        {
            // Any position other than Start sets the end boundary.
            if (Position3.Start == h)
            {
                this.startBoundary = v;
            }
            else
            {
                this.endBoundary = v;
            }
        }

        /// <inheritdoc/>
        public void MarkStartEmpty(Position3 bs, IntVector3 e)
        {
            // Only a null vector marks an edge empty. A non-null one leaves the flags unchanged,
            // and no flag is cleared here.
            if (e == null)
            {
                if (bs == Position3.Start)
                {
                    this.startEmptyAtStart = true;
                    return;
                }

                this.startEmptyAtEnd = true;
            }
        }

        /// <inheritdoc/>
        public void MarkEndEmpty(Position3 bs, IntVector3 e)
        {
            if (e == null)
            {
                if (bs == Position3.Start)
                {
                    this.endEmptyAtStart = true;
                    return;
                }

                this.endEmptyAtEnd = true;
            }
        }

        #endregion
    }
}
