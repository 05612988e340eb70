using System;
using System.Collections;
using System.Collections.Generic;
using DraneZo.Forms;

namespace DraneZo.Annotations
{
    /// <summary>
    /// Represents a collection of annotations in a PDF document.
    /// </summary>
    public sealed class AnnotationCollection : ICollection<Annotation>
    {
        private Page page;
        private ItemList items;
        internal IPageContext context;
        private readonly object syncRoot = new object();

        internal AnnotationCollection(Page page)
        {
            this.items = new ItemList();
            context = page.hjxy;
            this.page = page;
            if (page.hjxy.GetResources().AnnotationsArray() != null)
            {
                foreach (IStreamObject item in context.GetResources().AnnotationsArray())
                {
                    // Entries rejected here stay in the page's underlying array but get no item,
                    // so Count can be smaller than the array's length.
                    if (item.__na9da9eac0c02df734c1add76() != null && IsSupportedAnnotation(item.__na9da9eac0c02df734c1add76()))
                    {
                        this.items.Add(new CollectionItem(CommonHelpers.ResolveObject(item, context), page));
                    }
                }
            }
        }

        internal void EnsureAnnotationArray()
        {
            if (this.context.GetResources().AnnotationsArray() == null)
            {
                this.context.GetResources().AnnotationsArray(new JsonArrayNode((DocumentContext)this.context));
            }
        }

        /// <summary>
        /// Gets a value indicating whether access to the collection is synchronized (thread safe).
        /// </summary>
        public bool IsSynchronized => false;

        /// <summary>
        /// Gets an object that can be used to synchronize access to the collection.
        /// </summary>
        public object SyncRoot => this.syncRoot;

        /// <summary>
        /// Gets the number of annotations contained in the collection.
        /// </summary>
        public int Count => this.items.Count;

        /// <summary>
        /// Gets a value indicating whether the collection is read-only.
        /// </summary>
        public bool IsReadOnly => false;

        /// <summary>
        /// A null map is rejected. A map without the key is accepted. A map whose key holds a value
        /// is accepted only when that value matches the expected string.
        /// </summary>
        private bool IsSupportedAnnotation(INamedValueMap map)
        {
            if (map == null) return false;
            if (map.ContainsKey(StringDecoder2.GetString(1580725613)) && map[StringDecoder2.GetString(1580725613)].GetYuv() != null && map[StringDecoder2.GetString(1580725613)].GetYuv().__ncb307a60288bfc4318d72642() != StringDecoder2.GetString(1581216303))
                return false;
            return true;
        }

        /// <summary>
        /// Adds the specified annotation to the collection.
        /// </summary>
        /// <param name="annotation">The annotation to add.</param>
        /// <param name="considerRotation">Indicates whether to consider the page's rotation when adding the annotation.</param>
        public void Add(Annotation annotation, bool considerRotation)
        {
            // With a rotation of zero the rectangle is left untouched. Otherwise the reverse
            // rotation maps the given rectangle back into unrotated page space. The caller's
            // annotation is modified in place.
            if (considerRotation && this.page.Rotate != 0)
            {
                Rectangle rectangle = this.page.RotationMatrix.Reverse().Transform(annotation.Rect);
                annotation.Rect = rectangle;
            }
            this.Add(annotation);
        }

        /// <summary>
        /// Adds the specified annotation to the collection.
        /// </summary>
        /// <param name="annotation">The annotation to add.</param>
        public void Add(Annotation annotation)
        {
            // Widget annotations are accepted only when the runtime type name matches exactly, so
            // subclasses are rejected too.
            if (annotation is WidgetAnnotation && annotation.GetType().Name != StringDecoder2.GetString(1581219593))
            {
                throw new ArgumentException(StringDecoder2.GetString(1581219606));
            }
            // The page may have no annotation array yet, and the appends below need one.
            this.EnsureAnnotationArray();
            // A reference comparison of the two document contexts. An annotation from another
            // document is copied into this one. The copy, not the caller's instance, is what gets
            // stored, so later edits to the passed object do not reach this page.
            if ((object)annotation.heal().__nbf4de1c10f1baece75e16c6f() != (object)this.context.__nbf4de1c10f1baece75e16c6f())
            {
                IChannelState copy = this.page.hjxx.hfra().bnir((IStreamObject)annotation.heal()) as IChannelState;
                // When the source carries this key, the copy's entry is pointed at this page so it
                // does not keep referring to the source page.
                if (annotation.heam().ContainsKey(StringDecoder2.GetString(1580727666)))
                {
                    copy.__na9da9eac0c02df734c1add76().AddChild(StringDecoder2.GetString(1580727666), (IStreamObject)this.page.hjxy);
                }
                // The raw array and the item list are appended in the same order, so position N in
                // one matches position N in the other for added entries.
                this.context.GetResources().AnnotationsArray().Add((IStreamObject)copy);
                this.items.Add(new CollectionItem(copy, this.page));
                return;
            }
            this.context.GetResources().AnnotationsArray().Add((IStreamObject)annotation.heal());
            this.items.Add(new CollectionItem(annotation.heal(), this.page));
        }

        /// <summary>
        /// Deletes the annotation at the specified index from the collection.
        /// </summary>
        /// <param name="index">The one-based index of the annotation to delete.</param>
        public void Delete(int index)
        {
            IMutableNodeList list = this.context.GetResources().AnnotationsArray();
            // The one-based index is checked against the collection's count.
            if (index < 1 || index > this.Count)
            {
                throw new ArgumentOutOfRangeException(StringDecoder2.GetString(1581219831), StringDecoder2.GetString(1581219720));
            }
            // The wrapped annotation is processed before it and its raw entry are removed, while index
            // still points at it.
            Annotation annotation = this.GetCheckedAnnotation(index);
            annotation.__ndef13aa34cf20aa77b64977c();
            this.items.RemoveAt(index - 1);
            // The raw entry is found by the identity value, as unsupported entries have no item.
            for (int i = 0; i < list.GetCount(); ++i)
            {
                if (list[i].GetWav() != null && list[i].GetWav().__n36ed031f86baed71a7a0b0b7() == annotation.heal().__n36ed031f86baed71a7a0b0b7())
                {
                    list.RemoveAt(i);
                    break;
                }
            }
        }

        /// <summary>
        /// Deletes all annotations from the collection.
        /// </summary>
        public void Delete()
        {
            if (this.context.GetResources().AnnotationsArray() != null)
            {
                // Always takes the first entry and removes it, so the loop ends once the array is
                // empty.
                while (this.context.GetResources().AnnotationsArray().GetCount() > 0)
                {
                    if (this.Count > 0)
                    {
                        this.GetCheckedAnnotation(1).__ndef13aa34cf20aa77b64977c();
                        // A 3D annotation also has its image preview cleared before its entry goes.
                        if (this.GetCheckedAnnotation(1) is PDF3DAnnotation)
                        {
                            (this.GetCheckedAnnotation(1) as PDF3DAnnotation).ClearImagePreview();
                        }
                        this.items.RemoveAt(0);
                    }
                    this.context.GetResources().AnnotationsArray().RemoveAt(0);
                }
            }
            // The item list is cleared even when the page had no array.
            this.items.Clear();
        }

        private Annotation GetCheckedAnnotation(int index)
        {
            // Valid indices are 1 through Count. Zero, negatives and anything above Count throw
            // IndexOutOfRangeException.
            if (index <= 0 || index > this.Count)
            {
                throw new IndexOutOfRangeException(StringDecoder2.GetString(1581219772));
            }
            return this.GetWrappedAnnotation(index);
        }

        /// <summary>
        /// There is no bounds check. Callers must pass a one-based index from 1 to Count.
        /// </summary>
        internal Annotation GetWrappedAnnotation(int index)
        {
            return this.items[index - 1].GetAnnotation();
        }

        /// <summary>
        /// Copies the annotations from the current collection to the specified array,
        /// starting at the specified index.
        /// </summary>
        /// <param name="array">The array to copy the annotations to.</param>
        /// <param name="index">The index in the destination array at which to begin copying, must be within bounds of given array and big enough to copy the entire collection.</param>
        public void CopyTo(Annotation[] array, int index)
        {
            Annotation current = null;
            // Each element advances the destination index by one. If the array is too short,
            // SetValue throws partway, leaving the earlier slots already written.
            foreach (Annotation item in (IEnumerable<Annotation>)this)
            {
                current = item;
                array.SetValue(current, index++);
            }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return new AnnotationEnumerator(this.items, this.page);
        }

        /// <summary>
        /// Returns an enumerator that iterates through the collection of annotations.
        /// </summary>
        /// <returns>An enumerator that iterates through the collection of annotations.</returns>
        public IEnumerator<Annotation> GetEnumerator()
        {
            return new AnnotationEnumerator(this.items, this.page);
        }

        /// <summary>
        /// Accepts an <see cref="T:DraneZo.Annotations.AnnotationSelector" /> visitor implementation.
        /// Each annotation in the collection will be passed to <paramref name="visitor" />
        /// through <see cref="M:DraneZo.Annotations.Annotation.Accept(DraneZo.Annotations.AnnotationSelector)" /> method.
        /// The method is helpful to process all the annotations of page without checking if they
        /// are the appropriate type e.g.: modifying all the widgets in the collection.
        /// </summary>
        /// <param name="visitor">The visitor to use.</param>
        public void Accept(AnnotationSelector visitor)
        {
            if (this.Count > 0)
            {
                // Null entries are skipped rather than visited.
                foreach (Annotation annotation in (IEnumerable<Annotation>)this)
                    annotation?.Accept(visitor);
            }
        }

        /// <summary>
        /// Deletes the specified annotation from the collection.
        /// </summary>
        /// <param name="annotation">The annotation to delete.</param>
        public void Delete(Annotation annotation)
        {
            // The item is removed first. The raw array is then searched separately, and if no
            // entry matches, the array is left as it is.
            this.items.RemoveAnnotation(annotation);
            int foundIndex = -1;
            if (this.context.GetResources().AnnotationsArray() != null)
            {
                for (int index = 0; index < this.context.GetResources().AnnotationsArray().GetCount(); ++index)
                {
                    // Entries are matched by the identity value of the raw object, not by
                    // reference. Only the first match is removed.
                    if (this.context.GetResources().AnnotationsArray()[index].GetWav() != null && this.context.GetResources().AnnotationsArray()[index].GetWav().__n36ed031f86baed71a7a0b0b7() == annotation.heal().__n36ed031f86baed71a7a0b0b7())
                    {
                        foundIndex = index;
                        break;
                    }
                }
                if (foundIndex != -1)
                {
                    this.context.GetResources().AnnotationsArray().RemoveAt(foundIndex);
                }
                // A widget is also detached from its parent field. A widget without a parent stops
                // here.
                if (annotation is WidgetAnnotation widgetAnnotation)
                {
                    Field parent = widgetAnnotation.Parent;
                    if (parent == null)
                    {
                        return;
                    }
                    parent.hhqc(annotation);
                }
            }
        }

        /// <summary>
        /// Removes all annotations from the collection.
        /// Equivalent to <see cref="M:DraneZo.Annotations.AnnotationCollection.Delete" /> method.
        /// </summary>
        public void Clear()
        {
            this.Delete();
        }

        /// <summary>
        /// Determines whether the specified annotation is present in the collection.
        /// </summary>
        /// <param name="annotation">The annotation to locate in the collection.</param>
        /// <returns><c>true</c> if the annotation is found in the collection; otherwise, <c>false</c>.</returns>
        public bool Contains(Annotation annotation) => this.items.IndexOfAnnotation(annotation) >= 0;

        /// <summary>
        /// Removes the first occurrence of the specified annotation from the collection.
        /// If the annotation is not present, the collection remains unchanged.
        /// </summary>
        /// <param name="annotation">The annotation to remove from the collection.</param>
        /// <returns>
        /// <c>true</c> if the annotation was successfully removed; <c>false</c> if the annotation was not found in the collection.
        /// </returns>
        public bool Remove(Annotation annotation)
        {
            // Membership is decided by the item list, so an entry present only in the raw array
            // reports false.
            if (!this.Contains(annotation))
            {
                return false;
            }
            this.Delete(annotation);
            return true;
        }

        /// <summary>
        /// Gets the <see cref="T:DraneZo.Annotations.Annotation" /> at the specified index in the collection.
        /// </summary>
        /// <param name="index">The one-based index of the annotation to get.</param>
        /// <returns>The <see cref="T:DraneZo.Annotations.Annotation" /> at the specified index.</returns>
        public Annotation this[int index] => this.GetCheckedAnnotation(index);

        /// <summary>
        /// Finds the annotation with the specified name in the collection.
        /// </summary>
        /// <param name="name">The name of the annotation to find.</param>
        /// <returns>The annotation with the specified name, or <c>null</c> if no annotation with that name is found.</returns>
        public Annotation FindByName(string name)
        {
            Annotation annotation = null;
            // Wrappers are created lazily as this scans. The first annotation whose Name equals
            // the argument (ordinal ==) is returned, or null if none does.
            for (int i = 1; i <= this.Count; i++)
            {
                Annotation a = this.GetWrappedAnnotation(i);
                if (a.Name == name)
                {
                    annotation = a;
                    break;
                }
            }
            return annotation;
        }

        internal void ActivateAll()
        {
            // For each annotation, its actions run first, and then the annotation itself is
            // processed.
            for (int index = 1; index <= this.Count; ++index)
            {
                Annotation annotation = this.GetWrappedAnnotation(index);
                this.ActivateActions(annotation);
                annotation.hear();
            }
        }

        private void ActivateActions(Annotation annotation)
        {
            // Null actions in the list are skipped.
            foreach (PdfAction pdfAction in annotation.Actions)
            {
                if (pdfAction != null)
                {
                    pdfAction.__n54a660485a555d5b50373902(this.page.hjxy);
                }
            }
            // The order is the general actions, then the widget's activation action and its
            // additional actions, then a link's own action.
            if (annotation is WidgetAnnotation widgetAnnotation)
            {
                widgetAnnotation.OnActivated?.__n54a660485a555d5b50373902(this.page.hjxy);
                this.ActivateWidgetActions(widgetAnnotation);
            }
            if (!(annotation is LinkAnnotation linkAnnotation) || linkAnnotation.Action == null)
                return;
            linkAnnotation.Action.__n54a660485a555d5b50373902(this.page.hjxy);
        }

        private void ActivateWidgetActions(WidgetAnnotation annotation)
        {
            // Runs in this fixed order. Each missing action is skipped.
            if (annotation.Actions.OnCalculate != null)
                annotation.Actions.OnCalculate.__n54a660485a555d5b50373902(this.page.hjxy);
            annotation.Actions.OnEnter?.__n54a660485a555d5b50373902(this.page.hjxy);
            annotation.Actions.OnExit?.__n54a660485a555d5b50373902(this.page.hjxy);
            annotation.Actions.OnFormat?.__n54a660485a555d5b50373902(this.page.hjxy);
            annotation.Actions.OnValidate?.__n54a660485a555d5b50373902(this.page.hjxy);
            annotation.Actions.OnClosePage?.__n54a660485a555d5b50373902(this.page.hjxy);
            annotation.Actions.OnHidePage?.__n54a660485a555d5b50373902(this.page.hjxy);
            annotation.Actions.OnLostFocus?.__n54a660485a555d5b50373902(this.page.hjxy);
            annotation.Actions.OnModifyCharacter?.__n54a660485a555d5b50373902(this.page.hjxy);
            annotation.Actions.OnOpenPage?.__n54a660485a555d5b50373902(this.page.hjxy);
            annotation.Actions.OnReceiveFocus?.__n54a660485a555d5b50373902(this.page.hjxy);
            annotation.Actions.OnShowPage?.__n54a660485a555d5b50373902(this.page.hjxy);
            annotation.Actions.OnPressMouseBtn?.__n54a660485a555d5b50373902(this.page.hjxy);
            annotation.Actions.OnReleaseMouseBtn?.__n54a660485a555d5b50373902(this.page.hjxy);
        }

        /// <summary>
        /// Holds either a raw object or a ready wrapper. A raw-only item builds its wrapper on
        /// first request and reuses it afterwards, so repeated lookups return the same instance.
        /// </summary>
        private sealed class CollectionItem
        {
            private IChannelState rawAnnotation;
            private Annotation annotation;
            private Page page;

            public CollectionItem(IChannelState rawAnnotation, Page page)
            {
                this.rawAnnotation = rawAnnotation;
                this.page = page;
            }

            public CollectionItem(Annotation annotation, Page page)
            {
                this.annotation = annotation;
                this.page = page;
                this.rawAnnotation = this.annotation.heal();
            }

            public Annotation GetAnnotation()
            {
                if (this.annotation == null)
                    this.annotation = Annotation.hebb(this.rawAnnotation, this.page);
                return this.annotation;
            }

            public IChannelState GetRawAnnotation()
            {
                return this.rawAnnotation;
            }
        }

        private sealed class ItemList : List<CollectionItem>
        {
            /// <summary>
            /// Returns the zero-based position of the first item with the same raw identity value,
            /// or -1.
            /// </summary>
            public int IndexOfAnnotation(Annotation annotation)
            {
                int num = -1;
                for (int index = 0; index < this.Count; ++index)
                {
                    if (this[index].GetRawAnnotation().__n36ed031f86baed71a7a0b0b7() == annotation.heal().__n36ed031f86baed71a7a0b0b7())
                    {
                        num = index;
                        break;
                    }
                }
                return num;
            }

            public bool RemoveAnnotation(Annotation annotation)
            {
                int index = this.IndexOfAnnotation(annotation);
                if (index != -1)
                    this.RemoveAt(index);
                return index != -1;
            }
        }

        /// <summary>
        /// Takes a snapshot when constructed. Additions or removals made afterwards are not seen by
        /// an enumerator already created.
        /// </summary>
        private sealed class AnnotationEnumerator : IEnumerator<Annotation>, IEnumerator, IDisposable
        {
            private readonly List<Annotation> annotations = new List<Annotation>();
            private int position = -1;
            private readonly Page page;

            public AnnotationEnumerator(List<CollectionItem> list, Page page)
            {
                foreach (CollectionItem item in list)
                {
                    try
                    {
                        annotations.Add(item.GetAnnotation());
                    }
                    catch (Exception)
                    {
                        // When the page check returns true, an item that fails to wrap is skipped,
                        // so fewer than Count annotations may be yielded. Otherwise the exception
                        // propagates.
                        if (!page.hjyn())
                        {
                            throw;
                        }
                    }
                }
                this.page = page;
            }

            public bool MoveNext()
            {
                int num;
                // The position keeps rising past the end. Reading Current before the first
                // MoveNext, or after it returns false, makes the list indexer throw
                // ArgumentOutOfRangeException.
                this.position = num = this.position + 1;
                return num < this.annotations.Count;
            }

            public void Reset() => this.position = -1;

            public void Dispose()
            {
            }

            public Annotation Current => this.annotations[this.position];

            object IEnumerator.Current => this.Current;
        }
    }
}
