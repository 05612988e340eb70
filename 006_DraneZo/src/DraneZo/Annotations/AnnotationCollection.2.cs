/*
 * Keeps a page's annotations as a 1-based collection that mirrors the annotation array in the page
 * model. The constructor filters the existing array through IsRightWidget and wraps each accepted
 * node in an AnnotationEntry, which builds its Annotation only on first use. Add appends to both
 * the array and the tracked list, creating the array on demand and importing nodes whose style
 * differs from the page node's. The Delete overloads remove from both. Enumeration works on a
 * snapshot that is materialized when the enumerator is created. Before save, PrepareAllAnnotations
 * binds each annotation's actions to the page document and resets its state.
 */
using DraneZo.Forms;
using System;
using System.Collections;
using System.Collections.Generic;

namespace DraneZo.Annotations
{
    public sealed class AnnotationCollection : ICollection<Annotation>
    {
        #region Fields

        /// <summary>
        /// The page this collection belongs to. It supplies the rotation, the document used for
        /// binding and importing, and the Ignore flag used when materialization fails.
        /// </summary>
        private Page page;
        /// <summary>
        /// Tracked entries, in the order they were read or added. Position i here is reported by
        /// the indexer as index i+1.
        /// </summary>
        private AnnotationList annotations;
        /// <summary>
        /// Taken from page.document. Its model holds the annotation array that every add and delete
        /// edits.
        /// </summary>
        internal AnnotatedPage pageNode;

        /// <summary>
        /// Returned by SyncRoot only; no member here locks it.
        /// </summary>
        private readonly object syncRoot = new object();

        #endregion

        #region Constructors
        /// <summary>
        /// Reads the existing array once. Elements with no dictionary, or rejected by
        /// IsRightWidget, stay in the array but are not tracked, so Count can be lower than the
        /// array's length. Each accepted entry wraps the node that PdfUtilities.FindParentPage
        /// returns for that element, and no Annotation is built yet.
        /// </summary>
        internal AnnotationCollection(Page page)
        {
            annotations = new AnnotationList();
            pageNode = page.document;
            this.page = page;

            if (page.document.GetModel().GetAnnots() != null)
            {
                foreach (PdfObject field in pageNode.GetModel().GetAnnots())
                {
                    if (field.GetDict() != null && IsRightWidget(field.GetDict()))
                    {
                        annotations.Add(new AnnotationEntry(PdfUtilities.FindParentPage(field, pageNode), page));
                    }
                }
            }
        }

        /// <summary>
        /// Creates an empty array bound to pageNode when the model has none. Add calls this first
        /// because it appends to whatever GetAnnots returns.
        /// </summary>
        internal void EnsureAnnotationsArray()
        {
            if (pageNode.GetModel().GetAnnots() == null)
            {
                pageNode.GetModel().SetAnnots(new PdfArray2((INodeContainer)pageNode));
            }
        }

        #endregion

        #region Properties

        public bool IsSynchronized
        {
            get
            {
                // Access is not synchronized. Callers that share a collection across threads must
                // lock SyncRoot themselves.
                return false;
            }
        }

        public object SyncRoot
        {
            get
            {
                return syncRoot;
            }
        }

        public int Count
        {
            get
            {
                return annotations.Count;
            }
        }

        public bool IsReadOnly
        {
            get
            {
                return false;
            }
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Filters on one entry of the dictionary. It returns false for a null dictionary and true
        /// when the entry is absent or is not a name. When the entry is a name, it returns true
        /// only if the name's value equals one looked-up string, so a name with any other value is
        /// rejected.
        /// </summary>
        private bool IsRightWidget(INamedNodeCollection dict)
        {
            if (dict == null)
            {
                return false;
            }
            if (!dict.Contains(StringTable5.Lookup(-844737472)))
            {
                return true;
            }
            if (dict[StringTable5.Lookup(-844737472)].AsName() == null)
            {
                return true;
            }
            if (dict[StringTable5.Lookup(-844737472)].AsName().GetValue() != StringTable5.Lookup(-844187966))
            {
                return false;
            }
            return true;
        }
        #endregion

        #region Public methods

        /// <summary>
        /// Add new annotation
        /// </summary>
        /// <param name="annotation">Annotation</param>
        /// <param name="considerRotation">Consider rotation</param>
        public void Add(Annotation annotation, bool considerRotation)
        {
            // Rotation is undone only when requested and the page rotation is nonzero. In that
            // case the rectangle is mapped through the inverse of the page's rotation matrix and
            // written back to the annotation before it is added.
            if (considerRotation && page.Rotate != 0)
            {
                Rectangle rect = page.RotationMatrix.Reverse().Transform(annotation.Rect);
                annotation.Rect = rect;
            }

            Add(annotation);
        }

        /// <summary>
        /// Add new annotation 
        /// </summary>
        /// <param name="annotation">Annotation</param>
        public void Add(Annotation annotation)
        {
            // A WidgetAnnotation is accepted only when its runtime type name equals one looked-up
            // string. Any other widget type raises ArgumentException before the array is touched.
            if (annotation is WidgetAnnotation)
            {
                if (annotation.GetType().Name != StringTable5.Lookup(-844189347))
                {
                    throw new ArgumentException(StringTable5.Lookup(-844189322));
                }
            }
            EnsureAnnotationsArray();

            // When the node's style object is not the same instance as the page node's, the node
            // is imported through the parent's importer. The imported copy, not the caller's node,
            // is then appended and tracked.
            if (!ReferenceEquals(annotation.GetNode().GetStyle(), pageNode.GetStyle()))
            {
                IFlowNode widgetAnnotation = page.parent.GetImporter().Import((PdfObject)annotation.GetNode()) as IFlowNode;
                // When the source dictionary has this entry, the copy's entry is pointed at
                // page.document.
                if (annotation.GetDictionary().Contains(StringTable5.Lookup(-844735391)))
                {
                    widgetAnnotation.GetDict().Set(StringTable5.Lookup(-844735391), (PdfObject)page.document);
                }
                pageNode.GetModel().GetAnnots().Append((PdfObject)widgetAnnotation);
                annotations.Add(new AnnotationEntry(widgetAnnotation, page));
                return;
            }

            // Nodes with the same style are appended and tracked without importing.
            pageNode.GetModel().GetAnnots().Append((PdfObject)annotation.GetNode());
            annotations.Add(new AnnotationEntry(annotation.GetNode(), page));
        }

        /// <summary>
        /// Delete annotation with given index
        /// </summary>
        /// <param name="index">Index of the annotation in the collection</param>
        public void Delete(int index)
        {
            // Takes a 1-based index checked against the length of the page array. It removes
            // position index-1 from both the array and the tracked list, so index 2 removes array
            // element 1 and entry 1.
            IItemList3 widgets = pageNode.GetModel().GetAnnots();
            if ((index < 1) || (index > widgets.Count()))
            {
                throw new ArgumentOutOfRangeException(StringTable5.Lookup(-844189225), StringTable5.Lookup(-844189220));
            }
            // Detach runs before either removal because this[index] resolves through the tracked
            // list, which must still hold the entry.
            this[index].Detach();
            widgets.RemoveAt(index - 1);
            annotations.RemoveAt(index - 1);
        }

        /// <summary>
        /// Delete all annotations
        /// </summary>
        public void Delete()
        {
            if (pageNode.GetModel().GetAnnots() != null)
            {
                // Each pass handles this[1], if any, and removes it from the tracked list, and then
                // removes element 0 of the array.
                while (pageNode.GetModel().GetAnnots().Count() > 0)
                {
                    if (Count > 0)
                    {
                        this[1].Detach();
                        // A 3D annotation also has its preview image cleared before its entry is
                        // dropped.
                        if (this[1] is PDF3DAnnotation)
                        {
                            (this[1] as PDF3DAnnotation).ClearImagePreview();
                        }
                        annotations.RemoveAt(0);
                    }
                    pageNode.GetModel().GetAnnots().RemoveAt(0);
                }
            }
            // Empties the tracked list even when the page has no array, or when entries remain
            // after the array has emptied.
            annotations.Clear();
        }  

        /// <summary>
        /// The indexer is 1-based: valid indices run from 1 to Count, and 0 or Count+1 raises
        /// IndexOutOfRangeException. The Annotation is built on first access, and the same object
        /// is returned afterwards.
        /// </summary>
        public Annotation this[int index]
        {
            get
            {
                if ((index <= 0) || (index > Count))
                {
                    throw new IndexOutOfRangeException(StringTable5.Lookup(-844189312));
                }

                return ResolveAnnotation(index);
            }
        }
        #endregion

        #region Utils methods

        /// <summary>
        /// Has no bounds check, so callers must pass a 1-based index already known to be in range.
        /// </summary>
        internal Annotation ResolveAnnotation(int index)
        {
            return annotations[index - 1].Materialize();
        }
        #endregion

        #region Copy methods

        /// <summary>
        /// Writes each enumerated annotation into array with SetValue, starting at index. Entries
        /// skipped by the enumerator take no slot.
        /// </summary>
        public void CopyTo(Annotation[] array, int index)
        {
            foreach (Annotation item in this)
            {
                array.SetValue(item, index);
                index = index + 1;
            }
        }
        #endregion

        #region IEnumerable Members

        IEnumerator IEnumerable.GetEnumerator()
        {
            // A new enumerator materializes every entry when it is created, so it reflects the
            // collection at that moment.
            return new AnnotationEnumerator(annotations, this.page);
        }

        #endregion

        #region IEnumerable<Annotation> Members

        public IEnumerator<Annotation> GetEnumerator()
        {
            // Returns a snapshot enumerator, so adds or deletes made during a foreach do not
            // change what it yields.
            return new AnnotationEnumerator(annotations, this.page);
        }

        #endregion

        #region Visitor

        /// <summary>
        /// Passes visitor to each non-null annotation in enumeration order. An empty collection
        /// does nothing.
        /// </summary>
        public void Accept(AnnotationSelector visitor)
        {
            if (Count > 0)
            {
                foreach (Annotation annotation in this)
                {
                    if (annotation != null)
                    {
                        annotation.Accept(visitor);
                    }
                }
            }
        }
        #endregion

        #region Delete annotations

        /// <summary>
        /// Removes the annotation from the tracked list, then from the page array, matching both by
        /// the GetDepth value of its node. Only the first array element whose flow node has an
        /// equal depth is removed. If the page has no array, only the tracked list changes. For a
        /// widget with a parent field, the parent's DeleteChild is called as well.
        /// </summary>
        public void Delete(Annotation annotation)
        {
            annotations.RemoveAnnotation(annotation);
            int index = -1;
            if (pageNode.GetModel().GetAnnots() != null)
            {
                for (int i = 0; i < pageNode.GetModel().GetAnnots().Count(); i++)
                {
                    if (pageNode.GetModel().GetAnnots()[i].GetFlowNode() != null &&
                        pageNode.GetModel().GetAnnots()[i].GetFlowNode().GetDepth() == annotation.GetNode().GetDepth())
                    {
                        index = i;
                        break;
                    }
                }
                if (index != -1)
                {
                    pageNode.GetModel().GetAnnots().RemoveAt(index);
                }

                if (annotation is WidgetAnnotation widget)
                {
                    Field parent = widget.Parent;
                    if (parent == null)
                    {
                        return;
                    }
                    parent.DeleteChild(annotation);
                }
            }
        }
        #endregion
        #region ICollection<Annotation> Members

        public void Clear()
        {
            this.Delete();
        }

        /// <summary>
        /// Membership compares the GetDepth values of nodes, not Annotation references.
        /// </summary>
        public bool Contains(Annotation annotation)
        {
            return annotations.IndexOfAnnotation(annotation) >= 0;
        }

        /// <summary>
        /// Returns false without changing anything when Contains fails. Otherwise
        /// Delete(Annotation) does the removal.
        /// </summary>
        public bool Remove(Annotation annotation)
        {
            if (Contains(annotation))
            {
                this.Delete(annotation);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Get annotation by its name
        /// </summary>
        /// <param name="name">Annotation name</param>
        /// <returns>Annotation or null if wrong name is specified </returns>
        public Annotation FindByName(string name)
        {
            Annotation result = null;
            for (int i = 1; i <= Count; i++)
            {
                Annotation field = ResolveAnnotation(i);
                if (field.Name == name)
                {
                    result = field;
                    break;
                }
            }
            return result;
        }
        #endregion

        #region Utils methods for Save

        /// <summary>
        /// Runs before save. For every tracked annotation it binds the actions to the page document
        /// and then resets the state, materializing any entry not yet built.
        /// </summary>
        internal void PrepareAllAnnotations()
        {
            for (int i = 1; i <= Count; i++)
            {
                Annotation annot = ResolveAnnotation(i);
                PrepareActions(annot);
                annot.ResetState();
            }
        }

        /// <summary>
        /// Binds, when present, each action in Actions, a widget's OnActivated and its event
        /// actions, and a link's Action. Null slots are skipped.
        /// </summary>
        private void PrepareActions(Annotation annotation)
        {
            foreach (PdfAction action in annotation.Actions)
            {
                if (action != null)
                {
                    action.BindToDocument(page.document);
                }
            }

            WidgetAnnotation widget = annotation as WidgetAnnotation;
            if (widget != null)
            {
                if (widget.OnActivated != null)
                {
                    widget.OnActivated.BindToDocument(page.document);
                }
            }
            if (widget != null)
            {
                PrepareWidgetActions(widget);
            }

            LinkAnnotation link = annotation as LinkAnnotation;
            if (link != null && link.Action != null)
            {
                link.Action.BindToDocument(page.document);
            }
        }

        /// <summary>
        /// Checks the fourteen event slots one by one and binds each non-null one to the page
        /// document.
        /// </summary>
        private void PrepareWidgetActions(WidgetAnnotation widget)
        {
            if (widget.Actions.OnCalculate != null)
            {
                widget.Actions.OnCalculate.BindToDocument(this.page.document);
            }
            if (widget.Actions.OnEnter != null)
            {
                widget.Actions.OnEnter.BindToDocument(page.document);
            }

            if (widget.Actions.OnExit != null)
            {
                widget.Actions.OnExit.BindToDocument(page.document);
            }

            if (widget.Actions.OnFormat != null)
            {
                widget.Actions.OnFormat.BindToDocument(page.document);
            }

            if (widget.Actions.OnValidate != null)
            {
                widget.Actions.OnValidate.BindToDocument(page.document);
            }

            if (widget.Actions.OnClosePage != null)
            {
                widget.Actions.OnClosePage.BindToDocument(page.document);
            }

            if (widget.Actions.OnHidePage != null)
            {
                widget.Actions.OnHidePage.BindToDocument(page.document);
            }

            if (widget.Actions.OnLostFocus != null)
            {
                widget.Actions.OnLostFocus.BindToDocument(page.document);
            }

            if (widget.Actions.OnModifyCharacter != null)
            {
                widget.Actions.OnModifyCharacter.BindToDocument(page.document);
            }

            if (widget.Actions.OnOpenPage != null)
            {
                widget.Actions.OnOpenPage.BindToDocument(page.document);
            }

            if (widget.Actions.OnReceiveFocus != null)
            {
                widget.Actions.OnReceiveFocus.BindToDocument(page.document);
            }

            if (widget.Actions.OnShowPage != null)
            {
                widget.Actions.OnShowPage.BindToDocument(page.document);
            }

            if (widget.Actions.OnPressMouseBtn != null)
            {
                widget.Actions.OnPressMouseBtn.BindToDocument(page.document);
            }

            if (widget.Actions.OnReleaseMouseBtn != null)
            {
                widget.Actions.OnReleaseMouseBtn.BindToDocument(page.document);
            }
        }
        #endregion

        #region Private classes

        private sealed class AnnotationList : System.Collections.Generic.List<AnnotationEntry>
        {
            /// <summary>
            /// Returns the first position whose entry node has the same GetDepth as the
            /// annotation's node, or -1 when none does.
            /// </summary>
            public int IndexOfAnnotation(Annotation annot)
            {
                int index = -1;
                for (int i = 0; i < this.Count; i++)
                {
                    if (this[i].GetAnnotationObject().GetDepth() == annot.GetNode().GetDepth())
                    {
                        index = i;
                        break;
                    }
                }
                return index;
            }

            /// <summary>
            /// Removes only the first match and returns whether one was found.
            /// </summary>
            public bool RemoveAnnotation(Annotation annot)
            {
                int index = this.IndexOfAnnotation(annot);
                if (index != -1)
                {
                    RemoveAt(index);
                }
                return index != -1;
            }
        }

        private sealed class AnnotationEnumerator : IEnumerator<Annotation>
        {
            private int position = -1;

            private readonly System.Collections.Generic.List<Annotation> annotations;

            private readonly Page page;
            /// <summary>
            /// Materializes every entry up front. An entry whose build throws is skipped when
            /// page.Ignore() is true and rethrown otherwise. For example, with three entries where
            /// the second throws under Ignore, enumeration yields two annotations.
            /// </summary>
            public AnnotationEnumerator(System.Collections.Generic.List<AnnotationEntry> itemList, Page thisPage)
            {
                annotations = new System.Collections.Generic.List<Annotation>();
                foreach (AnnotationEntry item in itemList)
                {
                    try
                    {
                        annotations.Add(item.Materialize());
                    }
                    catch (Exception)
                    {
                        if (!thisPage.Ignore())
                        {
                            throw;
                        }
                    }
                }
                page = thisPage;
            }

            #region Implementation of IEnumerator<Annotation>

            /// <summary>
            /// Position starts at -1, so the first call moves to 0. Current is valid only after
            /// MoveNext has returned true.
            /// </summary>
            public bool MoveNext()
            {
                int pos = position + 1;
                position = pos;

                return pos < annotations.Count;
            }

            public void Reset()
            {
                position = -1;
            }

            public void Dispose()
            {
            }

            public Annotation Current
            {
                get
                {
                    return annotations[position];
                }
            }

            #endregion

            #region Implementation of IEnumerator

            object IEnumerator.Current
            {
                get
                {
                    return Current;
                }
            }
            #endregion
        }

        /// <summary>
        /// Holds a node and, once built, the Annotation made from it. After the first build,
        /// Materialize returns the same object.
        /// </summary>
        private sealed class AnnotationEntry
        {
            private IFlowNode dict;
            private Annotation annotation;
            private Page page;
            public AnnotationEntry(IFlowNode pDictionary, Page thisPage)
            {
                dict = pDictionary;
                page = thisPage;
            }

            /// <summary>
            /// Wraps an existing Annotation, so Materialize returns it without rebuilding. Its node
            /// is still used for depth matching.
            /// </summary>
            public AnnotationEntry(Annotation annot, Page thisPage)
            {
                annotation = annot;
                page = thisPage;
                dict = annotation.GetNode();
            }

            public Annotation Materialize()
            {
                if (annotation == null)
                {
                    // Built on the first call from the node and the page. If FromNode throws,
                    // nothing is cached, and the next call tries again.
                    annotation = Annotation.FromNode(dict, page);
                }
                return annotation;
            }
            public IFlowNode GetAnnotationObject()
            {
                return dict;
            }
        }

        #endregion
    }
}
