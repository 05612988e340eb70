/*
 * Keeps a page's annotations as a 1-based, lazily wrapped list that mirrors the page's annotation
 * array in the engine document model. The constructor filters that array through IsValidAnnotation
 * and stores each engine object in an AnnotationEntry, which builds the Annotation wrapper on its
 * first ResolveAnnotation call and caches it. Add and the Delete overloads change both the engine
 * array and the entry list, matching array items to entries by engine object GetIndex rather than
 * by position, because filtered-out array items make the two positions differ. Enumeration
 * resolves all entries up front into a snapshot, and ExecuteAllActions walks the entries to run
 * each annotation's actions and then Process it.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace DraneZo.Annotations
{
    public sealed class AnnotationCollection : ICollection<Annotation>, IEnumerable<Annotation>, IEnumerable
    {
        /// <summary>
        /// Owning page; supplies EnginePage, EngineDocument, rotation data and the corrupted-object
        /// setting, and is handed to every entry.
        /// </summary>
        private Page page;

        /// <summary>
        /// One entry per accepted array item, in array order at construction; entry i - 1 backs
        /// public index i.
        /// </summary>
        private AnnotationCollection.EntryList entries;

        /// <summary>
        /// The page's engine page node; its document model holds the annotation array that every
        /// mutating method reaches through GetAction.
        /// </summary>
        internal ICompositeNode Host;

        /// <summary>
        /// Only returned by SyncRoot; no method here locks on it.
        /// </summary>
        private readonly object syncRoot = new object();

        internal AnnotationCollection(Page page)
        {
            this.entries = new AnnotationCollection.EntryList();
            this.Host = page.EnginePage;
            this.page = page;
            // With no annotation array, entries stays empty and no array is created; creation
            // waits for EnsureAnnotsArray in Add.
            if (page.EnginePage.GetDocumentModel().GetAction() != null)
            {
                foreach (IPdfObject item in this.Host.GetDocumentModel().GetAction())
                {
                    // Items without a stream value or failing IsValidAnnotation are skipped, so
                    // entries can be shorter than the array.
                    if (item.GetStreamValue() != null && this.IsValidAnnotation(item.GetStreamValue()))
                    {
                        this.entries.Add(new AnnotationCollection.AnnotationEntry(DoubleComparer.Resolve(item, this.Host), page));
                    }
                }
            }
        }

        /// <summary>
        /// Creates an empty annotation array on the host only when none exists, so Add can append
        /// without a null check.
        /// </summary>
        internal void EnsureAnnotsArray()
        {
            if (this.Host.GetDocumentModel().GetAction() == null)
            {
                this.Host.GetDocumentModel().SetAction(new AnnotationWrapper((IDocumentNode)this.Host));
            }
        }

        public bool IsSynchronized
        {
            get
            {
                return false;
            }
        }

        public object SyncRoot
        {
            get
            {
                return this.syncRoot;
            }
        }

        public int Count
        {
            get
            {
                return this.entries.Count;
            }
        }

        public bool IsReadOnly
        {
            get
            {
                return false;
            }
        }

        public void Add(Annotation annotation)
        {
            // A WidgetAnnotation whose runtime type name differs from the one table entry is
            // rejected before anything is changed.
            if (annotation is WidgetAnnotation && annotation.GetType().Name != StringTable.GetString(-259443638))
            {
                throw new ArgumentException(StringTable.GetString(-259443597));
            }
            this.EnsureAnnotsArray();
            // When the engine object's GetStyle result is a different reference from the host's,
            // the object is imported into this page's document first, and the imported copy, not
            // the caller's object, is stored.
            if (!object.ReferenceEquals(annotation.GetEngineObject().GetStyle(), this.Host.GetStyle()))
            {
                IParagraphState imported = this.page.EngineDocument.GetImporter().Import((IPdfObject)annotation.GetEngineObject()) as IParagraphState;
                // If the source dictionary carries this key, the copy's entry under the same key
                // is pointed at this page's engine page.
                if (annotation.GetEngineDictionary().ContainsKey(StringTable.GetString(-259916834)))
                {
                    imported.GetStreamValue().Set(StringTable.GetString(-259916834), (IPdfObject)this.page.EnginePage);
                }
                this.Host.GetDocumentModel().GetAction().Add((IPdfObject)imported);
                this.entries.Add(new AnnotationCollection.AnnotationEntry(imported, this.page));
            }
            else
            {
                this.Host.GetDocumentModel().GetAction().Add((IPdfObject)annotation.GetEngineObject());
                // The entry holds only the engine object, so this[i] later returns a wrapper built
                // by Annotation.CreateAnnotation, not the instance passed in.
                this.entries.Add(new AnnotationCollection.AnnotationEntry(annotation.GetEngineObject(), this.page));
            }
        }

        /// <summary>
        /// Removes the annotation at a 1-based index. The range is checked against the array count,
        /// then this[index] checks it against Count, so an index valid for the array but past the
        /// filtered entries throws IndexOutOfRangeException.
        /// </summary>
        public void Delete(int index)
        {
            INodeList3 annots = this.Host.GetDocumentModel().GetAction();
            if (index < 1 || index > annots.GetCount())
            {
                throw new ArgumentOutOfRangeException(StringTable.GetString(-259441700), StringTable.GetString(-259441719));
            }
            Annotation annotation = this[index];
            annotation.FreeResources();
            // The array is searched by GetIndex rather than at index - 1, since filtered items
            // shift positions; only the first match is removed.
            for (int i = 0; i < annots.GetCount(); ++i)
            {
                if (annots[i].GetStateCopy() != null && annots[i].GetStateCopy().GetIndex() == annotation.GetEngineObject().GetIndex())
                {
                    annots.RemoveAt(i);
                    break;
                }
            }
            if (index <= this.entries.Count)
            {
                // Example: with three entries, index 2 removes entries[1] and keeps the other two
                // in order.
                this.entries.RemoveAt(index - 1);
            }
        }

        public void Delete()
        {
            if (this.Host.GetDocumentModel().GetAction() != null)
            {
                // Every listed annotation is freed, then array slot 0 is removed until the array
                // is empty. entries is cleared once after the loop, even when no array exists.
                for (int i = 1; i <= this.Count; i++)
                {
                    this[i].FreeResources();
                    // 3D annotations also drop their image preview after their resources are
                    // freed.
                    if (this[i] is PDF3DAnnotation)
                    {
                        (this[i] as PDF3DAnnotation).ClearImagePreview();
                    }
                }
                // Items are removed from the front one at a time, including any the constructor
                // filtered out of entries.
                while (this.Host.GetDocumentModel().GetAction().GetCount() > 0)
                {
                    this.Host.GetDocumentModel().GetAction().RemoveAt(0);
                }
            }
            this.entries.Clear();
        }

        /// <summary>
        /// Valid indices run from 1 to Count: with Count 3, index 2 maps to entries[1], while 0 and
        /// 4 throw IndexOutOfRangeException.
        /// </summary>
        private Annotation GetAnnotation(int index)
        {
            if (index <= 0 || index > this.Count)
            {
                throw new IndexOutOfRangeException(StringTable.GetString(-259441691));
            }
            return this.GetWrappedAnnotation(index);
        }

        /// <summary>
        /// No range check here; callers in this class keep the index between 1 and Count.
        /// </summary>
        internal Annotation GetWrappedAnnotation(int index)
        {
            return this.entries[index - 1].ResolveAnnotation();
        }

        /// <summary>
        /// Writes from index upward without bounds checks, in enumeration order; when the
        /// enumerator skips corrupted entries, fewer than Count items are written.
        /// </summary>
        public void CopyTo(Annotation[] array, int index)
        {
            foreach (Annotation annotation in this)
            {
                array.SetValue(annotation, index++);
            }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return new AnnotationCollection.AnnotationEnumerator(this.entries, this.page);
        }

        /// <summary>
        /// Each call builds a new enumerator that resolves every entry at once, so later changes to
        /// the collection do not affect an enumeration already started.
        /// </summary>
        public IEnumerator<Annotation> GetEnumerator()
        {
            return new AnnotationCollection.AnnotationEnumerator(this.entries, this.page);
        }

        /// <summary>
        /// Hands the visitor to each resolved annotation in order, skipping null results; an empty
        /// collection does nothing.
        /// </summary>
        public void Accept(AnnotationSelector visitor)
        {
            if (this.Count > 0)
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
        /// The entry is removed first, matched by engine object GetIndex, so a different wrapper
        /// over the same engine object also works. Without an annotation array, that entry removal
        /// is the only change.
        /// </summary>
        public void Delete(Annotation annotation)
        {
            this.entries.RemoveAnnotation(annotation);
            int found = -1;
            if (this.Host.GetDocumentModel().GetAction() != null)
            {
                for (int index = 0; index < this.Host.GetDocumentModel().GetAction().GetCount(); ++index)
                {
                    if (this.Host.GetDocumentModel().GetAction()[index].GetStateCopy() != null && this.Host.GetDocumentModel().GetAction()[index].GetStateCopy().GetIndex() == annotation.GetEngineObject().GetIndex())
                    {
                        found = index;
                        break;
                    }
                }
                if (found != -1)
                {
                    this.Host.GetDocumentModel().GetAction().RemoveAt(found);
                }
                // A widget is also detached from its parent field; one without a parent returns
                // here after the array removal.
                WidgetAnnotation widget = annotation as WidgetAnnotation;
                if (widget != null)
                {
                    DraneZo.Forms.Field parent = widget.Parent;
                    if (parent == null)
                    {
                        return;
                    }
                    parent.RemoveKid(annotation);
                }
            }
        }

        /// <summary>
        /// Same as Delete(): frees resources and empties both the array and the entry list.
        /// </summary>
        public void Clear()
        {
            this.Delete();
        }

        /// <summary>
        /// Membership is by engine object GetIndex, not by reference, so any wrapper over the same
        /// engine object counts as contained.
        /// </summary>
        public bool Contains(Annotation annotation)
        {
            return this.entries.IndexOfAnnotation(annotation) >= 0;
        }

        /// <summary>
        /// Returns false and changes nothing when the annotation is not listed.
        /// </summary>
        public bool Remove(Annotation annotation)
        {
            if (this.Contains(annotation))
            {
                this.Delete(annotation);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Read-only and 1-based; range rules are those of GetAnnotation.
        /// </summary>
        public Annotation this[int index]
        {
            get
            {
                return this.GetAnnotation(index);
            }
        }

        /// <summary>
        /// Returns the first annotation in list order whose Name equals name by ordinal comparison,
        /// or null; each entry checked on the way is resolved and cached.
        /// </summary>
        public Annotation FindByName(string name)
        {
            Annotation result = null;
            for (int i = 1; i <= this.Count; i++)
            {
                Annotation annotation = this.GetWrappedAnnotation(i);
                if (annotation.Name == name)
                {
                    result = annotation;
                    break;
                }
            }
            return result;
        }

        /// <summary>
        /// Each annotation's actions run before its Process call, and one annotation finishes
        /// before the next starts.
        /// </summary>
        internal void ExecuteAllActions()
        {
            for (int i = 1; i <= this.Count; i++)
            {
                Annotation annotation = this.GetWrappedAnnotation(i);
                this.ExecuteActions(annotation);
                annotation.Process();
            }
        }

        /// <summary>
        /// Order: the annotation's Actions enumeration, then a widget's OnActivated and its event
        /// slots, then a link's Action; null actions are skipped and each runs against this page's
        /// engine page.
        /// </summary>
        private void ExecuteActions(Annotation annotation)
        {
            foreach (PdfAction action in annotation.Actions)
            {
                if (action != null)
                {
                    action.Execute(this.page.EnginePage);
                }
            }
            WidgetAnnotation widget = annotation as WidgetAnnotation;
            if (widget != null && widget.OnActivated != null)
            {
                widget.OnActivated.Execute(this.page.EnginePage);
            }
            if (widget != null)
            {
                this.ExecuteWidgetActions(widget);
            }
            LinkAnnotation link = annotation as LinkAnnotation;
            if (link != null && link.Action != null)
            {
                link.Action.Execute(this.page.EnginePage);
            }
        }

        private void ExecuteWidgetActions(WidgetAnnotation widget)
        {
            // Fixed order, from OnCalculate through to the two mouse-button slots; each null slot
            // is skipped by ExecuteIfPresent.
            this.ExecuteIfPresent(widget.Actions.OnCalculate);
            this.ExecuteIfPresent(widget.Actions.OnEnter);
            this.ExecuteIfPresent(widget.Actions.OnExit);
            this.ExecuteIfPresent(widget.Actions.OnFormat);
            this.ExecuteIfPresent(widget.Actions.OnValidate);
            this.ExecuteIfPresent(widget.Actions.OnClosePage);
            this.ExecuteIfPresent(widget.Actions.OnHidePage);
            this.ExecuteIfPresent(widget.Actions.OnLostFocus);
            this.ExecuteIfPresent(widget.Actions.OnModifyCharacter);
            this.ExecuteIfPresent(widget.Actions.OnOpenPage);
            this.ExecuteIfPresent(widget.Actions.OnReceiveFocus);
            this.ExecuteIfPresent(widget.Actions.OnShowPage);
            this.ExecuteIfPresent(widget.Actions.OnPressMouseBtn);
            this.ExecuteIfPresent(widget.Actions.OnReleaseMouseBtn);
        }

        private void ExecuteIfPresent(PdfAction action)
        {
            if (action != null)
            {
                action.Execute(this.page.EnginePage);
            }
        }

        /// <summary>
        /// True only when the dictionary has the key, its value holds a dictionary, and that
        /// dictionary's label equals the expected table string; the double negation is a plain
        /// equality test. Null yields false.
        /// </summary>
        private bool IsValidAnnotation(BorderStyle2 dictionary)
        {
            if (dictionary == null)
            {
                return false;
            }
            return dictionary.ContainsKey(StringTable.GetString(-259920835)) && dictionary[StringTable.GetString(-259920835)].GetDictionaryValue() != null && !(dictionary[StringTable.GetString(-259920835)].GetDictionaryValue().GetLabel() != StringTable.GetString(-259442904));
        }

        /// <summary>
        /// With considerRotation set on a rotated page, the annotation's Rect is replaced by its
        /// transform through RotationMatrix.Reverse() before adding, so the caller's object
        /// changes; otherwise it is added unchanged.
        /// </summary>
        public void Add(Annotation annotation, bool considerRotation)
        {
            if (considerRotation && this.page.Rotate != Rotation.None)
            {
                Rectangle rect = this.page.RotationMatrix.Reverse().Transform(annotation.Rect);
                annotation.Rect = rect;
            }
            this.Add(annotation);
        }

        private sealed class EntryList : List<AnnotationCollection.AnnotationEntry>
        {
            /// <summary>
            /// Linear search for the first entry whose engine object GetIndex equals the
            /// annotation's; -1 when none.
            /// </summary>
            public int IndexOfAnnotation(Annotation annotation)
            {
                int result = -1;
                for (int i = 0; i < this.Count; i++)
                {
                    if (base[i].GetEntryObject().GetIndex() == annotation.GetEngineObject().GetIndex())
                    {
                        result = i;
                        break;
                    }
                }
                return result;
            }

            /// <summary>
            /// Removes only the first match and reports whether one was found.
            /// </summary>
            public bool RemoveAnnotation(Annotation annotation)
            {
                int num = this.IndexOfAnnotation(annotation);
                if (num != -1)
                {
                    this.RemoveAt(num);
                }
                return num != -1;
            }
        }

        /// <summary>
        /// Pairs an engine object with its lazily built Annotation; engineObject is always set,
        /// annotation only after ResolveAnnotation or when built from an existing wrapper.
        /// </summary>
        private sealed class AnnotationEntry
        {
            public AnnotationEntry(IParagraphState engineObject, Page page)
            {
                this.engineObject = engineObject;
                this.page = page;
            }

            public AnnotationEntry(Annotation annotation, Page page)
            {
                this.annotation = annotation;
                this.page = page;
                this.engineObject = this.annotation.GetEngineObject();
            }

            public Annotation ResolveAnnotation()
            {
                if (this.annotation == null)
                {
                    this.annotation = Annotation.CreateAnnotation(this.engineObject, this.page);
                }
                return this.annotation;
            }

            public IParagraphState GetEntryObject()
            {
                return this.engineObject;
            }

            private IParagraphState engineObject;

            private Annotation annotation;

            private Page page;
        }

        private sealed class AnnotationEnumerator : IEnumerator<Annotation>, IDisposable, IEnumerator
        {
            /// <summary>
            /// Resolves every entry now. A failing entry rethrows unless the page ignores corrupted
            /// objects, in which case it is left out, so the snapshot can hold fewer items than
            /// entries.
            /// </summary>
            public AnnotationEnumerator(List<AnnotationCollection.AnnotationEntry> entries, Page page)
            {
                this.annotations = new List<Annotation>();
                foreach (AnnotationCollection.AnnotationEntry entry in entries)
                {
                    try
                    {
                        this.annotations.Add(entry.ResolveAnnotation());
                    }
                    catch (Exception)
                    {
                        if (!page.IgnoreCorruptedObjects())
                        {
                            throw;
                        }
                    }
                }
                this.page = page;
            }

            /// <summary>
            /// position starts at -1, so the first call moves to 0; reading Current before that or
            /// past the end throws from the list indexer.
            /// </summary>
            public bool MoveNext()
            {
                this.position = this.position + 1;
                return this.position < this.annotations.Count;
            }

            public void Reset()
            {
                this.position = -1;
            }

            /// <summary>
            /// Nothing to release: the snapshot list is the only state held.
            /// </summary>
            public void Dispose()
            {
            }

            public Annotation Current
            {
                get
                {
                    return this.annotations[this.position];
                }
            }

            object IEnumerator.Current
            {
                get
                {
                    return this.Current;
                }
            }

            private readonly List<Annotation> annotations;

            private int position = -1;

            private readonly Page page;
        }
    }
}
