using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace DraneZo.Annotations
{
    /// <summary>
    /// Represents a collection of PDF annotations applied to a page in an <see cref="DraneZo.Document"/>.
    /// </summary>
    /// <remarks>
    /// Access annotations through the <see cref="DraneZo.Page.Annotations"/> property.
    /// Use <see cref="Add(Annotation)"/> to add an annotation, <see cref="Delete(Annotation)"/> to remove one,
    /// and <see cref="FindByName"/> to locate an annotation by its <see cref="Annotation.Name"/>.
    /// </remarks>
    public sealed class AnnotationCollection : ICollection<Annotation>
    {
        private readonly Object syncRoot = new Object();
        private Page page;
        private AnnotationEntryList entries;
        internal IStyledElement pageNode;
        internal AnnotationCollection(Page root)
        {
            entries = new AnnotationEntryList();
            pageNode = root.PageNode;
            page = root;
            var annotationArray = root.PageNode.GetContentWriter().GetTransform();
            if (annotationArray != null)
            {
                foreach (IDocumentNode2 annot in pageNode.GetContentWriter().GetTransform())
                {
                    int skip = 0;
                    // Nodes without a dictionary are skipped before the Subtype check, so that
                    // check never receives a null from here.
                    if (annot.GetCollection() == null)
                    {
                        skip |= 1;
                    }
                    if (!(skip != 0) && IsAnnotationDictionary(annot.GetCollection()))
                    {
                        // The entry keeps only the resolved dictionary, and the Annotation object
                        // is built from it on first access.
                        entries.Add(new AnnotationEntry(DoubleComparer.Resolve(annot, pageNode), root));
                    }
                }
            }
        }
        /// <summary>
        /// Creates the page's annotation array when it is absent, so Add always has an array to
        /// append to.
        /// </summary>
        internal void EnsureAnnotationArray()
        {
            if (pageNode.GetContentWriter().GetTransform() == null)
            {
                pageNode.GetContentWriter().SetTransform(new AnnotationReference(pageNode));
            }
        }
        #region ICollection Members

        public bool IsSynchronized
        {
            get { return false; }
        }

        public object SyncRoot
        {
            get { return this.syncRoot; }
        }
        #endregion

        #region ICollection<Annotation> Members

        public int Count
        {
            get { return this.entries.Count; }
        }

        public bool IsReadOnly
        {
            get { return false; }
        }

        /// <summary>
        /// Returns true only when Subtype is present and has a child. A null dictionary or a
        /// missing Subtype gives false.
        /// </summary>
        private bool IsAnnotationDictionary(IObjectDictionary dictionary)
        {
            if (dictionary == null)
            {
                return false;
            }

            if (!(dictionary["Subtype"] != null && dictionary["Subtype"].GetChildren2() != null))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Adds the specified annotation to the collection and, optionally, rotates its position to match
        /// the page rotation.
        /// </summary>
        /// <param name="annotation">The <see cref="DraneZo.Annotations.Annotation"/> to add.</param>
        /// <param name="considerRotation">
        /// <c>true</c> to transform the annotation's <see cref="DraneZo.Annotations.Annotation.Rect"/> using the
        /// page rotation matrix before adding; <c>false</c> to add it unchanged.
        /// </param>
        public void Add(Annotation annotation, Boolean considerRotation)
        {
            // Rect is mapped through the reversed page rotation matrix and written back onto the
            // caller's annotation object. A page with Rotate 0 leaves it unchanged.
            if (considerRotation && page.Rotate != 0)
            {
                var rotated = page.RotationMatrix.Reverse().Transform(annotation.Rect);
                annotation.Rect = rotated;
            }

            Add(annotation);
        }

        /// <summary>
        /// Adds the specified annotation to the page's annotation collection.
        /// </summary>
        /// <param name="annotation">The <see cref="DraneZo.Annotations.Annotation"/> to add.</param>
        /// <exception cref="System.ArgumentException">
        /// Thrown when <paramref name="annotation"/> is a <see cref="WidgetAnnotation"/> but not the exact
        /// <see cref="WidgetAnnotation"/> type (for example a <c>Field</c>).
        /// </exception>
        public void Add(Annotation annotation)
        {
            // Only the exact WidgetAnnotation type passes. Any subclass is rejected by its runtime
            // type name before the page is touched.
            if (annotation is WidgetAnnotation && annotation.GetType().Name != "WidgetAnnotation")
            {
                throw new ArgumentException("Field instance cannot be added to annotation collection");
            }

            EnsureAnnotationArray();

            // A dictionary whose parent differs from the page's parent is imported into this
            // document's object store. The imported copy is stored, not the caller's node.
            if (annotation.GetDictionaryNode().GetParent() != pageNode.GetParent())
            {
                var imported = page.DocumentNode.GetObjectStore().ImportObject(annotation.GetDictionaryNode()) as IDrawingContext;
                // Parent is set on the copy only when the source dictionary has none, so an
                // existing Parent is kept.
                if (!annotation.GetObjectDictionary().ContainsKey("Parent"))
                {
                    imported.GetCollection().SetValue("Parent", page.PageNode);
                }

                pageNode.GetContentWriter().GetTransform().Add(imported);
                // This entry is built from the imported dictionary, so the collection later
                // creates its own Annotation object instead of reusing the caller's.
                entries.Add(new AnnotationEntry(imported, page));
            }
            else
            {
                pageNode.GetContentWriter().GetTransform().Add(annotation.GetDictionaryNode());
                entries.Add(new AnnotationEntry(annotation.GetDictionaryNode(), page));
            }
        }

        /// <summary>
        /// Deletes annotation with the specified index from annotations collection
        /// </summary>
        /// <param name="index">Index of annotation to delete</param>
        public void Delete(int index)
        {
            // The index is 1-based and is checked against the page array's length, not against
            // Count.
            if (index < 1 || index > this.pageNode.GetContentWriter().GetTransform().GetCount())
            {
                throw new ArgumentOutOfRangeException("index", "Index outside by bounds of annotations array");
            }

            // The annotation is detached before its slot leaves the array, while index still
            // addresses it.
            this.GetAt(index).Detach();
            this.pageNode.GetContentWriter().GetTransform().RemoveAt(index - 1);
            this.entries.RemoveAt(index - 1);
        }

        /// <summary>
        /// Deletes all annotations
        /// </summary>
        public void Delete()
        {
            if (this.pageNode.GetContentWriter().GetTransform() != null)
            {
                // Removes from the front until the array is empty. Each element is detached, and
                // 3D annotations also lose their image preview, before the slot is removed.
                while (this.pageNode.GetContentWriter().GetTransform().GetCount() > 0)
                {
                    if (this.Count > 0)
                    {
                        this.GetAt(1).Detach();
                        if (this.GetAt(1) is PDF3DAnnotation)
                        {
                            (this.GetAt(1) as PDF3DAnnotation).ClearImagePreview();
                        }

                        this.entries.RemoveAt(0);
                    }

                    this.pageNode.GetContentWriter().GetTransform().RemoveAt(0);
                }
            }

            // Entries are cleared even when the page has no annotation array.
            this.entries.Clear();
        }

        private Annotation GetAt(int index)
        {
            // The index is 1-based, so 0 and anything above Count throw IndexOutOfRangeException.
            if (index <= 0 || index > this.Count)
            {
                throw new IndexOutOfRangeException("Annotation with given index was not found");
            }

            return this.GetEntryAnnotation(index);
        }

        /// <summary>
        /// No bounds check here; callers pass a 1-based index that is converted to the list's
        /// 0-based one.
        /// </summary>
        internal Annotation GetEntryAnnotation(int index)
        {
            DraneZo.Annotations.Annotation annotation = this.entries[index - 1].GetAnnotation();
            return annotation;
        }

        /// <summary>
        /// Copies all usual annotations to an array, starting at a particular array index
        /// </summary>
        /// <param name="array">Destination array</param>
        /// <param name="index">Index from which to start copying</param>
        public void CopyTo(Annotation[] array, int index)
        {
            // This goes through the enumerator, so annotations that failed to build on an
            // error-tolerant page are not copied. Each one found takes the next slot from index
            // onward.
            foreach (Annotation annotation in this)
            {
                array.SetValue(annotation, index++);
            }
        }

        #endregion

        #region IEnumerable Members

        IEnumerator IEnumerable.GetEnumerator()
        {
            return new AnnotationEnumerator(this.entries, this.page);
        }

        #endregion

        /// <summary>
        /// Enumerator over annotations in annotations collection
        /// </summary>
        /// <returns></returns>
        public IEnumerator<Annotation> GetEnumerator()
        {
            return new AnnotationEnumerator(this.entries, this.page);
        }

        /// <summary>
        /// Accept annotation selector visitor
        /// </summary>
        /// <param name="visitor"></param>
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

        /// <summary>
        /// Deletes the specified annotation from annotations collection
        /// </summary>
        /// <param name="annotation">Annotation to delete</param>
        public void Delete(Annotation annotation)
        {
            // The entry is matched and removed by reference id, before the page array is searched.
            this.entries.RemoveAnnotation(annotation);

            int arrayIndex = -1;

            if (this.pageNode.GetContentWriter().GetTransform() != null)
            {
                for (int i = 0; i < this.pageNode.GetContentWriter().GetTransform().GetCount(); i++)
                {
                    // Array items without an owner style cannot be matched and are skipped. Only
                    // the first match is removed.
                    if (this.pageNode.GetContentWriter().GetTransform()[i].GetOwnerStyle() == null)
                    {
                        continue;
                    }

                    if (this.pageNode.GetContentWriter().GetTransform()[i].GetOwnerStyle().GetReferenceId() == annotation.GetDictionaryNode().GetReferenceId())
                    {
                        arrayIndex = i;
                        break;
                    }
                }

                if (arrayIndex != -1)
                {
                    this.pageNode.GetContentWriter().GetTransform().RemoveAt(arrayIndex);
                }

                // A widget is also removed from its parent field. When the field is null the
                // method returns, and this whole step is skipped when the page has no array.
                if (annotation is WidgetAnnotation)
                {
                    WidgetAnnotation widget = annotation as WidgetAnnotation;

                    DraneZo.Forms.Field field = widget.Parent;
                    if (field == null)
                    {
                        return;
                    }

                    field.RemoveWidget(annotation);
                }
            }
        }

        /// <summary>
        /// Delete all annotations.
        /// </summary>
        public void Clear()
        {
            this.Delete();
        }

        /// <summary>
        /// Checks if specific annotation exist in annotations collection
        /// </summary>
        /// <param name="annotation">Annotation</param>
        /// <returns>True if annotation exists, otherwise False</returns>
        public Boolean Contains(Annotation annotation)
        {
            // Matching is by reference id of the dictionary, so a different Annotation object over
            // the same dictionary counts as contained.
            return this.entries.IndexOfAnnotation(annotation) >= 0;
        }

        /// <summary>
        /// Removes the specific annotation from the annotations collection
        /// </summary>
        /// <param name="annotation">Annotation</param>
        /// <returns>True in case of annotation is found and deleted, otherwise False</returns>
        public Boolean Remove(Annotation annotation)
        {
            // Returns false when no entry matches, and in that case the page array is left
            // untouched.
            if (this.Contains(annotation))
            {
                this.Delete(annotation);
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Indexator
        /// </summary>
        public Annotation this[int index]
        {
            get { return this.GetAt(index); }
        }

        /// <summary>
        /// Finds an annotation by its name
        /// </summary>
        /// <param name="name">Name of the annotation</param>
        /// <returns><see cref="Annotation"/> if found, <c>null</c> if not</returns>
        public Annotation FindByName(string name)
        {
            Annotation found = null;
            // Scans in collection order and returns the first annotation whose Name equals name by
            // ordinal comparison. Each one visited is built if it was not already.
            for (Int32 i = 1; i <= this.Count; i++)
            {
                Annotation current = this.GetEntryAnnotation(i);
                if (current.Name == name)
                {
                    found = current;
                    break;
                }
            }

            return found;
        }

        // internal methods

        internal void RunAllActions()
        {
            for (Int32 i = 1; i <= this.Count; i++)
            {
                DraneZo.Annotations.Annotation annotation = this.GetEntryAnnotation(i);
                this.RunActions(annotation);
                annotation.Commit();
            }
        }

        /// <summary>
        /// The order is fixed: the annotation's general actions, then for widgets OnActivated and
        /// the event actions, then a link's Action. Null actions are skipped.
        /// </summary>
        private void RunActions(DraneZo.Annotations.Annotation annotation)
        {
            foreach (PdfAction action in annotation.Actions)
            {
                if (action != null)
                {
                    action.Apply(this.page.PageNode);
                }
            }

            if (annotation is WidgetAnnotation)
            {
                WidgetAnnotation widget = annotation as WidgetAnnotation;
                if (widget.OnActivated != null)
                {
                    widget.OnActivated.Apply(this.page.PageNode);
                }

                this.RunWidgetActions(widget);
            }

            {
                LinkAnnotation link = annotation as LinkAnnotation;
                if (link != null)
                {
                    if (link.Action != null)
                    {
                        link.Action.Apply(this.page.PageNode);
                    }
                }
            }
        }

        /// <summary>
        /// Event actions are applied in this fixed order, not in the order the events would occur.
        /// </summary>
        private void RunWidgetActions(WidgetAnnotation widget)
        {
            if (widget.Actions.OnCalculate != null)
            {
                widget.Actions.OnCalculate.Apply(this.page.PageNode);
            }

            if (widget.Actions.OnEnter != null)
            {
                widget.Actions.OnEnter.Apply(this.page.PageNode);
            }

            if (widget.Actions.OnExit != null)
            {
                widget.Actions.OnExit.Apply(this.page.PageNode);
            }

            if (widget.Actions.OnFormat != null)
            {
                widget.Actions.OnFormat.Apply(this.page.PageNode);
            }

            if (widget.Actions.OnValidate != null)
            {
                widget.Actions.OnValidate.Apply(this.page.PageNode);
            }

            if (widget.Actions.OnClosePage != null)
            {
                widget.Actions.OnClosePage.Apply(this.page.PageNode);
            }

            if (widget.Actions.OnHidePage != null)
            {
                widget.Actions.OnHidePage.Apply(this.page.PageNode);
            }

            if (widget.Actions.OnLostFocus != null)
            {
                widget.Actions.OnLostFocus.Apply(this.page.PageNode);
            }

            if (widget.Actions.OnModifyCharacter != null)
            {
                widget.Actions.OnModifyCharacter.Apply(this.page.PageNode);
            }

            if (widget.Actions.OnOpenPage != null)
            {
                widget.Actions.OnOpenPage.Apply(this.page.PageNode);
            }

            if (widget.Actions.OnReceiveFocus != null)
            {
                widget.Actions.OnReceiveFocus.Apply(this.page.PageNode);
            }

            if (widget.Actions.OnShowPage != null)
            {
                widget.Actions.OnShowPage.Apply(this.page.PageNode);
            }

            if (widget.Actions.OnPressMouseBtn != null)
            {
                widget.Actions.OnPressMouseBtn.Apply(this.page.PageNode);
            }

            if (widget.Actions.OnReleaseMouseBtn != null)
            {
                widget.Actions.OnReleaseMouseBtn.Apply(this.page.PageNode);
            }
        }

        /// <summary>
        /// List of annotation entries with lookup by annotation
        /// </summary>
        private sealed class AnnotationEntryList : List<AnnotationEntry>
        {
            public int IndexOfAnnotation(Annotation annotation)
            {
                int found = -1;
                for (int i = 0; i < Count; i++)
                {
                    if (this[i].GetDictionary().GetReferenceId() == annotation.GetDictionaryNode().GetReferenceId())
                    {
                        found = i;
                        break;
                    }
                }

                return found;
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

        /// <summary>
        /// Helper class for handling annotations elements
        /// </summary>
        private sealed class AnnotationEntry
        {
            private IDrawingContext dictionary;
            private Annotation annotation;
            private Page page;
            internal AnnotationEntry(IDrawingContext dictionary, Page root)
            {
                this.dictionary = dictionary;
                page = root;
            }

            internal AnnotationEntry(Annotation annotation, Page root)
            {
                this.annotation = annotation;
                page = root;
                dictionary = this.annotation.GetDictionaryNode();
            }

            internal Annotation GetAnnotation()
            {
                if (annotation == null)
                {
                    annotation = Annotation.Create(dictionary, page);
                }
                return annotation;
            }

            /// <summary>
            /// Get associated dictionary
            /// </summary>
            /// <returns>PDF dictionary</returns>
            internal IDrawingContext GetDictionary()
            {
                return this.dictionary;
            }
        }

        /// <summary>
        /// Helper class for enumerating annotations
        /// </summary>
        private sealed class AnnotationEnumerator : IEnumerator<Annotation>
        {
            private Int32 position = -1;
            private readonly List<Annotation> annotations;
            private readonly Page page;
            internal AnnotationEnumerator(List<AnnotationEntry> entries, Page root)
            {
                annotations = new List<Annotation>();
                foreach (AnnotationEntry entry in entries)
                {
                    // Every annotation is built up front. A failure is rethrown unless the page is
                    // error tolerant, in which case that annotation is left out.
                    try
                    {
                        annotations.Add(entry.GetAnnotation());
                    }
                    catch (Exception)
                    {
                        if (!root.IsErrorTolerant())
                        {
                            throw;
                        }
                    }
                }

                page = root;
            }
            #region IEnumerator Members

            /// <summary>
            /// Advances the enumerator to the next element of annotations collection
            /// </summary>
            /// <returns>True if the enumerator was successfully advanced to the next element; False if the enumerator has passed the end of the annotations collection</returns>
            public Boolean MoveNext()
            {
                // Position keeps growing past the end. Current read before the first MoveNext or
                // after the last one throws ArgumentOutOfRangeException from the list indexer.
                Int32 next;
                next = position + 1;
                position = next;
                return position < annotations.Count;
            }

            /// <summary>
            /// Sets the enumerator to its initial position, which is before the first element in the annotations collection.
            /// </summary>
            public void Reset()
            {
                position = -1;
            }
            #endregion

            #region IDisposable Members

            public void Dispose()
            {
            }
            #endregion


            #region IEnumerator<Annotation> Members

            /// <summary>
            /// Gets the current element in the annotations collection.
            /// </summary>
            public Annotation Current
            {
                get { return this.annotations[this.position]; }
            }

            #endregion

            #region IEnumerator Members

            object IEnumerator.Current
            {
                get { return this.Current; }
            }
            #endregion
        }
    }
}
