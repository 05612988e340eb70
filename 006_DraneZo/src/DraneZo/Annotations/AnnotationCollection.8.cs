using System;
using System.Collections;
using System.Collections.Generic;

namespace DraneZo.Annotations
{
    /// <summary>
    /// A typed collection of Page.Annotations.
    /// </summary>
    public sealed class AnnotationCollection : ICollection<Annotation>
    {
        // Lock object for synchronization.
        private readonly object m_lock = new object();
        private Page m_page;
        private readonly AnnotationEntryList entries;
        internal IDocumentNode context;

        #region Constructors

        internal AnnotationCollection(Page page)
        {
            entries = new AnnotationEntryList();
            context = page.hhht;
            m_page = page;
            // A page without an annotation array gives an empty collection. Items are wrapped as
            // entries only, and no Annotation objects are created yet.
            if (page.hhht.__ne7f7974c0cd18983ffa13964().GetTable() != null)
            {
                foreach (PdfObject item in context.__ne7f7974c0cd18983ffa13964().GetTable())
                {
                    // Items without a dictionary, or failing IsValidAnnotation, are skipped.
                    if (item.__n28c6ef506e0eb1206cc12626() != null && IsValidAnnotation(item.__n28c6ef506e0eb1206cc12626()))
                    {
                        entries.Add(new AnnotationEntry(FloatingPointUtils.cvmd(item, context), page));
                    }
                }
            }
        }

        #endregion Constructors

        #region Internal methods

        /// <summary>
        /// Add calls this so there is always an array to append to.
        /// </summary>
        internal void EnsureAnnotationArray()
        {
            if (context.__ne7f7974c0cd18983ffa13964().GetTable() == null)
            {
                context.__ne7f7974c0cd18983ffa13964().SetTable(new PdfArray((PdfContext)context));
            }
        }

        #endregion Internal methods

        #region Public methods

        /// <summary>
        /// Indicates whether this Array is synchronized. It will always return false.
        /// </summary>
        public bool IsSynchronized => false;

        /// <summary>
        /// SyncRoot object can be used to synchronize acces to collection.
        /// </summary>
        public object SyncRoot => m_lock;

        /// <summary>
        /// Gets a count of items in this collection
        /// </summary>
        public int Count => entries.Count;

        /// <summary>
        /// Gets a value indicating whether the System.Collections.Generic.ICollection`1
        /// is read-only.
        /// </summary>
        public bool IsReadOnly => false;

        #endregion Public methods

        #region Private methods

        private bool IsValidAnnotation(IPropertyMap dict)
        {
            // A null dictionary is never treated as an annotation.
            if (dict == null)
                return false;

            // Valid when the key is absent, when its value yields nothing, or when it equals the
            // expected value. Any other value is rejected.
            if (!dict.ContainsKey(ResourceStrings.dsku(8917851)) || dict[ResourceStrings.dsku(8917851)].__nc6c19e31eccda0715052f02b() == null || dict[ResourceStrings.dsku(8917851)].__nc6c19e31eccda0715052f02b().__n911855269ad734ed97b917ae() == ResourceStrings.dsku(8421872))
                return true;

            return false;
        }

        #endregion Private methods

        #region Public methods

        /// <summary>
        /// Add new Annotation to collection with ability to automatically consider
        /// rotation of a page. Used for compatibility with acrobat behavior.
        /// </summary>
        /// <param name="annotation">New annotation. </param>
        /// <param name="considerRotation">Allows to consider rotation of a page.</param>
        public void Add(Annotation annotation, bool considerRotation)
        {
            // The inverse of the page rotation matrix is applied only when requested and the page
            // is rotated. This overwrites the caller's Rect before the add.
            if (considerRotation && m_page.Rotate != Rotate.None)
            {
                var tempRect = m_page.RotationMatrix.Reverse().Transform(annotation.Rect);
                annotation.Rect = tempRect;
            }

            Add(annotation);
        }

        /// <summary>
        /// Add new Annotation to collection
        /// </summary>
        /// <param name="annotation">New Annotation</param>
        public void Add(Annotation annotation)
        {
            // Widgets are rejected unless the runtime type name is exactly "TextBoxField". The
            // check is by name, so a subclass with any other name is rejected too.
            if (annotation is WidgetAnnotation && annotation.GetType().Name != "TextBoxField")
            {
                throw new ArgumentException("Can't append widget annotation to page. Widget annotations must be added to Field object.");
            }

            EnsureAnnotationArray();
            // An annotation whose element belongs to another context is imported through the page
            // first. The imported element, not the caller's object, is what gets stored, and the
            // early return keeps the original from being appended as well.
            if (annotation.hbkr().__n35e87e2054c5e99fdc69d184() != context.__n35e87e2054c5e99fdc69d184())
            {
                var static_cast = m_page.hhhs.hdbd().fktp((PdfObject)annotation.hbkr()) as IVisualElement;
                // The "P" entry is checked on the source annotation but written to the imported
                // element, and only when the source lacks it, so an existing value is kept.
                if (!annotation.hbks().ContainsKey("P"))
                {
                    static_cast.__n28c6ef506e0eb1206cc12626().SetEntry("P", (PdfObject)m_page.hhht);

                }
                context.__ne7f7974c0cd18983ffa13964().GetTable().Add((PdfObject)static_cast);
                entries.Add(new AnnotationEntry(static_cast, m_page));
                return;
            }

            context.__ne7f7974c0cd18983ffa13964().GetTable().Add((PdfObject)annotation.hbkr());
            entries.Add(new AnnotationEntry(annotation, m_page));
        }
        /// <summary>
        /// Delete Annotation from collection
        /// </summary>
        /// <param name="index">Position of item</param>
        public void Delete(int index)
        {
            var annots = context.__ne7f7974c0cd18983ffa13964().GetTable();
            // Indexes are 1-based and checked against the entry count.
            if (annots != null && index >= 1 && index <= Count)
            {
                var annotation = GetAnnotationByIndex(index);
                annotation.__nb9cfc0c14e529dc6c09bfdf4();
                // Skipped items can shift array positions, so the array slot is found by matching
                // the element, and the entry is cut at index - 1.
                int arrayIndex = -1;
                for (int i = 0; i < annots.ItemCount(); i++)
                {
                    if (annots[i].__nd963eb93f6b70420ccb8d5bb() != null && annots[i].__nd963eb93f6b70420ccb8d5bb().__n8aa9fcec6099feeeadd6ebd3() == annotation.hbkr().__n8aa9fcec6099feeeadd6ebd3())
                    {
                        arrayIndex = i;
                        break;
                    }
                }
                if (arrayIndex != -1)
                    annots.RemoveAt(arrayIndex);
                entries.RemoveAt(index - 1);
            }
            else
            {
                throw (new ArgumentOutOfRangeException("index", "Correct index must be in range from 1 to count"));
            }
        }
        /// <summary>
        /// Delete all Annotations from collection
        /// </summary>
        public void Delete()
        {
            if (context.__ne7f7974c0cd18983ffa13964().GetTable() != null)
            {
                // Each pass removes the first remaining entry and the first array item, so
                // position 1 in the entries always points at the next remaining annotation.
                while (context.__ne7f7974c0cd18983ffa13964().GetTable().ItemCount() > 0)
                {
                    if (Count > 0)
                    {
                        GetAnnotationByIndex(1).__nb9cfc0c14e529dc6c09bfdf4();
                        // 3D annotations also drop their image preview before their array slot is
                        // removed.
                        if (GetAnnotationByIndex(1) is DraneZo.Annotations.PDF3DAnnotation) (GetAnnotationByIndex(1) as DraneZo.Annotations.PDF3DAnnotation).ClearImagePreview();
                        entries.RemoveAt(0);
                    }
                    context.__ne7f7974c0cd18983ffa13964().GetTable().RemoveAt(0);
                }
            }

            // Entries are cleared even when the page has no annotation array.
            entries.Clear();
        }

        private Annotation GetAnnotationByIndex(int index)
        {
            // Public lookups are 1-based. For example, with 3 entries, indexes 1 to 3 are accepted
            // and 0 or 4 throw.
            if (index <= 0 || index > Count)
            {
                throw (new System.IndexOutOfRangeException("An element with specified index does not exist in the collection"));
            }

            return GetAnnotationAt(index);
        }

        /// <summary>
        /// No bounds check here. Internal callers loop from 1 to Count.
        /// </summary>
        internal Annotation GetAnnotationAt(int index)
        {
            return entries[index - 1].GetAnnotation();
        }

        #region ICollection<Annotation> Members

        /// <summary>
        /// Copies the elements of the System.Collections.Generic.ICollection`1 to an System.Array,
        /// starting at a particular System.Array index.
        /// </summary>
        /// <param name="array">
        /// The one-dimensional System.Array that is the destination of the elements copied
        /// from System.Collections.Generic.ICollection`1. The System.Array must have zero-based
        /// indexing.
        /// </param>
        /// <param name="index">The zero-based index in array at which copying begins.</param>
        public void CopyTo(Annotation[] array, int index)
        {
            Annotation annotation;
            // Enumerating creates every Annotation object. Items are written from index upward,
            // one slot each.
            foreach (var temp in this)
            {
                annotation = temp;
                array.SetValue(annotation, index++);
            }
        }

        #endregion

        #region IEnumerable Members

        IEnumerator IEnumerable.GetEnumerator()
        {
            return new AnnotationEnumerator(entries, m_page);
        }
        #region IEnumerable<Annotation> Members
        /// <summary>
        /// Returns an enumerator that iterates through the collection.
        /// </summary>
        /// <returns>A System.Collections.Generic.IEnumerator`1 that can be used to iterate through the collection.</returns>
        public IEnumerator<Annotation> GetEnumerator()
        {
            return new AnnotationEnumerator(entries, m_page);
        }


        #endregion

        #endregion

        #endregion

        #region ICollection<Annotation> Members

        /// <summary>
        /// Accept method to initiate visitor operation.
        /// </summary>
        public void Accept(AnnotationSelector visitor)
        {
            if (Count > 0)
            {
                Annotation annotation = null;
                foreach (var temp in this)
                {
                    annotation = temp;
                    // Null annotations are skipped rather than visited.
                    if (annotation != null)
                        annotation.Accept(visitor);
                }
            }
        }

        /// <summary>
        /// Removes the first occurrence of a specific object from the System.Collections.Generic.ICollection`1.
        /// </summary>
        /// <param name="annotation">
        /// The object to remove from the System.Collections.Generic.ICollection`1.
        /// </param>
        public void Delete(Annotation annotation)
        {
            // The entry is removed before the array search. The array search only runs when the
            // array exists, and it stops at the first matching item.
            entries.RemoveAnnotation(annotation);
            int index = -1;
            if (context.__ne7f7974c0cd18983ffa13964().GetTable() != null)
            {
                int i;
                for (i = 0; i < context.__ne7f7974c0cd18983ffa13964().GetTable().ItemCount(); i++)
                {
                    if (context.__ne7f7974c0cd18983ffa13964().GetTable()[i].__nd963eb93f6b70420ccb8d5bb() != null && context.__ne7f7974c0cd18983ffa13964().GetTable()[i].__nd963eb93f6b70420ccb8d5bb().__n8aa9fcec6099feeeadd6ebd3() == annotation.hbkr().__n8aa9fcec6099feeeadd6ebd3())
                    {
                        index = i;
                        break;
                    }
                }
                // An annotation not found in the array leaves the array unchanged, and no
                // exception is raised.
                if (index != -1)
                {
                    context.__ne7f7974c0cd18983ffa13964().GetTable().RemoveAt(index);
                }
                // A widget is also detached from its parent field. This happens only when the page
                // has an annotation array, and not at all when the widget has no parent.
                WidgetAnnotation widget = annotation as WidgetAnnotation;
                if (widget != null)
                {
                    var fieldObj = widget.Parent;

                    if (fieldObj == null)
                        return;

                    fieldObj.hfai(annotation);
                }
            }
        }

        /// <summary>
        /// Removes all items from the System.Collections.Generic.ICollection`1.
        /// </summary>
        public void Clear()
        {
            Delete();
        }

        /// <summary>
        /// Determines whether the System.Collections.Generic.ICollection`1 contains a specific
        /// value.
        /// </summary>
        /// <param name="annotation">
        /// The object to locate in the System.Collections.Generic.ICollection`1.
        /// </param>
        /// <returns>true if item is found in the System.Collections.Generic.ICollection`1;otherwise, false.
        /// </returns>
        public bool Contains(Annotation annotation)
        {
            return entries.IndexOfAnnotation(annotation) >= 0;
        }

        /// <summary>
        /// Removes the first occurrence of a specific object from the System.Collections.Generic.ICollection`1.
        /// </summary>
        /// <param name="annotation">
        /// The object to remove from the System.Collections.Generic.ICollection`1.
        /// </param>
        /// <returns>
        /// true if item was successfully removed from the System.Collections.Generic.ICollection`1;
        /// otherwise, false. This method also returns false if item is not found in the
        /// original System.Collections.Generic.ICollection`1.
        /// </returns>
        public bool Remove(Annotation annotation)
        {
            // Returns false without changing anything when the annotation is not present. Presence
            // is tested through IndexOfAnnotation.
            if (Contains(annotation) == true)
            {
                Delete(annotation);
                return (true);
            }

            return (false);
        }

        /// <summary>
        /// Returns Annotation object at specified position.
        /// </summary>
        public Annotation this[int index] { get => this.GetAnnotationByIndex(index); }

        #endregion

        /// <summary>
        /// Finds the first annotation with specified name. Case matters when matching annotation names.
        /// </summary>
        /// <param name="name">Name of annotation to find.</param>
        /// <returns>Returns first annotation with specified name or null.</returns>
        public Annotation FindByName(string name)
        {
            Annotation result = null;
            // Only annotations up to the first match are created.
            for (int i = 1; i <= Count; i++)
            {
                var annotation = GetAnnotationAt(i);
                // This is ordinal string equality, so case matters. A null name matches
                // annotations whose Name is null.
                if (annotation.Name == name)
                {
                    result = annotation;
                    break;
                }
            }
            return result;
        }

        #region Internal methods

        /// <summary>
        /// For each annotation, its actions run first and the per-annotation step follows.
        /// </summary>
        internal void ProcessAllActions()
        {
            for (int i = 1; i <= Count; i++)
            {
                var annotation = GetAnnotationAt(i);
                ProcessActions(annotation);
                annotation.hbkx();
            }
        }

        /// <summary>
        /// The order is the general actions, then OnActivated, then the widget event actions, then
        /// a link's Action. Actions with side effects depend on this order.
        /// </summary>
        private void ProcessActions(Annotation annotation)
        {
            foreach (var action in annotation.Actions)
            {
                // Null entries in Actions are skipped.
                action?.__n24490cc23e8396a93d4a25d9(m_page.hhht);
            }

            WidgetAnnotation widgetAnnot = annotation as WidgetAnnotation;
            if (widgetAnnot != null)
            {
                if (widgetAnnot.OnActivated != null)
                {
                    widgetAnnot.OnActivated.__n24490cc23e8396a93d4a25d9(m_page.hhht);
                }

                ProcessWidgetActions(widgetAnnot);
            }

            LinkAnnotation linkAnnotation = annotation as LinkAnnotation;
            if (linkAnnotation != null && linkAnnotation.Action != null)
            {
                linkAnnotation.Action.__n24490cc23e8396a93d4a25d9(m_page.hhht);
            }
        }

        /// <summary>
        /// These run in a fixed order that does not follow the property order in
        /// AnnotationActionCollection. Unset actions are skipped.
        /// </summary>
        private void ProcessWidgetActions(WidgetAnnotation widgetAnnot)
        {
            if (widgetAnnot.Actions.OnCalculate != null)
            {
                widgetAnnot.Actions.OnCalculate.__n24490cc23e8396a93d4a25d9(m_page.hhht);
            }

            if (widgetAnnot.Actions.OnEnter != null)
            {
                widgetAnnot.Actions.OnEnter.__n24490cc23e8396a93d4a25d9(m_page.hhht);
            }

            if (widgetAnnot.Actions.OnExit != null)
            {
                widgetAnnot.Actions.OnExit.__n24490cc23e8396a93d4a25d9(m_page.hhht);
            }

            if (widgetAnnot.Actions.OnFormat != null)
            {
                widgetAnnot.Actions.OnFormat.__n24490cc23e8396a93d4a25d9(m_page.hhht);
            }

            if (widgetAnnot.Actions.OnValidate != null)
            {
                widgetAnnot.Actions.OnValidate.__n24490cc23e8396a93d4a25d9(m_page.hhht);
            }

            if (widgetAnnot.Actions.OnClosePage != null)
            {
                widgetAnnot.Actions.OnClosePage.__n24490cc23e8396a93d4a25d9(m_page.hhht);
            }

            if (widgetAnnot.Actions.OnHidePage != null)
            {
                widgetAnnot.Actions.OnHidePage.__n24490cc23e8396a93d4a25d9(m_page.hhht);
            }

            if (widgetAnnot.Actions.OnLostFocus != null)
            {
                widgetAnnot.Actions.OnLostFocus.__n24490cc23e8396a93d4a25d9(m_page.hhht);
            }

            if (widgetAnnot.Actions.OnModifyCharacter != null)
            {
                widgetAnnot.Actions.OnModifyCharacter.__n24490cc23e8396a93d4a25d9(m_page.hhht);
            }

            if (widgetAnnot.Actions.OnOpenPage != null)
            {
                widgetAnnot.Actions.OnOpenPage.__n24490cc23e8396a93d4a25d9(m_page.hhht);
            }

            if (widgetAnnot.Actions.OnReceiveFocus != null)
            {
                widgetAnnot.Actions.OnReceiveFocus.__n24490cc23e8396a93d4a25d9(m_page.hhht);
            }

            if (widgetAnnot.Actions.OnShowPage != null)
            {
                widgetAnnot.Actions.OnShowPage.__n24490cc23e8396a93d4a25d9(m_page.hhht);
            }

            if (widgetAnnot.Actions.OnPressMouseBtn != null)
            {
                widgetAnnot.Actions.OnPressMouseBtn.__n24490cc23e8396a93d4a25d9(m_page.hhht);
            }

            if (widgetAnnot.Actions.OnReleaseMouseBtn != null)
            {
                widgetAnnot.Actions.OnReleaseMouseBtn.__n24490cc23e8396a93d4a25d9(m_page.hhht);
            }
        }

        private sealed class AnnotationEnumerator : IEnumerator<Annotation>
        {
            private readonly List<Annotation> annotations;
            private readonly Page page;
            private int position = -1;

            /// <summary>
            /// This is a snapshot: every Annotation object is created here, so entries added or
            /// deleted afterwards are not seen by this enumerator.
            /// </summary>
            public AnnotationEnumerator(List<AnnotationEntry> items, Page ownerPage)
            {
                annotations = new List<Annotation>();
                foreach (var item in items)
                {
                    try
                    {
                        annotations.Add(item.GetAnnotation());
                    }
                    catch (Exception)
                    {
                        // A creation failure is rethrown unless the page check passes. When it
                        // passes, the item is skipped, so enumeration can yield fewer items than
                        // Count.
                        if (!ownerPage.hhii())
                            throw;
                    }
                }
                page = ownerPage;
            }

            #region IEnumerator Members



            public bool MoveNext()
            {
                position++;
                return position < annotations.Count;
            }

            public void Reset()
            {
                position = -1;
            }


            public Annotation Current
            {
                // Reading before MoveNext or after the last item goes outside the list and throws.
                get { return annotations[this.position]; }
            }

            object IEnumerator.Current
            {
                get { return this.Current; }
            }

            #endregion


            public void Dispose()
            {
            }
        }

        // Internal class to store annotations smartly.
        // When user calls(this[i]) we create required annotation using appropriate constructor.
        // Later requests use the stored object instead of creating a new one. This guarantees that same
        // annotations objects are used if possible. In
        // GetAnnotation() we perform actual creation of annotation
        // object.
        private sealed class AnnotationEntry
        {
            private IVisualElement element;
            private Annotation annotation;
            private Page page;

            /// <summary>
            /// The object is created later, on the first GetAnnotation call.
            /// </summary>
            public AnnotationEntry(IVisualElement annotationObject, Page ownerPage)
            {
                // this annotation is just created, will create widget annotation later if necessary.
                element = annotationObject;
                page = ownerPage;
            }

            /// <summary>
            /// The caller's instance is kept, so later lookups return that same object.
            /// </summary>
            public AnnotationEntry(Annotation createdAnnotation, Page ownerPage)
            {
                // this annotation is just created .
                annotation = createdAnnotation;
                page = ownerPage;
                element = annotation.hbkr();
            }

            /// <summary>
            /// The object is created once and reused, so repeated lookups return the same instance.
            /// </summary>
            public Annotation GetAnnotation()
            {
                // Create annotation only when required.
                if (annotation == null)
                {
                    annotation = Annotation.hblf(element, page);
                }

                return annotation;
            }

            public IVisualElement GetAnnotationObject()
            {
                return this.element;
            }
        }

        private sealed class AnnotationEntryList : List<AnnotationEntry>
        {
            public int IndexOfAnnotation(Annotation annotation)
            {
                int result = -1;

                // we need to manually find object
                for (int i = 0; i < Count; i++)
                {
                    // Matching compares a value taken from the underlying elements, not Annotation
                    // references, so another wrapper of the same element is still found.
                    if (this[i].GetAnnotationObject().__n8aa9fcec6099feeeadd6ebd3() == annotation.hbkr().__n8aa9fcec6099feeeadd6ebd3())
                    {
                        result = i;
                        break;
                    }
                }

                return result;
            }

            /// <summary>
            /// Only the first match is removed. Returns false when nothing matched.
            /// </summary>
            public bool RemoveAnnotation(Annotation annotation)
            {
                int index;
                index = this.IndexOfAnnotation(annotation);
                if (index != -1)
                {
                    this.RemoveAt(index);
                }

                return index != -1;
            }
        }

        #endregion Internal methods
    }
}
