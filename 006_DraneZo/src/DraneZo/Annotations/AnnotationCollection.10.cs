using DraneZo.Vector;
using System.Collections;
using System.Collections.Generic;
using DraneZo.Annotations;

namespace DraneZo.Annotations
{
    /// <summary>
    /// Represents annotation of PDF page.
    /// </summary>
    public sealed class AnnotationCollection: ICollection<Annotation>
    {
        /// <summary>
        /// Entries are matched by the object id of their underlying node, not by reference, so two
        /// Annotation wrappers over the same node count as the same item.
        /// </summary>
        private class AnnotationEntryList : List<AnnotationEntry>
        {
            public int IndexOfAnnotation(Annotation annotation)
            {
                // Stays -1 when nothing matches; only the first match is returned.
                int n=-1;
                for(int i=0;i<Count;i++)
                {
                    if (this[i].GetAnnotationObject().GetObjectId() == annotation.GetShapeNode().GetObjectId())
                    {
                        n = i;
                        break;
                    }
                }
                return n;
            }
            public bool RemoveAnnotationEntry(Annotation annotation)
            {
                int n = IndexOfAnnotation(annotation);
                if(n!=-1)
                    this.RemoveAt(n);
                return n!=-1;
            }
        }

        private Page mPage;
        private AnnotationEntryList internalCollection;
        internal IPathSource pageNode;
        private readonly object syncRoot = new object();

        /// <summary>
        /// Mirrors the page's stored annotation array. Nodes with no document, or whose "AcroForm"
        /// entry has attributes with a snapshot other than "Annot", are left out, so Count can be
        /// lower than the stored array's length.
        /// </summary>
        internal AnnotationCollection(Page page)
        {
            internalCollection = new AnnotationEntryList();
            pageNode = page.mPdfPage;
            mPage = page;
            if(page.mPdfPage.GetContentBuilder().GetAnnots()!=null)
            foreach (IDomNode annot in pageNode.GetContentBuilder().GetAnnots())
            {
                if (annot.GetDocument() != null && IsAnnotationValid(annot.GetDocument()))
                    internalCollection.Add(new AnnotationEntry(DictionaryHelper.ConstructByType(annot, pageNode), page));
            }
        }

        /// <summary>
        /// The page may have no annotation array at all; this creates an empty one so the Add
        /// methods have somewhere to append.
        /// </summary>
        internal void EnsureAnnotationsArray()
        {
            if (pageNode.GetContentBuilder().GetAnnots() == null)
            {
                pageNode.GetContentBuilder().SetAnnots(new PdfArray((IPropertyNode)pageNode));
            }
        }

        #region ICollection<Annotation> Members

        /// <summary>
        /// Gets a value indicating whether access to AnnotationCollection is synchronized.
        /// </summary>
        public bool IsSynchronized
        {
            get { return false; }
        }
        /// <summary>
        /// Returns object thatcan be used to synchronize access to AnnotationCollection.
        /// </summary>
        public object SyncRoot
        {
            get { return syncRoot; }
        }
        /// <summary>
        /// Gets Annotations count.
        /// </summary>
        public int Count
        {
            get { return internalCollection.Count; }
        }

        /// <summary>
        /// Returns true if AnnotationCollection is read-only, otherwise false.
        /// </summary>
        public bool IsReadOnly
        {
            get { return false; }
        }

        /// <summary>
        /// Adds an annotation to collection identifying rotated area as bounds of the annotation.
        /// </summary>
        /// <param name="annotation"><see cref="DraneZo.Annotations.Annotation"/> to add.</param>
        /// <param name="considerRotation">Whether to consider rotated area as bounds of the annotation.</param>
        public void Add(Annotation annotation, bool considerRotation)
        {
            // Rotation is undone only when asked for and the page is actually rotated. The
            // rectangle is replaced on the passed annotation itself, before it is added.
            if(considerRotation && mPage.Rotate != Rotation.None)
            {
                Rectangle rect = mPage.RotationMatrix.Reverse().Transform(annotation.Rect);
                annotation.Rect = rect;
            }
            Add(annotation);
        }
        /// <summary>
        /// Adds an annotation to collection.
        /// </summary>
        /// <param name="annotation"><see cref="DraneZo.Annotations.Annotation"/> to add.</param>
        public void Add(Annotation annotation)
        {
            // Form-field widgets are refused here, except a type whose runtime name is exactly
            // "RadioButtonOptionFieldCollection". Renaming that type would make it fail this
            // check.
            if(annotation is WidgetAnnotation && annotation.GetType().Name != "RadioButtonOptionFieldCollection")
            {
                throw new System.ArgumentException("The object is annotation for form's field.");
            }
            EnsureAnnotationsArray();
            // An annotation owned by another document is cloned into this page's document. The
            // clone, not the passed object, is stored in both lists.
            if (annotation.GetShapeNode().GetOwner() != pageNode.GetOwner())
            {
                var clonePdfAnnotation = mPage.Document.GetObjectCloner().CloneObject((IDomNode)annotation.GetShapeNode()) as IShapeNode;
                // The "AcroForm" key is set to this page's node only when the source annotation
                // lacks it. A value already present is kept.
                if (!annotation.GetPropertyDictionary().ContainsKey("AcroForm"))
                    clonePdfAnnotation.GetDocument().SetValue("AcroForm", (IDomNode)mPage.mPdfPage);
                pageNode.GetContentBuilder().GetAnnots().Add((IDomNode)clonePdfAnnotation);

                internalCollection.Add(new AnnotationEntry(clonePdfAnnotation, mPage));
                return;
            }
            pageNode.GetContentBuilder().GetAnnots().Add((IDomNode)annotation.GetShapeNode());
            internalCollection.Add(new AnnotationEntry(annotation.GetShapeNode(), mPage));
        }

        /// <summary>
        /// Deletes the annotation at the specified position.
        /// </summary>
        /// <param name="index">One-based index of the annotation to delete.</param>
        public void Delete(int index)
        {
            // The index is one-based and refers to the in-memory list; the stored node is found by
            // object id. The range is checked against the stored array, and GetAnnotations checks
            // it again against Count.
            INodeList annots = pageNode.GetContentBuilder().GetAnnots();
            if (index < 1 || index > annots.GetCount())
                throw new System.ArgumentOutOfRangeException(nameof(index), "Index is out of range.");
            Annotation annotation = GetAnnotations(index);
            annotation.Cleanup();
            internalCollection.RemoveAt(index - 1);
            for (int i = 0; i < annots.GetCount(); ++i)
            {
                if (annots[i].GetRootNode() != null
                    && annots[i].GetRootNode().GetObjectId() == annotation.GetShapeNode().GetObjectId())
                {
                    annots.RemoveAt(i);
                    break;
                }
            }
        }

        /// <summary>
        /// Removes all Annotations.
        /// </summary>
        public void Delete()
        {
            // Cleans up each listed annotation, then empties the stored array. When the page has no
            // array, only the in-memory list is cleared.
            if (pageNode.GetContentBuilder().GetAnnots() != null)
            {
                for (int i = 1; i <= Count; i++)
                {
                    GetAnnotations(i).Cleanup();
                    if(GetAnnotations(i) is PDF3DAnnotation)
                        (GetAnnotations(i) as PDF3DAnnotation).ClearImagePreview();
                }
                while (pageNode.GetContentBuilder().GetAnnots().GetCount()>0)
                    pageNode.GetContentBuilder().GetAnnots().RemoveAt(0);
            }

            internalCollection.Clear();
        }
        /// <summary>
        /// One-based; 0 or anything above Count throws IndexOutOfRangeException.
        /// </summary>
        private Annotation GetAnnotations(int index)
        {
            if ((index <= 0) || (index > Count))
            throw new System.IndexOutOfRangeException("Out of range");
            return GetAnnotationInternal(index);
        }
        /// <summary>
        /// No range check; callers must pass 1..Count.
        /// </summary>
        internal Annotation GetAnnotationInternal(int index)
        {
            return internalCollection[index - 1].GetAnnotation();
        }
        /// <summary>
        /// Copies AnnotationCollection to a specified Array begining with specified index.
        /// </summary>
        /// <param name="array">Destination Array.</param>
        /// <param name="index">Specifies the position to begin writing to from in destination Array .</param>
        public void CopyTo(Annotation[] array, int index)
        {
            // Copies the enumerator's snapshot. The destination's length is not checked, so a
            // short array fails partway through SetValue.
            foreach (Annotation annotation in this)
            {
                array.SetValue(annotation, index++);
            }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return new AnnotationEnumerator(internalCollection, mPage);
        }
        /// <summary>
        /// Returns an enumerator that can iterate through the AnnotationCollection object.
        /// </summary>
        /// <returns>An IEnumerator for AnnotationCollection.</returns>
        public IEnumerator<Annotation> GetEnumerator()
        {
            return new AnnotationEnumerator(internalCollection, mPage);
            
        }

        private class AnnotationEnumerator : IEnumerator<Annotation>
        {
            private readonly List<Annotation> list;
            private readonly Page parentPage;

            /// <summary>
            /// Takes a snapshot when it is created, so later changes to the collection are not
            /// seen. An entry whose annotation cannot be built is skipped when
            /// page.CanThrowException() is true; otherwise the exception propagates.
            /// </summary>
            public AnnotationEnumerator(List<AnnotationEntry> annotations, Page page)
            {
                list = new List<Annotation>();
                foreach (AnnotationEntry annot in annotations)
                {
                    try
                    {
                        list.Add(annot.GetAnnotation());
                    }
                    catch(System.Exception)
                    {
                        if (!page.CanThrowException())
                            throw;
                    }
                }
                parentPage = page;
            }

            /// <summary>
            /// The index keeps growing past the end. Reading Current before the first MoveNext or
            /// after the last one throws from the List indexer.
            /// </summary>
            public bool MoveNext()
            {
                int n;
                n = index + 1;
                bool res = n < list.Count;
                index = n;
                return res;
            }

            public void Reset()
            {
                index = -1;
            }
            int index = -1;

            public Annotation Current
            {
                get { return list[index]; }
            }

            public void Dispose()
            {
            }

            object IEnumerator.Current
            {
                get { return Current; }
            }
        }
        /// <summary>
        /// Applies <see cref="DraneZo.Annotations.AnnotationSelector" /> Visitor object to each Annotation in collection.
        /// </summary>
        /// <param name="visitor"><see cref="DraneZo.Annotations.AnnotationSelector" /> Visitor object.</param>
        public void Accept(AnnotationSelector visitor)
        {
            // Null annotations in the snapshot are skipped rather than visited.
            if (Count > 0)
            {
                foreach (Annotation annot in this)
                {
                    if (annot != null)
                        annot.Accept(visitor);
                }
            }
        }
        /// <summary>
        /// Deletes the specified annotion from the page.
        /// </summary>
        /// <param name="annotation">The annotation to remove.</param>
        public void Delete(Annotation annotation)
        {
            // The in-memory entry is dropped first, whether or not the node is found in the stored
            // array. The stored array is then searched by object id, and items with no root node
            // are skipped.
            internalCollection.RemoveAnnotationEntry(annotation);
            int index = -1;
            if (pageNode.GetContentBuilder().GetAnnots() != null)
            {
                for (int i = 0; i < pageNode.GetContentBuilder().GetAnnots().GetCount(); ++i)
                {
                    if (pageNode.GetContentBuilder().GetAnnots()[i].GetRootNode() != null
                    && pageNode.GetContentBuilder().GetAnnots()[i].GetRootNode().GetObjectId()
                        == annotation.GetShapeNode().GetObjectId())
                    {
                        index = i;
                        break;
                    }
                }
                if (index != -1)
                    pageNode.GetContentBuilder().GetAnnots().RemoveAt(index);
                // Widgets are also removed from their parent field, but only when the page has an
                // annotation array.
                if (annotation is WidgetAnnotation)
                {
                    Forms.Field field = (annotation as WidgetAnnotation).Parent;
                    if (field != null)
                        field.Delete(annotation);
                }
            }
        }

        /// <summary>
        /// Removes all annotaions form Annotation collection.
        /// </summary>
        public void Clear()
        {
            Delete();
        }
        /// <summary>
        /// Determines whether specified annotation exists in collection.
        /// </summary>
        /// <param name="annotation">Annotation</param>
        /// <returns>True if specified annotation is exist in collection, otherwise false.</returns>
        public bool Contains(Annotation annotation)
        {
            // Uses the same object-id match as removal, so a wrapper over the same node counts as
            // contained.
            return internalCollection.IndexOfAnnotation(annotation) >= 0;
        }

        /// <summary>
        /// Removes specified annotation from collection.
        /// </summary>
        /// <param name="annotation">Annotation</param>
        /// <returns>True if specifed annotaiton removed, otherwise false.</returns>
        public bool Remove(Annotation annotation)
        {
            // Deletes only when the entry is in the in-memory list. An item present only in the
            // stored array returns false and stays in place.
            if(Contains(annotation))
            {
                Delete(annotation);
                return true;
            }
            return false;
        }
        /// <summary>
        /// Gets annotation at specified index.
        /// </summary>
        /// <param name="index">One-based index of the annotation.</param>
        /// <returns>The annotation at the specified index.</returns>
        public Annotation this[int index]
        {
            get
            {
                return GetAnnotations(index);
            }
        }
        /// <summary>
        /// Returns an Annotation (from the first one) based on the name.
        /// </summary>
        /// <param name="name">The name of Annotation to be searched.</param>
        /// <returns>Instance of Annotation or null if there is no suitable annotation.</returns>
        public Annotation FindByName(string name)
        {
            Annotation result = null;
            // Returns the first match in page order. Uses string ==, so a null name matches the
            // first annotation whose Name is null.
            for (int i = 1; i <= Count; i++)
            {
                var annot = GetAnnotationInternal(i);
                if (annot.Name == name)
                {
                    result = annot;
                    break;
                }
            }
            return result;
        }


        #endregion

        /// <summary>
        /// Builds every annotation, detaches its actions from this page, then calls EnsurePage on
        /// it.
        /// </summary>
        internal void DetachAnnotations()
        {
            for (var i = 1; i <= Count; i++)
            {
                var annot = GetAnnotationInternal(i);
                EnsureAnnotationActions(annot);
                annot.EnsurePage();
            }
        }

        /// <summary>
        /// Covers the generic Actions list, then a widget's OnActivated and its event actions, then
        /// a link's single Action.
        /// </summary>
        private void EnsureAnnotationActions(Annotation annot)
        {
            foreach (var action in annot.Actions)
            {
                if (action != null)
                    action.Detach(mPage.mPdfPage);
            }

            var widget = annot as WidgetAnnotation;
            if (widget != null)
            {
                if (widget.OnActivated != null)
                    widget.OnActivated.Detach(mPage.mPdfPage);
            }

            if (widget != null)
                EnsureAnnotationActions(widget);

            var link = annot as LinkAnnotation;
            if (link != null)
            {
                if (link.Action != null)
                    link.Action.Detach(mPage.mPdfPage);
            }
        }

        /// <summary>
        /// Detaches all fourteen event slots of AnnotationActionCollection. A slot added there must
        /// be added here too, or it stays attached to the page.
        /// </summary>
        private void EnsureAnnotationActions(WidgetAnnotation widget)
        {
            if (widget.Actions.OnCalculate != null)
                widget.Actions.OnCalculate.Detach(mPage.mPdfPage);

            if (widget.Actions.OnEnter != null)
                widget.Actions.OnEnter.Detach(mPage.mPdfPage);

            if (widget.Actions.OnExit != null)
                widget.Actions.OnExit.Detach(mPage.mPdfPage);

            if (widget.Actions.OnFormat != null)
                widget.Actions.OnFormat.Detach(mPage.mPdfPage);

            if (widget.Actions.OnValidate != null)
                widget.Actions.OnValidate.Detach(mPage.mPdfPage);


            if (widget.Actions.OnClosePage != null)
                widget.Actions.OnClosePage.Detach(mPage.mPdfPage);


            if (widget.Actions.OnHidePage != null)
                widget.Actions.OnHidePage.Detach(mPage.mPdfPage);


            if (widget.Actions.OnLostFocus != null)
                widget.Actions.OnLostFocus.Detach(mPage.mPdfPage);


            if (widget.Actions.OnModifyCharacter != null)
                widget.Actions.OnModifyCharacter.Detach(mPage.mPdfPage);


            if (widget.Actions.OnOpenPage != null)
                widget.Actions.OnOpenPage.Detach(mPage.mPdfPage);


            if (widget.Actions.OnReceiveFocus != null)
                widget.Actions.OnReceiveFocus.Detach(mPage.mPdfPage);


            if (widget.Actions.OnShowPage != null)
                widget.Actions.OnShowPage.Detach(mPage.mPdfPage);

            if (widget.Actions.OnPressMouseBtn != null)
                widget.Actions.OnPressMouseBtn.Detach(mPage.mPdfPage);

            if (widget.Actions.OnReleaseMouseBtn != null)
                widget.Actions.OnReleaseMouseBtn.Detach(mPage.mPdfPage);
        }

        /// <summary>
        /// A null dictionary is invalid. An "AcroForm" entry makes the item invalid only when it
        /// has attributes and their snapshot is not "Annot".
        /// </summary>
        private bool IsAnnotationValid(IPropertyDictionary dict)
        {
            if (dict == null)
                return false;
            if (dict.ContainsKey("AcroForm") &&
                dict["AcroForm"].GetAttributes() != null && dict["AcroForm"].GetAttributes().GetSnapshot() != "Annot")
                return false;
            return true;
        }

        /// <summary>
        /// Holds the raw node and builds the Annotation wrapper lazily, on first request, then
        /// reuses that same instance.
        /// </summary>
        private class AnnotationEntry
        {
            private IShapeNode mBase; 
            private Annotation mAnnot; 
            private Page mPage;

            public AnnotationEntry(IShapeNode itemBase, Page page)
            {
                this.mBase = itemBase;
                this.mPage = page;
            }

            public AnnotationEntry(Annotation annot, Page page)
            {
                this.mAnnot = annot;
                this.mPage = page;
                this.mBase = mAnnot.GetShapeNode();
            }

            /// <summary>
            /// Creation is deferred so that an item which cannot be built fails only when it is
            /// first accessed.
            /// </summary>
            public Annotation GetAnnotation()
            {
                if (mAnnot == null)
                    mAnnot = Annotation.Create(mBase, mPage);
                return mAnnot;
            }

            public IShapeNode GetAnnotationObject()
            {
                return mBase;
            }
        }
    }
}
