/*
 * Keeps one page's annotations as a list of lazily resolved entries that mirrors the page's
 * annotation array, filtered by IsSupported when the collection is built. Each change touches both
 * the list and the array: Add appends a node to the array and an entry to the list, and the Delete
 * overloads remove from both. Array items are matched to annotations by GetRowCount rather than by
 * reference. An annotation object is created from its node only on first access and is then cached
 * in its entry. Indexing is 1-based throughout, and RunAnnotationActions applies every
 * annotation's actions to the page node.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace DraneZo.Annotations
{
    /// <summary>
    /// Class represents collection of Annotation objects
    /// </summary>
    public sealed class AnnotationCollection : ICollection<Annotation>
    {
        /// <summary>
        /// Owning page. Supplies the rotation used by Add, the document copier used for foreign
        /// annotations, and the page node that every action is applied to.
        /// </summary>
        private Page m_parent;
        /// <summary>
        /// Holds one entry per supported array item, in array order. Count and the 1-based indexes
        /// refer to this list, not to the array.
        /// </summary>
        private AnnotationEntryList m_pages;
        /// <summary>
        /// Page node whose format holds the annotation array. Add compares an annotation's
        /// container with this node's container to decide whether to copy it.
        /// </summary>
        internal IPdfDocumentNode m_annot;
        /// <summary>
        /// Returned by SyncRoot. Nothing in this class locks on it.
        /// </summary>
        private readonly object m_syncObject = new object();

        #region Constructor

        /// <summary>
        /// Builds entries only for array items whose root dictionary exists and passes IsSupported.
        /// Other items stay in the array but are not seen by Count, the indexer or enumeration.
        /// </summary>
        internal AnnotationCollection(Page parent)
        {
            m_pages = new AnnotationEntryList();
            m_annot = parent.PageNode;
            m_parent = parent;

            if (parent.PageNode.GetFormat().GetDestinations() != null)
            {
                foreach (IPdfNode obj in m_annot.GetFormat().GetDestinations())
                {
                    if (obj.GetRoot() != null && IsSupported(obj.GetRoot()))
                    {
                        m_pages.Add(new AnnotationEntry(AnnotationFactory.CreateNode(obj, m_annot), parent));
                    }
                }
            }
        }

        /// <summary>
        /// Creates an empty array on the page node when none exists, so Add can append without a
        /// null check. The constructor and the Delete overloads instead test the array for null.
        /// </summary>
        internal void EnsureAnnotationArray()
        {
            if (this.m_annot.GetFormat().GetDestinations() == null)
            {
                this.m_annot.GetFormat().SetDestinations(new PdfArray((IDocumentNode)m_annot));
            }
        }

        #endregion

        #region ICollection<Annotation> Members

        public bool IsSynchronized
        {
            get { return false; }
        }

        public object SyncRoot
        {
            get { return m_syncObject; }
        }
        /// <summary>
        /// Counts entries, so it can be smaller than the array's item count when the array holds
        /// unsupported items.
        /// </summary>
        public int Count
        {
            get { return m_pages.Count; }
        }

        public bool IsReadOnly
        {
            get { return false; }
        }

        /// <summary>
        /// Rejects a null dictionary. When the looked-up key is present and its value yields a
        /// non-null annotations object, the item is kept only if its GetScale equals the expected
        /// string. In every other case the item is accepted.
        /// </summary>
        private bool IsSupported(IMutableDictionary subType)
        {
            if (subType == null)
                return false;
            if (subType.ContainsKey(StringTable.GetString(1815064704))
                && subType[StringTable.GetString(1815064704)].GetAnnotations() != null)
            {
                if (subType[StringTable.GetString(1815064704)].GetAnnotations().GetScale()
                    != StringTable.GetString(1814519734))
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Method add annotation to collection. Annotation rotated same as page rotation.
        /// </summary>
        /// <param name="annotation">Annotation object</param>
        /// <param name="considerRotation">Before add rotates annotation on reverse annotation angle</param>
        public void Add(Annotation annotation, bool considerRotation)
        {
            // With rotation requested and the page rotated, the rectangle is mapped through the
            // inverse of the page's rotation matrix before the plain Add stores the annotation.
            // With Rotation.None, or with considerRotation false, the rectangle is left unchanged.
            if (considerRotation && m_parent.Rotate != Rotation.None)
            {
                Rectangle rect = m_parent.RotationMatrix.Reverse().Transform(annotation.Rect);
                annotation.Rect = rect;
            }

            Add(annotation);
        }

        /// <summary>
        /// Add method accepts annotation that can be one of the following types:
        /// Text, Link, FreeText, Line, Square, Circle, Poly, Polyline, Highlight,
        /// Underline, Squiggly, StrikeOut, Stamp, Caret, Ink, Popup
        /// </summary>
        /// <param name="annotation">Annotation object</param>
        public void Add(Annotation annotation)
        {
            // A widget annotation is rejected with ArgumentException unless its runtime type name
            // equals one specific string. Other annotation kinds pass this check.
            if (annotation is WidgetAnnotation 
                && annotation.GetType().Name != StringTable.GetString(1814518792))
            {
                throw new System.ArgumentException(StringTable.GetString(1814519011));
            }
            // Must run before the array is read below, because a page may not have an annotation
            // array yet.
            this.EnsureAnnotationArray();
            // An annotation whose engine object lives in another container is first copied through
            // the owning document's copier. The copy, not the caller's object, goes into both the
            // array and the new entry.
            if (annotation.GetEngineObject().GetContainer() != this.m_annot.GetContainer())
            {
                IMutableNode obj = this.m_parent.OwnerDocument.GetObjectCopier().CopyObject((IPdfNode)annotation.GetEngineObject()) as IMutableNode;
                // If the source dictionary carries this key, the copy's value for it is set to
                // this page's node.
                if (annotation.GetEngineDictionary().ContainsKey(StringTable.GetString(1815062371)))
                {
                    obj.GetRoot().SetItem(StringTable.GetString(1815062371), (IPdfNode)this.m_parent.PageNode);
                }
                this.m_annot.GetFormat().GetDestinations().Add((IPdfNode)obj);
                this.m_pages.Add(new AnnotationEntry(obj, this.m_parent));
                return;
            }
            // Same container: the existing node is appended as is. The entry keeps only the node,
            // not the caller's Annotation instance, so the indexer later resolves an annotation
            // from the node.
            this.m_annot.GetFormat().GetDestinations().Add((IPdfNode)annotation.GetEngineObject());
            this.m_pages.Add(new AnnotationEntry(annotation.GetEngineObject(), this.m_parent));
        }

        /// <summary>
        /// Deletes Annotation with given index.
        /// </summary>
        /// <param name="index">Index of Annotation, which should be deleted. Annotations are indexed from 1.</param>
        public void Delete(int index)
        {
            INodeList annotations = this.m_annot.GetFormat().GetDestinations();
            // The index is 1-based and is checked against the number of entries.
            if (index < 1 || index > this.Count)
                throw new ArgumentOutOfRangeException(StringTable.GetString(1814518914), StringTable.GetString(1814518921));
            // Resolved before anything is removed, because PrepareForDeletion and the row-count
            // match below both need it.
            Annotation annotation = this[index];
            annotation.PrepareForDeletion();
            // The array item is located by GetRowCount, as unsupported items have no entry.
            for (int i = 0; i < annotations.GetCount(); i++)
            {
                IPdfNode item = annotations[i];
                if (item.GetOwner() != null
                    && item.GetOwner().GetRowCount() == annotation.GetEngineObject().GetRowCount())
                {
                    // Only the first matching array item is removed. If none matches, the array is
                    // left unchanged, but the entry below is still dropped.
                    annotations.RemoveAt(i);
                    break;
                }
            }
            // The pre-decrement turns the 1-based index into the 0-based entry position.
            m_pages.RemoveAt(--index);
        }

        /// <summary>
        /// Method delete all annotations in collection
        /// </summary>
        public void Delete()
        {
            // Every supported annotation is resolved and prepared before any array item is
            // removed. A 3D annotation also has its image preview cleared.
            if (this.m_annot.GetFormat().GetDestinations() != null)
            {
                for (int i = 1; i <= this.Count; i++)
                {
                    this[i].PrepareForDeletion();
                    if (this[i] is PDF3DAnnotation)
                    {
                        (this[i] as PDF3DAnnotation).ClearImagePreview();
                    }
                }
                // Empties the whole array, so unsupported items that never had an entry are
                // removed as well.
                while (this.m_annot.GetFormat().GetDestinations().GetCount() > 0)
                {
                    this.m_annot.GetFormat().GetDestinations().RemoveAt(0);
                }
            }
            // Entries are cleared even when the page has no array.
            this.m_pages.Clear();
        }

        /// <summary>
        /// Deletes the specified annotation.
        /// </summary>
        /// <param name="annotation">Annotation which should be deleted.</param>
        public void Delete(Annotation annotation)
        {
            // The entry is removed first, independently of the array. Both the entry and the array
            // item are found by GetRowCount, and a missing match in either is skipped without
            // error.
            m_pages.RemoveAnnotation(annotation);
            int found = -1;
            if (m_annot.GetFormat().GetDestinations() != null)
            {
                for (int i = 0; i < m_annot.GetFormat().GetDestinations().GetCount(); i++)
                {
                    IPdfNode item = m_annot.GetFormat().GetDestinations()[i];
                    if (item.GetOwner() != null
                        && item.GetOwner().GetRowCount() == annotation.GetEngineObject().GetRowCount())
                    {
                        found = i;
                        break;
                    }
                }
                if (found != -1)
                {
                    m_annot.GetFormat().GetDestinations().RemoveAt(found);
                }
                // For a widget, the owning form field also drops it. This step runs only when the
                // page has an annotation array, and a widget without a parent field ends the
                // method here.
                WidgetAnnotation widget = annotation as WidgetAnnotation;
                if (widget != null)
                {
                    DraneZo.Forms.Field field = widget.Parent;
                    if (field == null)
                        return;
                    field.RemoveWidget(annotation);
                }
            }
        }

        /// <summary>
        /// Deletes all annotations from the collection.
        /// </summary>
        public void Clear()
        {
            Delete();
        }

        /// <summary>
        /// Checks whether the collection contains the annotation.
        /// </summary>
        /// <param name="annotation">Annotation to look for.</param>
        /// <returns>True if the annotation is in the collection.</returns>
        public bool Contains(Annotation annotation)
        {
            // Matches by the GetRowCount of the underlying node, so a different Annotation
            // instance over the same object counts as contained.
            return m_pages.IndexOfAnnotation(annotation) >= 0;
        }

        /// <summary>
        /// Removes the annotation from the collection.
        /// </summary>
        /// <param name="annotation">Annotation to remove.</param>
        /// <returns>True if the annotation was found and removed.</returns>
        public bool Remove(Annotation annotation)
        {
            // Returns false without touching the array when no entry matches. Otherwise
            // Delete(Annotation) removes both the entry and the array item.
            if (Contains(annotation))
            {
                Delete(annotation);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Checks the 1-based range and throws IndexOutOfRangeException, while Delete(int) reports
        /// the same range with ArgumentOutOfRangeException. For example, with Count 3, indexes 1 to
        /// 3 are valid and 0 or 4 throw.
        /// </summary>
        private Annotation GetAnnotationAt(int index)
        {
            if (index <= 0 || index > this.Count)
            {
                throw new IndexOutOfRangeException(StringTable.GetString(1814518653));
            }
            return LoadAnnotation(index);
        }

        /// <summary>
        /// Gets annotation by its index. Annotations are indexed from 1.
        /// </summary>
        /// <param name="index">Index of the annotation.</param>
        /// <returns>Annotation with the given index.</returns>
        public Annotation this[int index]
        {
            get
            {
                return GetAnnotationAt(index);
            }
        }

        /// <summary>
        /// Converts the 1-based index to an entry position without a range check, so index 1 reads
        /// entry 0. The first call creates the annotation from its node, and later calls return the
        /// cached instance.
        /// </summary>
        internal Annotation LoadAnnotation(int index)
        {
            return m_pages[index - 1].ResolveAnnotation();
        }

        /// <summary>
        /// Method returns the annotation with the specified name.
        /// </summary>
        /// <param name="name">The name of the annotation.</param>
        /// <returns></returns>
        public Annotation FindByName(string name)
        {
            // Returns the first annotation whose Name equals the argument by ordinal comparison,
            // or null if none does. Each annotation visited on the way is resolved and cached.
            Annotation result = null;
            for (int i = 1; i <= Count; i++)
            {
                Annotation annot = this[i];
                if (annot.Name == name)
                {
                    result = annot;
                    break;
                }
            }
            return result;
        }

        /// <summary>
        /// Copies annotations from collection to array
        /// </summary>
        /// <param name="array"> Array of annotations </param>
        /// <param name="index"> Array index </param>
        public void CopyTo(Annotation[] array, int index)
        {
            // Writes items in enumeration order starting at the given array index, and SetValue
            // throws if the array is too short. Entries that fail to resolve on a page that
            // ignores annotation errors are skipped, so fewer than Count items may be written.
            foreach (Annotation item in this)
            {
                array.SetValue(item, index);
                index++;
            }
        }

        #endregion

        #region IEnumerable<Annotation> Members
        IEnumerator IEnumerable.GetEnumerator()
        {
            // Each call builds a new enumerator that resolves every entry up front. The enumerator
            // therefore walks a snapshot, and later Add or Delete calls do not change it.
            return new AnnotationEnumerator(m_pages, m_parent);
        }
        /// <summary>
        /// Get enumerator from collection of annotations
        /// </summary>
        /// <returns> Return enumerator </returns>
        public IEnumerator<Annotation> GetEnumerator()
        {
            return new AnnotationEnumerator(m_pages, m_parent);
        }

        /// <summary>
        /// Select annotations from collection
        /// </summary>
        /// <param name="visitor"> Object visitor for select </param>
        public void Accept(AnnotationSelector visitor)
        {
            // Visits each annotation yielded by the enumerator and skips null ones.
            if (Count > 0)
            {
                foreach (Annotation annotation in this)
                {
                    if (annotation != null)
                        annotation.Accept(visitor);
                }
            }
        }

        #endregion

        #region Actions

        /// <summary>
        /// Uses LoadAnnotation directly rather than the enumerator, so a resolution error
        /// propagates here even on a page that ignores annotation errors. AfterActionsRun is called
        /// only after all of that annotation's actions were applied.
        /// </summary>
        internal void RunAnnotationActions()
        {
            for (int i = 1; i <= Count; i++)
            {
                Annotation annotation = LoadAnnotation(i);
                RunActions(annotation);
                annotation.AfterActionsRun();
            }
        }

        /// <summary>
        /// Applies actions against the page node in this order: the annotation's general actions,
        /// then for a widget its OnActivated action and event actions, then for a link its single
        /// action. Null actions are skipped.
        /// </summary>
        private void RunActions(Annotation annotation)
        {
            foreach (PdfAction action in annotation.Actions)
            {
                if (action != null)
                    action.Apply(m_parent.PageNode);
            }

            WidgetAnnotation widget = annotation as WidgetAnnotation;
            if (widget != null && widget.OnActivated != null)
            {
                widget.OnActivated.Apply(m_parent.PageNode);
            }
            if (widget != null)
            {
                RunWidgetActions(widget);
            }

            LinkAnnotation link = annotation as LinkAnnotation;
            if (link != null && link.Action != null)
            {
                link.Action.Apply(m_parent.PageNode);
            }
        }

        /// <summary>
        /// Applies fourteen event actions in a fixed order, starting with OnCalculate and ending
        /// with the two mouse-button actions. Each property is read twice, once for the null test
        /// and once to apply it.
        /// </summary>
        private void RunWidgetActions(WidgetAnnotation widget)
        {
            if (widget.Actions.OnCalculate != null)
                widget.Actions.OnCalculate.Apply(m_parent.PageNode);
            if (widget.Actions.OnEnter != null)
                widget.Actions.OnEnter.Apply(m_parent.PageNode);
            if (widget.Actions.OnExit != null)
                widget.Actions.OnExit.Apply(m_parent.PageNode);
            if (widget.Actions.OnFormat != null)
                widget.Actions.OnFormat.Apply(m_parent.PageNode);
            if (widget.Actions.OnValidate != null)
                widget.Actions.OnValidate.Apply(m_parent.PageNode);
            if (widget.Actions.OnClosePage != null)
                widget.Actions.OnClosePage.Apply(m_parent.PageNode);
            if (widget.Actions.OnHidePage != null)
                widget.Actions.OnHidePage.Apply(m_parent.PageNode);
            if (widget.Actions.OnLostFocus != null)
                widget.Actions.OnLostFocus.Apply(m_parent.PageNode);
            if (widget.Actions.OnModifyCharacter != null)
                widget.Actions.OnModifyCharacter.Apply(m_parent.PageNode);
            if (widget.Actions.OnOpenPage != null)
                widget.Actions.OnOpenPage.Apply(m_parent.PageNode);
            if (widget.Actions.OnReceiveFocus != null)
                widget.Actions.OnReceiveFocus.Apply(m_parent.PageNode);
            if (widget.Actions.OnShowPage != null)
                widget.Actions.OnShowPage.Apply(m_parent.PageNode);
            if (widget.Actions.OnPressMouseBtn != null)
                widget.Actions.OnPressMouseBtn.Apply(m_parent.PageNode);
            if (widget.Actions.OnReleaseMouseBtn != null)
                widget.Actions.OnReleaseMouseBtn.Apply(m_parent.PageNode);
        }

        #endregion

        #region Nested types

        /// <summary>
        /// IndexOfAnnotation returns the position of the first entry whose node has the same
        /// GetRowCount as the annotation's engine object, or -1 if there is none. RemoveAnnotation
        /// removes that entry and reports whether one was found.
        /// </summary>
        private sealed class AnnotationEntryList : List<AnnotationEntry>
        {
            public int IndexOfAnnotation(Annotation annotation)
            {
                int result = -1;
                for (int i = 0; i < Count; i++)
                {
                    if (this[i].GetAnnotationObject().GetRowCount() == annotation.GetEngineObject().GetRowCount())
                    {
                        result = i;
                        break;
                    }
                }
                return result;
            }

            public bool RemoveAnnotation(Annotation annotation)
            {
                int index = IndexOfAnnotation(annotation);
                if (index != -1)
                {
                    RemoveAt(index);
                }
                return index != -1;
            }
        }

        private sealed class AnnotationEnumerator : IEnumerator<Annotation>
        {
            private readonly List<Annotation> m_annotations;
            private readonly Page m_page;
            private int m_position = -1;

            /// <summary>
            /// Resolves every entry at construction. An exception from one entry is swallowed, and
            /// that annotation omitted, only when the page ignores annotation errors; otherwise it
            /// propagates out of GetEnumerator.
            /// </summary>
            public AnnotationEnumerator(List<AnnotationEntry> entries, Page page)
            {
                m_annotations = new List<Annotation>();
                foreach (AnnotationEntry entry in entries)
                {
                    try
                    {
                        m_annotations.Add(entry.ResolveAnnotation());
                    }
                    catch (Exception)
                    {
                        if (!page.IgnoresAnnotationErrors())
                            throw;
                    }
                }
                m_page = page;
            }

            /// <summary>
            /// The position starts at -1, so the first MoveNext moves to item 0. Reading Current
            /// before that, or after MoveNext has returned false, throws from the list indexer.
            /// </summary>
            public bool MoveNext()
            {
                m_position++;
                return m_position < m_annotations.Count;
            }

            public void Reset()
            {
                m_position = -1;
            }

            public void Dispose()
            {
            }

            public Annotation Current
            {
                get { return m_annotations[m_position]; }
            }

            object IEnumerator.Current
            {
                get { return Current; }
            }
        }

        /// <summary>
        /// Holds a node and, once resolved, its annotation. The node constructor defers creating
        /// the annotation, while the annotation constructor stores both at once and takes the node
        /// from the annotation.
        /// </summary>
        private sealed class AnnotationEntry
        {
            private IMutableNode m_node;
            private Annotation m_annotation;
            private Page m_page;

            public AnnotationEntry(IMutableNode node, Page page)
            {
                m_node = node;
                m_page = page;
            }

            public AnnotationEntry(Annotation annotation, Page page)
            {
                m_annotation = annotation;
                m_page = page;
                m_node = m_annotation.GetEngineObject();
            }

            /// <summary>
            /// Creates the annotation on the first call and caches it, so every later call returns
            /// the same instance.
            /// </summary>
            public Annotation ResolveAnnotation()
            {
                if (m_annotation == null)
                {
                    m_annotation = Annotation.CreateAnnotation(m_node, m_page);
                }
                return m_annotation;
            }

            public IMutableNode GetAnnotationObject()
            {
                return m_node;
            }
        }

        #endregion
    }
}
