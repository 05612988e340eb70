namespace DraneZo.Annotations
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using DraneZo.Forms;

    /// <summary>
    /// Class representing collection of Annotation objects.
    /// </summary>
    /// <remarks>
    /// <para>
    /// Methods <see cref="AnnotationCollection.Add(Annotation)"/> and <see cref="AnnotationCollection.Delete(Annotation)"/> 
    /// of the collection are intended for adding(removing) newly-created annotatons.
    /// </para>
    /// <para>
    /// All standard operations for collection manipulation described at <see cref="ICollection"/> are available.
    /// <c>foreach</c> statement can be used to get or remove annonations.
    /// Collection also provides an access to annotation elements by index.
    /// </para>
    /// </remarks>
    /// <example><para>The following example demonstrates the structure of Annotation format in PDF file.</para>
    /// <code>
    /// // Create document and add two new pages
    /// Document doc = new Document();
    /// Page page1 = doc.Pages.Add();
    /// Page page2 = doc.Pages.Add();
    /// // Create text annotation
    /// Annotation annotation = new TextAnnotation(page1, new Rectangle(100, 500, 600, 700, true));
    /// // Add annotation to first page of the document
    /// page1.Annotations.Add(annotation);
    /// // Add annotation to second page of the document
    /// page2.Annotations.Add(annotation);
    /// // Remove annotation from first page of document
    /// page1.Annotations.Delete(annotation);
    /// </code>
    /// </example> 
    public sealed class AnnotationCollection : ICollection<Annotation>
    {
        /// <summary>
        /// Handed out through SyncRoot for callers to lock on. The collection itself never locks
        /// it.
        /// </summary>
        private readonly object _syncRoot = new object();
        private Page _page;
        /// <summary>
        /// One entry per annotation, in the same order as the page's annotation array. Count, the
        /// indexer and enumeration all read this list, not the array.
        /// </summary>
        private EntryList _annotationsList = new EntryList();
        internal IBoundValue pageNode;

        /// <summary>
        /// Takes only dictionary items that pass IsAnnotationDictionary. A page with no array gives
        /// an empty collection. Annotation objects are not built here; each entry builds its own on
        /// first access.
        /// </summary>
        internal AnnotationCollection(Page page)
        {
            pageNode = page.PageBase;
            _page = page;

            if (page.PageBase.GetSource().GetTarget() != null)
            {
                foreach (PdfObject pdfObject in pageNode.GetSource().GetTarget())
                {
                    if (pdfObject.ToDictionary() != null && IsAnnotationDictionary(pdfObject.ToDictionary()))
                    {
                        _annotationsList.Add(new AnnotationEntry(NumberComparer.GetIndirectObject(pdfObject, pageNode), _page));
                    }
                }
            }
        }

        /// <summary>
        /// Creates the page's annotation array on demand. Add relies on it, because it appends to
        /// the array without a null check.
        /// </summary>
        internal void EnsureAnnotationArray()
        {
            if (pageNode.GetSource().GetTarget() == null)
            {
                pageNode.GetSource().SetTarget(new OperandListBuilder((IDocumentNode3)pageNode));
            }
        }
    
        /// <summary>
        /// Gets a value indicating whether access to the Annotation is synchronized (thread safe). 
        /// </summary>
        public bool IsSynchronized
        {
            get { return false; }
        }

        /// <summary>
        /// Gets an object that can be used to synchronize access to the Annotation.
        /// </summary>
        public object SyncRoot
        {
            get { return _syncRoot; }
        }

        /// <summary>
        /// Gets the number of annotations contained in the AnnotationCollection.
        /// </summary>
        public int Count
        {
            get { return _annotationsList.Count; }
        }

        /// <summary>
        /// Gets a value indicating whether collection is read-only.
        /// </summary>
        public bool IsReadOnly
        {
            get { return false; }
        }

        /// <summary>
        /// Rejects null. Otherwise a dictionary is refused only when it has the checked key, its
        /// value is a name, and that name's owner differs from the expected string. A missing key
        /// or a non-name value still counts as an annotation.
        /// </summary>
        private bool IsAnnotationDictionary(IAttributeMap4 pdfDictionary)
        {
            if (pdfDictionary == null)
            {
                return false;
            }

            if (pdfDictionary.ContainsKey(StringTable.GetString(-566623964)))
            {
                if (pdfDictionary[StringTable.GetString(-566623964)].ToName() != null)
                {
                    if (pdfDictionary[StringTable.GetString(-566623964)].ToName().GetOwner() != StringTable.GetString(-567089231))
                    {
                        return false;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Adds an anotation to the collection. 
        /// If the annotated pdf file has different rotation with an annotation being added, 
        /// rotation of an annotation will be matched to the generated page rotation.
        /// </summary>
        /// <param name="annotation">An annotation added to the collection.</param>
        /// <param name="considerRotation">A value indicating whether the rotation of an annotation needs to be matched to the page rotation.</param>
        public void Add(Annotation annotation, bool considerRotation)
        {
            // When considerRotation is set and the page is rotated, the caller's annotation.Rect
            // is overwritten with the rectangle mapped through the reverse of the page rotation
            // matrix. At Rotate 0 the rectangle is left as given.
            if (considerRotation)
            {
                if (this._page.Rotate != 0)
                {
                    annotation.Rect = this._page.RotationMatrix.Reverse().Transform(annotation.Rect);
                }
            }

            Add(annotation);
        }

        /// <summary>
        /// Adds an anotation to the collection. 
        /// </summary>
        /// <param name="annotation">An annotation added to the collection.</param>
        /// <example>In the following example, a new text annotation object will be added to a document.
        /// <code>
        /// [C#]
        /// Document pdfDocument = new Document();
        /// Page page = pdfDocument.Pages.Add();
        /// TextAnnotation annotation = new TextAnnotation(page, new Rectangle(100, 500, 600, 700, true));
        /// page.Annotations.Add(annotation);
        /// pdfDocument.Save(dataDir + "result.pdf");
        /// </code>
        /// </example> 
        public void Add(Annotation annotation)
        {
            // Widget annotations are accepted only when their runtime type name matches one
            // specific string. Any other widget type, subclasses included, throws
            // ArgumentException.
            if (annotation is WidgetAnnotation && annotation.GetType().Name != StringTable.GetString(-567088988))
            {
                throw new System.ArgumentException(StringTable.GetString(-567088973));
            }

            EnsureAnnotationArray();

            // The options differ when the annotation was built against another node context, as
            // when one annotation is added to two pages. In that case the document copier makes a
            // copy, and the page array and entry hold that copy, not the caller's object.
            if (annotation.GetContentNode().GetOptions() != pageNode.GetOptions())
            {
                IContentNode annotationDict = _page._docBase.GetCopier().Copy((PdfObject)annotation.GetContentNode()) as IContentNode;

                // If the original carries this entry, the copy's value is replaced with this
                // page's node. The copy then refers to the page it now belongs to.
                if (annotation.GetAnnotationDictionary().ContainsKey(StringTable.GetString(-566621893)))
                {
                    annotationDict.ToDictionary().Put(StringTable.GetString(-566621893), (PdfObject)_page.PageBase);
                }

                pageNode.GetSource().GetTarget().Add((PdfObject)annotationDict);
                _annotationsList.Add(new AnnotationEntry(annotationDict, _page));
            }
            else
            {
                pageNode.GetSource().GetTarget().Add((PdfObject)annotation.GetContentNode());
                _annotationsList.Add(new AnnotationEntry(annotation.GetContentNode(), _page));
            }
        }

        /// <summary>
        /// Deletes an annotation with the specified index.
        /// </summary>
        public void Delete(int index)
        {
            // The index is 1-based and is checked against the page array, not against Count. The
            // annotation's own Delete runs while it is still reachable at that index, and then
            // slot index - 1 is removed.
            IItemList annots = pageNode.GetSource().GetTarget();

            if (index < 1 || index > annots.GetCount())
            {
                throw new ArgumentOutOfRangeException(StringTable.GetString(-567088366), StringTable.GetString(-567088347));
            }

            this[index].Delete();
            annots.Delete(index - 1);
            _annotationsList.RemoveAt(index - 1);
        }

        /// <summary>
        /// Deletes all annotations in the collecions.
        /// </summary>
        public void Delete()
        {
            // If the array is absent, only the entry list is emptied.
            if (pageNode.GetSource().GetTarget() != null)
            {
                // remove all annotation's indirect dictionaries from page 
                while (pageNode.GetSource().GetTarget().GetCount() > 0)
                {
                    if (Count > 0)
                    {
                        this[1].Delete();
                        if (this[1] is DraneZo.Annotations.PDF3DAnnotation)
                        {
                            ((DraneZo.Annotations.PDF3DAnnotation)this[1]).ClearImagePreview();
                        }
                        _annotationsList.RemoveAt(0);
                    }
                    // The indexer is 1-based and the array is 0-based, so this[1] and slot 0 refer
                    // to the first position.
                    pageNode.GetSource().GetTarget().Delete(0);
                }
            }

            _annotationsList.Clear();
        }

        /// <summary>
        /// 1-based. 0, negative numbers and values above Count throw IndexOutOfRangeException.
        /// Delete(int) throws ArgumentOutOfRangeException instead.
        /// </summary>
        private Annotation GetAnnotation(int index)
        {
            if (index <= 0 || index > Count)
            {
                throw new IndexOutOfRangeException(StringTable.GetString(-567088311));
            }

            return LoadAnnotation(index);
        }

        /// <summary>
        /// No range check. The caller must pass 1..Count. The annotation is built once per entry
        /// and then reused.
        /// </summary>
        internal Annotation LoadAnnotation(int number)
        {
            return _annotationsList[number - 1].GetAnnotation();
        }

        /// <summary>
        /// Copies the collection's elements to an existing one-dimensional Array, starting at the specified array index.
        /// </summary>
        /// <param name="array">The one-dimensional Array that is the destination of the elements copied 
        /// from collection. The Array must have zero-based indexing.</param>
        /// <param name="index">The zero-based index in array at which copying begins.</param>
        public void CopyTo(Annotation[] array, int index)
        {
            Annotation annotation = null;

            // Copies in enumeration order. Any bounds failure comes from the array itself.
            foreach (Annotation annot in this)
            {
                annotation = annot;
                array.SetValue(annotation, index++);
            }
        }

        /// <summary>
        /// Returns an enumerator that iterates through the AnnotationCollection.
        /// </summary>
        /// <returns>An AnnotationEnumerator for the entire AnnotationCollection.</returns>
        IEnumerator IEnumerable.GetEnumerator()
        {
            // The enumerator works on a list built when it is created. Adding or removing
            // annotations during foreach does not disturb an iteration already running.
            return new Enumerator2(_annotationsList, _page);
        }

        /// <summary>
        /// Returns an enumerator that iterates through the AnnotationCollection.
        /// </summary>
        /// <returns>An Annotation for the entire AnnotationCollection.</returns>
        public IEnumerator<Annotation> GetEnumerator()
        {
            return new Enumerator2(_annotationsList, _page);
        }

        /// <summary>
        /// Accepts specified visitor.
        /// </summary>
        /// <param name="visitor">The AnnotationSelector visitor.</param>
        public void Accept(AnnotationSelector visitor)
        {
            // Entries that came back null are skipped.
            if (Count > 0)
            {
                Annotation annotation = null;

                foreach (Annotation annot in this)
                {
                    annotation = annot;
                    if (annotation != null)
                    {
                        annotation.Accept(visitor);
                    }
                }
            }
        }

        /// <summary>
        /// Removes the specified annotation from the collection.
        /// </summary>
        /// <param name="annotation">An Annotation to remove.</param>
        /// <example>This example shows how to use the Annotation.Delete. 
        /// The example takes all the annotations within the PDF, and deletes 
        /// to remove all annotations within the PDF with Annotation.Delete.
        /// <code>
        /// [C#]
        /// // open document
        /// Document document = new Document(dataDir + "Annotations.pdf");
        /// 
        /// // take first page of the document
        /// Page page = document.Pages[1];
        /// 
        /// // take annotations from the collection
        /// AnnotationCollection annotations = page.Annotations;
        /// 
        /// // delete all annotations
        /// for (int i = annotations.Count; i >= 1; i--)
        /// {
        /// annotations.Delete(i);
        /// }
        /// 
        /// // save updated document
        /// document.Save(dataDir + "result.pdf");
        /// </code>
        /// </example>
        public void Delete(Annotation annotation)
        {
            // Entries are matched by object index number, not by reference. The entry list is
            // updated even when the page has no array.
            _annotationsList.RemoveAnnotation(annotation);

            if (pageNode.GetSource().GetTarget() != null)
            {
                int index = -1;

                // Only indirect references in the array can match, and only the first match is
                // removed. A directly embedded dictionary stays in the array.
                for (int i = 0; i < pageNode.GetSource().GetTarget().GetCount(); i++)
                {
                    if (pageNode.GetSource().GetTarget()[i].ToIndirectReference() != null && pageNode.GetSource().GetTarget()[i].ToIndirectReference().GetIndex() ==
                        annotation.GetContentNode().GetIndex())
                    {
                        index = i;
                        break;
                    }
                }

                if (index != -1)
                {
                    pageNode.GetSource().GetTarget().Delete(index);
                }

                // A widget is also detached from its parent field, so the field no longer lists
                // it. This happens only when the page array exists.
                var w = annotation as WidgetAnnotation;
                if (w != null)
                {
                    Field field = w.Parent;
                    if (field != null)
                    {
                        field.RemoveWidget(annotation);
                    }
                }
            }
        }

        /// <summary>
        /// Removes all annotation from the PDF document.
        /// </summary>
        public void Clear()
        {
            Delete();
        }

        /// <summary>
        /// Determines whether the collection contains a specific annotation.
        /// </summary>
        /// <param name="annotation">An annotation in the collection. </param>
        /// <returns>true if the annotation is found in the collection; otherwise, false.</returns>
        public bool Contains(Annotation annotation)
        {
            // Matches on object index number, so a different Annotation object over the same
            // dictionary counts as contained.
            return _annotationsList.IndexOfAnnotation(annotation) >= 0;
        }

        /// <summary>
        /// Removes the specified annotation from the collection.
        /// </summary>
        /// <param name="annotation">An Annotation to remove.</param>
        /// <returns>true if the item is successfully removed; otherwise, false. Method also returns false if item was not found.</returns>
        /// <example>This example shows how to use the Annotation.Delete. 
        /// The example takes all the annotations within the PDF, and deletes 
        /// to remove all annotations within the PDF with Annotation.Delete.
        /// <code>
        /// [C#]
        /// // open document
        /// Document document = new Document(dataDir + "Annotations.pdf");
        /// 
        /// // take first page of the document
        /// Page page = document.Pages[1];
        /// 
        /// // take annotations from the collection
        /// AnnotationCollection annotations = page.Annotations;
        /// 
        /// // delete all annotations
        /// for (int i = annotations.Count; i >= 1; i--)
        /// {
        /// annotations.Delete(i);
        /// }
        /// 
        /// // save updated document
        /// document.Save(dataDir + "result.pdf");
        /// </code>
        /// </example>
        public bool Remove(Annotation annotation)
        {
            // An annotation that is not found leaves the page array and any field untouched.
            if (Contains(annotation))
            {
                Delete(annotation);
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Gets the Annotation with the specified index.
        /// </summary>
        ///   <param name="index">The index of annotation.</param>
        /// <value>Annotation.</value>
        public Annotation this[int index]
        {
            get { return GetAnnotation(index); }
        }

        /// <summary>
        /// Finds an annotation with the specified name
        /// </summary>
        /// <param name="name">The name of an annotation.</param>
        /// <returns>An annotation with the specified name.</returns>
        public Annotation FindByName(string name)
        {
            // Returns the first annotation whose Name equals name by ordinal string comparison, or
            // null if there is none. Annotations are built as the search passes them.
            Annotation annot = null;
            for (int i = 1; i <= Count; i++)
            {
                Annotation annotation = LoadAnnotation(i);
                if (annotation.Name == name)
                {
                    annot = annotation;
                    break;
                }
            }

            return annot;
        }

        /// <summary>
        /// For every annotation, action parameters are refreshed from their JavaScript against this
        /// page's node, and then Save is called so the results are written back.
        /// </summary>
        internal void AttachAllActions()
        {
            for (int i = 1; i <= Count; i++)
            {
                Annotation annotation = LoadAnnotation(i);
                UpdateActionFields(annotation);
                annotation.Save();
            }
        }

        private void UpdateActionFields(Annotation annotation)
        {
            // Null slots in Actions are skipped.
            foreach (PdfAction action in annotation.Actions)
            {
                if (action != null)
                {
                    action.SetActionParamsFromJavaScript(_page.PageBase);
                }
            }

            // OnActivated and the per-event actions belong to widgets only, and a link's single
            // Action to links only. Each null action is skipped.
            WidgetAnnotation widget = annotation as WidgetAnnotation;
            if (widget != null && widget.OnActivated != null)
            {
                widget.OnActivated.SetActionParamsFromJavaScript(_page.PageBase);
            }

            if (widget != null)
            {
                UpdateActionsProperties(widget);
            }

            LinkAnnotation link = annotation as LinkAnnotation;
            if (link != null && link.Action != null)
            {
                link.Action.SetActionParamsFromJavaScript(_page.PageBase);
            }
        }

        /// <summary>
        /// Refreshes each of the fourteen event properties that is set. A new event property must
        /// be added here as well.
        /// </summary>
        private void UpdateActionsProperties(WidgetAnnotation widget)
        {
            if (widget.Actions.OnCalculate != null)
            {
                widget.Actions.OnCalculate.SetActionParamsFromJavaScript(this._page.PageBase);
            }
            if (widget.Actions.OnEnter != null)
            {
                widget.Actions.OnEnter.SetActionParamsFromJavaScript(_page.PageBase);
            }
            if (widget.Actions.OnExit != null)
            {
                widget.Actions.OnExit.SetActionParamsFromJavaScript(_page.PageBase);
            }
            if (widget.Actions.OnFormat != null)
            {
                widget.Actions.OnFormat.SetActionParamsFromJavaScript(_page.PageBase);
            }
            if (widget.Actions.OnValidate != null)
            {
                widget.Actions.OnValidate.SetActionParamsFromJavaScript(_page.PageBase);
            }
            if (widget.Actions.OnClosePage != null)
            {
                widget.Actions.OnClosePage.SetActionParamsFromJavaScript(_page.PageBase);
            }
            if (widget.Actions.OnHidePage != null)
            {
                widget.Actions.OnHidePage.SetActionParamsFromJavaScript(_page.PageBase);
            }
            if (widget.Actions.OnLostFocus != null)
            {
                widget.Actions.OnLostFocus.SetActionParamsFromJavaScript(_page.PageBase);
            }
            if (widget.Actions.OnModifyCharacter != null)
            {
                widget.Actions.OnModifyCharacter.SetActionParamsFromJavaScript(_page.PageBase);
            }
            if (widget.Actions.OnOpenPage != null)
            {
                widget.Actions.OnOpenPage.SetActionParamsFromJavaScript(_page.PageBase);
            }
            if (widget.Actions.OnReceiveFocus != null)
            {
                widget.Actions.OnReceiveFocus.SetActionParamsFromJavaScript(_page.PageBase);
            }
            if (widget.Actions.OnShowPage != null)
            {
                widget.Actions.OnShowPage.SetActionParamsFromJavaScript(_page.PageBase);
            }
            if (widget.Actions.OnPressMouseBtn != null)
            {
                widget.Actions.OnPressMouseBtn.SetActionParamsFromJavaScript(_page.PageBase);
            }
            if (widget.Actions.OnReleaseMouseBtn != null)
            {
                widget.Actions.OnReleaseMouseBtn.SetActionParamsFromJavaScript(_page.PageBase);
            }
        }
    

        /// <summary>
        /// Enumerate list of annotations.
        /// </summary>
        private sealed class Enumerator2 : IEnumerator<Annotation>
        {
            private readonly List<Annotation> _annotationList;
            private readonly Page _parentPage;
            private int _currentAnnotationIndex = -1;

            /// <summary>
            /// Builds every annotation up front. A failure is rethrown unless the page is in its
            /// fixing process. In that case the failing entry is left out, so the enumeration can
            /// yield fewer items than Count.
            /// </summary>
            public Enumerator2(List<AnnotationEntry> annotationList, Page parentPage)
            {
                _annotationList = new List<Annotation>();

                foreach (AnnotationEntry annotation in annotationList)
                {
                    try
                    {
                        _annotationList.Add(annotation.GetAnnotation());
                    }
                    catch (Exception)
                    {
                        if (!parentPage.IsInFixingProcess())
                        {
                            throw;
                        }
                    }
                }

                _parentPage = parentPage;
            }

            public bool MoveNext()
            {
                // The index keeps advancing past the end, and Reset returns it to -1.
                int index = _currentAnnotationIndex + 1;
                _currentAnnotationIndex = index;
                return index < _annotationList.Count;
            }

            public void Reset()
            {
                _currentAnnotationIndex = -1;
            }

            public void Dispose()
            {
            }

            public Annotation Current
            {
                // Reading this before the first MoveNext or after the last one throws from the
                // List indexer.
                get { return _annotationList[_currentAnnotationIndex]; }
            }

            object IEnumerator.Current
            {
                get { return Current; }
            }
        }

        private sealed class EntryList : List<AnnotationEntry>
        {
            /// <summary>
            /// Returns the zero-based index of the specified annotation.
            /// </summary>
            /// <param name="annotation">An annotation to search IndexOf.</param>
            /// <returns>The zero-based index of item within the list if item is found; otherwise, -1.</returns>
            public int IndexOfAnnotation(Annotation annotation)
            {
                int index = -1;

                for (int i = 0; i < this.Count; i++)
                {
                    // Equality is by index number. Two entries with the same index cannot be told
                    // apart, and the first one wins.
                    if (this[i].GetDictionary().GetIndex() ==
                        annotation.GetContentNode().GetIndex())
                    {
                        index = i;
                        break;
                    }
                }

                return index;
            }

            /// <summary>
            /// Removes the specified annotation from the list.
            /// </summary>
            /// <param name="annotation">An annotation to remove.</param>
            /// <returns>True if annotation is found and removed.</returns>
            public bool RemoveAnnotation(Annotation annotation)
            {
                int index = IndexOfAnnotation(annotation);
                if (index != -1)
                {
                    this.RemoveAt(index);
                }

                return index != -1;
            }
        }

        /// <summary>
        /// Holds either a dictionary, whose annotation is created lazily, or an annotation together
        /// with its dictionary.
        /// </summary>
        private sealed class AnnotationEntry
        {
            private IContentNode _pdfDictionary;
            private Annotation _annotation;
            private Page _parentPage;

            public AnnotationEntry(IContentNode pdfDictionary, Page parentPage)
            {
                this._pdfDictionary = pdfDictionary;
                this._parentPage = parentPage;
            }

            public AnnotationEntry(Annotation annotation, Page parentPage)
            {
                this._annotation = annotation;
                this._parentPage = parentPage;
                this._pdfDictionary = _annotation.GetContentNode();
            }

            public Annotation GetAnnotation()
            {
                if (this._annotation == null)
                {
                    // Created once and cached, so repeated indexer calls return the same object
                    // and edits to it persist.
                    this._annotation = Annotation.CreateAnnotation(this._pdfDictionary, this._parentPage);
                }

                return this._annotation;
            }

            public IContentNode GetDictionary()
            {
                return this._pdfDictionary;
            }
        }
    }
}
