using System;
using System.Collections;
using System.Collections.Generic;
using DraneZo.Forms;

namespace DraneZo.Annotations
{
    /// <summary>
    /// <para>The <see cref="AnnotationCollection" /> class is a collection of links which represent optional content on each page.</para>
    /// <para>The <see cref="AnnotationCollection" /> class is a collection of links which represent optional content on each page.</para>
    /// </summary>
    public sealed class AnnotationCollection : ICollection<Annotation>, IEnumerable<Annotation>, IEnumerable
    {
        private Page page;

        private AnnotationWrapperList entries;

        internal ISerialNode pageObject;

        private readonly object syncRoot = new object();

        /// <summary>
        /// Entries keep only the stream. An Annotation object is built lazily on first access.
        /// Items whose __nce988007bbac7410c647fb11() is null or unsupported are skipped, so entries
        /// can hold fewer items than the page array.
        /// </summary>
        internal AnnotationCollection(Page a)
        {
            entries = new AnnotationWrapperList();
            pageObject = a.hijt;
            page = a;
            // With no annotation array on the page, the collection starts empty and no array is
            // created yet.
            if (a.hijt.GetSerialData().GetTextLeading() != null)
            {
                foreach (IDocumentObject item in pageObject.GetSerialData().GetTextLeading())
                {
                    if (item.__nce988007bbac7410c647fb11() != null && IsSupportedEntry(item.__nce988007bbac7410c647fb11()))
                    {
                        entries.Add(new AnnotationEntry(DictionaryHelper.cdqx(item, pageObject), a));
                    }
                }
            }
        }

        /// <summary>
        /// Creates an empty array only when none exists, so existing annotations are kept. Add
        /// calls this before appending.
        /// </summary>
        internal void EnsureAnnotationArray()
        {
            if (pageObject.GetSerialData().GetTextLeading() != null)
            {
                return;
            }
            pageObject.GetSerialData().SetTextLeading(new DirectPdfArray((INodeBase)pageObject));
        }

        /// <summary>
        /// Gets a value indicating whether gets value indicating whether this object will be accessed by a single process or multiple threads.
        /// </summary>
        public bool IsSynchronized
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Gets an object which is used to synchronize access to the object.
        /// </summary>
        public object SyncRoot
        {
            get
            {
                return syncRoot;
            }
        }

        /// <summary>
        /// <para>Gets the collection item count.</para>
        /// <para>Gets the annotation count.</para>
        /// </summary>
        /// <value>The total number of annotations in the collection.</value>
        public int Count
        {
            get
            {
                return entries.Count;
            }
        }

        /// <summary>
        /// Gets a value indicating whether gets value indicating whether this collection is read only and can not be changed.
        /// </summary>
        public bool IsReadOnly
        {
            get
            {
                return false;
            }
        }

        private bool IsSupportedEntry(INamedObjectCollection a)
        {
            if (a == null)
            {
                return false;
            }
            // An entry is rejected only when it has this key, the key has attributes, and its
            // value differs from the given string. An entry without the key is accepted.
            if (a.__n2df2806579443dbb33beeca3(ResourceStrings.ezih(936656685))
                && a[ResourceStrings.ezih(936656685)].GetAttributes() != null
                && a[ResourceStrings.ezih(936656685)].GetAttributes().GetValue() != ResourceStrings.ezih(937214639))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// <para>Adds an annotation to the collection.</para>
        /// <para>Adds an annotation to the collection. <note type="note">This method allows to assign input annotation to a certain page and check if it was rotated.</note></para>
        /// </summary>
        /// <param name="annotation">The annotation to be added. Including all possible types for annotation.</param>
        /// <param name="considerRotation">If set to <c>true</c> [consider rotation is installed the rotation of the annotation is always compared with the rotation pages, useful if rotation pages changed] otherwise, <c>false</c>the rotation of the annotation does not take into account.</param>
        public void Add(Annotation annotation, bool considerRotation)
        {
            // Only when requested and the page is rotated, the rectangle goes through the inverse
            // of the page rotation matrix. This sets Rect on the caller's own annotation object.
            if (considerRotation && (int)page.Rotate != 0)
            {
                Rectangle value = page.RotationMatrix.Reverse().Transform(annotation.Rect);
                annotation.Rect = value;
            }
            Add(annotation);
        }

        /// <summary>
        /// <para>Adds an annotation to the collection.</para>
        /// <para>Adds an annotation to the collection.</para>
        /// </summary>
        /// <param name="annotation">The annotation to be added. Including all possible types for annotation.</param>
        /// <exception cref="ArgumentException">WidgetAnnotation annotation</exception>
        public void Add(Annotation annotation)
        {
            // A widget is accepted only when its runtime type name matches exactly. Any other
            // widget throws before the page is changed.
            if (annotation is WidgetAnnotation && annotation.GetType().Name != ResourceStrings.ezih(937215026))
            {
                throw new ArgumentException(ResourceStrings.ezih(937215451));
            }
            EnsureAnnotationArray();
            // When the annotation's stream reports a different GetStyle() than the page object, a
            // copy made through page.hijs.heay().djgk is added instead of the caller's object.
            if (annotation.hckn().GetStyle() != pageObject.GetStyle())
            {
                IContentStream2 copy = page.hijs.heay().djgk((IDocumentObject)annotation.hckn()) as IContentStream2;
                // If the source has this key, the copy's entry under it is pointed at this page's
                // object.
                if (annotation.hcko().__n2df2806579443dbb33beeca3(ResourceStrings.ezih(936650958)))
                {
                    copy.__nce988007bbac7410c647fb11().__n0b2088b2941d5cfd5cadc479(ResourceStrings.ezih(936650958), (IDocumentObject)page.hijt);
                }
                // The page array and entries are appended together, so their order stays the same.
                pageObject.GetSerialData().GetTextLeading().__n015ae0946d4d309b01699e0f((IDocumentObject)copy);
                entries.Add(new AnnotationEntry(copy, page));
                return;
            }
            pageObject.GetSerialData().GetTextLeading().__n015ae0946d4d309b01699e0f((IDocumentObject)annotation.hckn());
            entries.Add(new AnnotationEntry(annotation.hckn(), page));
        }

        /// <summary>
        /// <para>Remove annotation by index.</para>
        /// <para>Remove annotation by index. After the operation, the entire link will be removed with all its inherited collections.</para>
        /// </summary>
        /// <param name="index">The index number to remove(start from 1).</param>
        /// <exception cref="ArgumentOutOfRangeException">index</exception>
        public void Delete(int index)
        {
            IItemList3 annotationArray = pageObject.GetSerialData().GetTextLeading();
            // Index is 1-based and checked against the page array count. Index 0 throws.
            if (index < 1 || index > annotationArray.GetCount())
            {
                throw new ArgumentOutOfRangeException(ResourceStrings.ezih(937215396), ResourceStrings.ezih(937215409));
            }
            // __n741e636435b78ad7846ddcf9 runs on the annotation before its array item is removed.
            GetAnnotation(index).__n741e636435b78ad7846ddcf9();
            annotationArray.RemoveAt(index - 1);
            entries.RemoveAt(index - 1);
        }

        /// <summary>
        /// <para>Remove all annotations from page.</para>
        /// <para>Remove all annotations from page.</para>
        /// </summary>
        public void Delete()
        {
            if (pageObject.GetSerialData().GetTextLeading() != null)
            {
                // Always takes the first item until the array is empty. Each pass removes position
                // 0, so index 1 always names the next item.
                while (pageObject.GetSerialData().GetTextLeading().GetCount() > 0)
                {
                    if (Count > 0)
                    {
                        GetAnnotation(1).__n741e636435b78ad7846ddcf9();
                        // A 3D annotation's image preview is cleared before its array item is removed.
                        PDF3DAnnotation annotation3D = GetAnnotation(1) as PDF3DAnnotation;
                        if (annotation3D != null)
                        {
                            annotation3D.ClearImagePreview();
                        }
                        entries.RemoveAt(0);
                    }
                    pageObject.GetSerialData().GetTextLeading().RemoveAt(0);
                }
            }
            // Entries are cleared even when the page has no array.
            entries.Clear();
        }

        private Annotation GetAnnotation(int index)
        {
            // Index is 1-based. Zero, negatives and values above Count throw
            // IndexOutOfRangeException.
            if (index <= 0 || index > Count)
            {
                throw new IndexOutOfRangeException(ResourceStrings.ezih(937215341));
            }
            return ResolveAnnotation(index);
        }

        /// <summary>
        /// No bounds check. Callers pass 1 to Count.
        /// </summary>
        internal Annotation ResolveAnnotation(int index)
        {
            return entries[index - 1].GetAnnotation();
        }

        /// <summary>
        /// <para>Copies annotations to array.</para>
        /// <para>Copies annotations to array.</para>
        /// </summary>
        /// <param name="array">The destination array.</param>
        /// <param name="index">The start index in the destination array.</param>
        public void CopyTo(Annotation[] array, int index)
        {
            // The target must have room for Count items from index on. Enumerating builds each
            // annotation.
            foreach (Annotation annotation in this)
            {
                array.SetValue(annotation, index++);
            }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            // The enumerator takes a snapshot when created. Later adds or deletes do not show in
            // it.
            return new AnnotationEnumerator(entries, page);
        }

        /// <summary>
        /// <para>Gets the enumerator.</para>
        /// <para>Gets the enumerator.</para>
        /// </summary>
        /// <returns>Annotations enumerator.</returns>
        public IEnumerator<Annotation> GetEnumerator()
        {
            return new AnnotationEnumerator(entries, page);
        }

        /// <summary>
        /// Accepts the specified visitor.
        /// </summary>
        /// <param name="visitor">The visitor.</param>
        public void Accept(AnnotationSelector visitor)
        {
            // An empty collection returns without building an enumerator.
            if (Count <= 0)
            {
                return;
            }
            foreach (Annotation annotation in this)
            {
                // Null items are skipped, not passed to the visitor.
                if (annotation != null)
                {
                    annotation.Accept(visitor);
                }
            }
        }

        /// <summary>
        /// <para>Deletes the specified annotation.</para>
        /// <para>Deletes the specified annotation. It will be removed from the page's collection of annotations, as well as from the underlying fill form object if the annotation is a form field.&gt;</para>
        /// </summary>
        /// <param name="annotation">The annotation.</param>
        public void Delete(Annotation annotation)
        {
            // Entries are updated before the page array. When the page has no array, the method
            // returns here and a widget stays attached to its field.
            entries.RemoveAnnotation(annotation);
            int index = -1;
            if (pageObject.GetSerialData().GetTextLeading() == null)
            {
                return;
            }
            for (int i = 0; i < pageObject.GetSerialData().GetTextLeading().GetCount(); i++)
            {
                // A match is made by equal GetLength() of the streams. Only the first match is
                // removed.
                if (pageObject.GetSerialData().GetTextLeading()[i].GetDocument() != null
                    && pageObject.GetSerialData().GetTextLeading()[i].GetDocument().GetLength() == annotation.hckn().GetLength())
                {
                    index = i;
                    break;
                }
            }
            if (index != -1)
            {
                pageObject.GetSerialData().GetTextLeading().RemoveAt(index);
            }
            WidgetAnnotation widgetAnnotation = annotation as WidgetAnnotation;
            Field field;
            // Only a widget with a parent field is detached from that field through hgcs.
            if (widgetAnnotation != null && (field = widgetAnnotation.Parent) != null)
            {
                field.hgcs(annotation);
            }
        }

        /// <summary>Clears the annotations list.</summary>
        public void Clear()
        {
            Delete();
        }

        /// <summary>
        /// <para>Checks the contain for specific annotation.</para>
        /// <para>Checks the contain for specific annotation.</para>
        /// </summary>
        /// <param name="annotation">The annotation to locate in the collection.</param>
        /// <returns>Result if this link contains a specific value.</returns>
        public bool Contains(Annotation annotation)
        {
            return entries.IndexOfAnnotation(annotation) >= 0;
        }

        /// <summary>
        /// <para>Removes the annotation from the collection.</para>
        /// <para>Removes the annotation from the collection.</para>
        /// </summary>
        /// <param name="annotation">The annotation to remove from the collection. Including all possible types for annotation.</param>
        /// <returns>True value. If it has been removed successfully. The annotation represents updated fill fields if it was linked to a field within the form. If the annotation linked to any array in page or form then the removing operation successful (true value).</returns>
        public bool Remove(Annotation annotation)
        {
            // Returns false when no entry matches. Delete itself does not report whether anything
            // was found.
            if (Contains(annotation))
            {
                Delete(annotation);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Gets annotation by index(start from 1).
        /// </summary>
        /// <value>Annotation by index.</value>
        public Annotation this[int index]
        {
            get
            {
                return GetAnnotation(index);
            }
        }

        /// <summary>
        /// Finds the annotation by its name or returns null if no annotation with specified name is found.
        /// </summary>
        /// <param name="name">Annotation name.</param>
        /// <returns>Annotation with specified name.</returns>
        public Annotation FindByName(string name)
        {
            Annotation annotation = null;
            // The first annotation whose Name equals name is returned, or null if none does.
            // Annotations up to the match are built along the way.
            for (int i = 1; i <= Count; i++)
            {
                Annotation annotation2 = ResolveAnnotation(i);
                if (annotation2.Name == name)
                {
                    annotation = annotation2;
                    break;
                }
            }
            return annotation;
        }

        internal void PrepareAnnotationsForSave()
        {
            for (int i = 1; i <= Count; i++)
            {
                Annotation annotation = ResolveAnnotation(i);
                // Actions are prepared before hckt runs on the annotation.
                PrepareActions(annotation);
                annotation.hckt();
            }
        }

        private void PrepareActions(Annotation a)
        {
            foreach (PdfAction action in a.Actions)
            {
                if (action != null)
                {
                    // Every non-null action gets this page's object, the same as in the widget and
                    // link steps below.
                    action.__n93eeec17e130dc796943fa91(page.hijt);
                }
            }
            WidgetAnnotation widgetAnnotation = a as WidgetAnnotation;
            if (widgetAnnotation != null)
            {
                if (widgetAnnotation.OnActivated != null)
                {
                    widgetAnnotation.OnActivated.__n93eeec17e130dc796943fa91(page.hijt);
                }
                // A widget also prepares its OnActivated action and every event action in its
                // AnnotationActionCollection.
                PrepareWidgetActions(widgetAnnotation);
            }
            LinkAnnotation linkAnnotation = a as LinkAnnotation;
            if (linkAnnotation != null && linkAnnotation.Action != null)
            {
                linkAnnotation.Action.__n93eeec17e130dc796943fa91(page.hijt);
            }
        }

        private void PrepareWidgetActions(WidgetAnnotation widgetAnnotation)
        {
            if (widgetAnnotation.Actions.OnCalculate != null)
            {
                widgetAnnotation.Actions.OnCalculate.__n93eeec17e130dc796943fa91(page.hijt);
            }
            if (widgetAnnotation.Actions.OnEnter != null)
            {
                widgetAnnotation.Actions.OnEnter.__n93eeec17e130dc796943fa91(page.hijt);
            }
            if (widgetAnnotation.Actions.OnExit != null)
            {
                widgetAnnotation.Actions.OnExit.__n93eeec17e130dc796943fa91(page.hijt);
            }
            if (widgetAnnotation.Actions.OnFormat != null)
            {
                widgetAnnotation.Actions.OnFormat.__n93eeec17e130dc796943fa91(page.hijt);
            }
            if (widgetAnnotation.Actions.OnValidate != null)
            {
                widgetAnnotation.Actions.OnValidate.__n93eeec17e130dc796943fa91(page.hijt);
            }
            if (widgetAnnotation.Actions.OnClosePage != null)
            {
                widgetAnnotation.Actions.OnClosePage.__n93eeec17e130dc796943fa91(page.hijt);
            }
            if (widgetAnnotation.Actions.OnHidePage != null)
            {
                widgetAnnotation.Actions.OnHidePage.__n93eeec17e130dc796943fa91(page.hijt);
            }
            if (widgetAnnotation.Actions.OnLostFocus != null)
            {
                widgetAnnotation.Actions.OnLostFocus.__n93eeec17e130dc796943fa91(page.hijt);
            }
            if (widgetAnnotation.Actions.OnModifyCharacter != null)
            {
                widgetAnnotation.Actions.OnModifyCharacter.__n93eeec17e130dc796943fa91(page.hijt);
            }
            if (widgetAnnotation.Actions.OnOpenPage != null)
            {
                widgetAnnotation.Actions.OnOpenPage.__n93eeec17e130dc796943fa91(page.hijt);
            }
            if (widgetAnnotation.Actions.OnReceiveFocus != null)
            {
                widgetAnnotation.Actions.OnReceiveFocus.__n93eeec17e130dc796943fa91(page.hijt);
            }
            if (widgetAnnotation.Actions.OnShowPage != null)
            {
                widgetAnnotation.Actions.OnShowPage.__n93eeec17e130dc796943fa91(page.hijt);
            }
            if (widgetAnnotation.Actions.OnPressMouseBtn != null)
            {
                widgetAnnotation.Actions.OnPressMouseBtn.__n93eeec17e130dc796943fa91(page.hijt);
            }
            if (widgetAnnotation.Actions.OnReleaseMouseBtn != null)
            {
                widgetAnnotation.Actions.OnReleaseMouseBtn.__n93eeec17e130dc796943fa91(page.hijt);
            }
        }

        private sealed class AnnotationWrapperList : List<AnnotationEntry>
        {
            public int IndexOfAnnotation(Annotation annotation)
            {
                int index = -1;
                for (int i = 0; i < Count; i++)
                {
                    // Identity is tested by equal stream GetLength(). The first match wins, and -1
                    // means not found.
                    if (base[i].GetStream().GetLength() == annotation.hckn().GetLength())
                    {
                        index = i;
                        break;
                    }
                }
                return index;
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

        private sealed class AnnotationEntry
        {
            private IContentStream2 stream;

            private Annotation annotation;

            private Page page;

            /// <summary>
            /// The Annotation object is built from the stream only when GetAnnotation is first
            /// called.
            /// </summary>
            public AnnotationEntry(IContentStream2 stream, Page page)
            {
                this.stream = stream;
                this.page = page;
            }

            public AnnotationEntry(Annotation annotation, Page page)
            {
                this.annotation = annotation;
                this.page = page;
                stream = this.annotation.hckn();
            }

            public Annotation GetAnnotation()
            {
                if (annotation == null)
                {
                    // The built annotation is cached, so later calls return the same object.
                    annotation = Annotation.hcld(stream, page);
                }
                return annotation;
            }

            public IContentStream2 GetStream()
            {
                return stream;
            }
        }

        private sealed class AnnotationEnumerator : IEnumerator<Annotation>, IDisposable, IEnumerator
        {
            private readonly List<Annotation> annotations;

            private readonly Page page;

            private int position = -1;

            public AnnotationEnumerator(List<AnnotationEntry> entries, Page page)
            {
                annotations = new List<Annotation>();
                foreach (AnnotationEntry entry in entries)
                {
                    try
                    {
                        annotations.Add(entry.GetAnnotation());
                    }
                    catch (Exception)
                    {
                        // When page.hiki() is true, an entry whose annotation cannot be built is
                        // left out. The enumerator can then yield fewer than Count items.
                        if (!page.hiki())
                        {
                            throw;
                        }
                    }
                }
                this.page = page;
            }

            public bool MoveNext()
            {
                position++;
                return position < annotations.Count;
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
                    // Reading Current before MoveNext or after the end throws
                    // ArgumentOutOfRangeException from the list indexer.
                    return annotations[position];
                }
            }

            object IEnumerator.Current
            {
                get
                {
                    return Current;
                }
            }
        }
    }
}
