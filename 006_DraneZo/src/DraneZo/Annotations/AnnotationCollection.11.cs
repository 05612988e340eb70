/*
 * Keeps a page's annotations as a list of lazily built wrappers next to the anchor list of the
 * page's document model, and updates both on add and delete. The constructor walks the anchor list
 * once and wraps the entries that pass the dictionary check. An Annotation object is built from
 * its node only when first requested. Add brings nodes from other documents in by copying them,
 * then appends to both lists. The Delete overloads remove from both lists. Wrappers are matched to
 * nodes by comparing GetDepth values, and enumerators work on a snapshot taken when they are
 * created.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DraneZo.Forms;

namespace DraneZo.Annotations
{
    /// <summary>
    /// Represents annotation's collection.
    /// </summary>
    public sealed class AnnotationCollection : ICollection<Annotation>
    {
        /// <summary>
        /// Only handed out through SyncRoot; no member of this class locks on it, which matches
        /// IsSynchronized returning false.
        /// </summary>
        private readonly object _syncRoot = new object();
        private readonly Page _page;
        private readonly AnnotationList m_annotList;
        /// <summary>
        /// The page's node; every access to the anchor list goes through its document model.
        /// </summary>
        internal IImageNode pageContext;

        /// <summary>
        /// Wrappers are added in anchor order, but entries rejected by
        /// IsContributeToAnnotationCollection get no wrapper, so the wrapper count can be smaller
        /// than the anchor count.
        /// </summary>
        internal AnnotationCollection(Page page_)
        {
            m_annotList = new AnnotationList();
            pageContext = page_.PageNode;
            _page = page_;
            if (page_.PageNode.GetDocumentModel().GetAnchor() != null)
            {
                foreach (IDocumentNode3 annotNode in pageContext.GetDocumentModel().GetAnchor())
                {
                    if (annotNode.GetDictionary() != null && IsContributeToAnnotationCollection(annotNode.GetDictionary()))
                    {
                        m_annotList.Add(new AnnotationItem(AnnotationFactory.CreateFromPDFObject(annotNode, pageContext), page_));
                    }
                }
            }
        }

        /// <summary>
        /// Creates an empty PdfArray owned by the page node when the document model has no anchor
        /// yet, so Add can append without a null check.
        /// </summary>
        internal void EnsureAnnotationsArray()
        {
            if (pageContext.GetDocumentModel().GetAnchor() == null)
                pageContext.GetDocumentModel().SetAnchor(new PdfArray((IChildCollection)this.pageContext));
        }

        /// <summary>
        /// Returns false for a null dictionary, or when a fixed key is present and holds a name
        /// that differs from a fixed name. It returns true when the key is missing or its value is
        /// not a name.
        /// </summary>
        private bool IsContributeToAnnotationCollection(IPdfDictionary dictionary)
        {
            if (dictionary == null)
                return false;

            if (dictionary.ContainsKey(ResourceStrings.GetString(643887610))
                && dictionary[ResourceStrings.GetString(643887610)].GetNameNode() != null
                && dictionary[ResourceStrings.GetString(643887610)].GetNameNode().GetNode() != ResourceStrings.GetString(644359400))
                return false;

            return true;
        }

        /// <summary>
        /// Gets a value indicating whether the collection is thread safe.
        /// </summary>
        public bool IsSynchronized => false;

        /// <summary>
        /// Gets an object that can be used to lock the collection.
        /// </summary>
        public object SyncRoot => _syncRoot;

        /// <summary>
        /// Gets a value indicating whether the collection is read only.
        /// </summary>
        public bool IsReadOnly => false;

        /// <summary>
        /// Add annotation.
        /// </summary>
        /// <param name="annotation">Annotation to add.</param>
        /// <param name="considerRotation">If true, annotation should be rotated with page rotation.</param>
        /// <remarks>Annotation should belong to the same document.</remarks>
        public void Add(Annotation annotation, bool considerRotation)
        {
            // The rectangle is changed only when the caller asks for it and the page is rotated.
            // It is replaced by its image under the reversed page rotation matrix before the plain
            // Add runs.
            if (considerRotation && _page.Rotate != Rotation.None)
            {
                Rectangle newRect = _page.RotationMatrix.Reverse().Transform(annotation.Rect);
                annotation.Rect = newRect;
            }

            Add(annotation);
        }

        /// <summary>
        /// Add annotation.
        /// </summary>
        /// <param name="annotation">Annotation to add.</param>
        /// <remarks>Annotation should belong to the same document.</remarks>
        public void Add(Annotation annotation)
        {
            // A WidgetAnnotation is accepted only when its runtime type's simple name equals a
            // fixed name, so other widget subclasses throw ArgumentException here, before the
            // anchor list is created.
            if (annotation is WidgetAnnotation && annotation.GetType().Name != ResourceStrings.GetString(644359054))
                throw new ArgumentException(ResourceStrings.GetString(644359093));

            this.EnsureAnnotationsArray();
            ITreeNode2 pObj;

            // Documents are compared by reference. A node from another document is copied into
            // this page's document by the copy orchestrator. If the source dictionary has a fixed
            // key, the copy gets an entry under that key pointing at this page node.
            if ((object)annotation.GetPdfObject().GetDocument() != (object)pageContext.GetDocument())
            {
                pObj = _page.EngineDocument.GetCopyOrchestrator().CopyObject((IDocumentNode3)annotation.GetPdfObject()) as ITreeNode2;

                if (annotation.GetDictionary().ContainsKey(ResourceStrings.GetString(643884569)))
                    pObj.GetDictionary().Add(ResourceStrings.GetString(643884569), (IDocumentNode3)_page.PageNode);
            }
            else
                pObj = annotation.GetPdfObject();

            // The node is appended to the anchor list first and then to the wrapper list, so both
            // grow at the end. The wrapper is built from the node, so the indexer later returns an
            // annotation created from that node rather than the instance passed in.
            pageContext.GetDocumentModel().GetAnchor().Add((IDocumentNode3)pObj);

            this.m_annotList.Add(new AnnotationItem(pObj, _page));
        }

        /// <summary>
        /// Deletes the annotation by its index.
        /// </summary>
        /// <param name="index">Annotation index, starting from 1.</param>
        public void Delete(int index)
        {
            // The index is 1-based and is first checked against the anchor count; GetAnnotation
            // then checks it against the wrapper count. For index 1, the annotation's own Delete
            // runs, anchor entry 0 is removed, and then the wrapper is removed by depth match.
            var e = this.pageContext.GetDocumentModel().GetAnchor();
            if (e == null || index < 1 || index > e.GetCount())
                throw new System.ArgumentOutOfRangeException(ResourceStrings.GetString(644358164), ResourceStrings.GetString(644358159));

            var deleted = this.GetAnnotation(index);
            deleted.Delete();
            e.RemoveAt(index - 1);
            this.m_annotList.RemoveAnnotation(deleted);
        }


        /// <summary>
        /// Deletes all annotations.
        /// </summary>
        public void Delete()
        {
            // Always removes the first anchor entry until the list is empty. A wrapper is removed
            // only while wrappers remain, so anchor entries that never had a wrapper are still
            // removed.
            if (this.pageContext.GetDocumentModel().GetAnchor() != null)
            {
                while (pageContext.GetDocumentModel().GetAnchor().GetCount() > 0)
                {
                    if (this.Count > 0)
                    {
                        var first = this.GetAnnotation(1);
                        first.Delete();

                        // A 3D annotation also has its image preview cleared after its own Delete.
                        if (first is PDF3DAnnotation)
                            (first as PDF3DAnnotation).ClearImagePreview();

                        m_annotList.RemoveAt(0);
                    }

                    pageContext.GetDocumentModel().GetAnchor().RemoveAt(0);
                }
            }

            // Any wrappers left are cleared after the loop, and also when the page has no
            // annotation array.
            m_annotList.Clear();
        }

        // Returns annotation by index. Index begins from 1.
        private Annotation GetAnnotation(int index)
        {
            // The range check uses the wrapper count and throws IndexOutOfRangeException, unlike
            // the ArgumentOutOfRangeException from Delete(int).
            if (index <= 0 || index > this.Count)
                throw new System.IndexOutOfRangeException(ResourceStrings.GetString(644358179));

            return this.GetAnnotationByIndex(index);
        }

        /// <summary>
        /// Has no range check; index 1 reads wrapper 0, and the annotation is built on first
        /// access.
        /// </summary>
        internal Annotation GetAnnotationByIndex(int index)
        {
            return this.m_annotList[index - 1].GetAnnotation();
        }

        /// <summary>
        /// Copies all annotations to array.
        /// </summary>
        /// <param name="array">Output array.</param>
        /// <param name="index">Start copy from index.</param>
        public void CopyTo(Annotation[] array, int index)
        {
            // Goes through the enumerator, so annotations that failed to build and were dropped
            // from the snapshot are not copied. SetValue throws if the array runs out of room.
            foreach (Annotation annotation in this)
                array.SetValue(annotation, index++);
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return new AnnotationEnumerator(this.m_annotList, this._page);
        }

        /// <summary>
        /// Returns an enumerator that iterates through annotations.
        /// </summary>
        /// <returns>IEnumerator</returns>
        public IEnumerator<Annotation> GetEnumerator()
        {
            return new AnnotationEnumerator(this.m_annotList, this._page);
        }

        /// <summary>
        /// Performs visiting annotations.
        /// </summary>
        /// <param name="visitor">Instance of visitor class.</param>
        public void Accept(AnnotationSelector visitor)
        {
            // Null entries are skipped, and visiting builds every annotation in the collection.
            if (Count > 0)
            {
                foreach (Annotation annotation in this)
                {
                    if (annotation != null)
                        annotation.Accept(visitor);
                }
            }
        }

        /// <summary>
        /// Deletes annotation.
        /// </summary>
        /// <param name="annotation">Annotation to delete.</param>
        public void Delete(Annotation annotation)
        {
            // Remove wrapper for the annot
            this.m_annotList.RemoveAnnotation(annotation);

            // The wrapper is removed before the anchor search, whether or not a matching entry is
            // then found.
            int delIndex = -1;
            if (this.pageContext.GetDocumentModel().GetAnchor() != null)
            {
                for (var i = 0; i < pageContext.GetDocumentModel().GetAnchor().GetCount(); i++)
                {
                    // An entry matches when it has a reference whose depth equals the annotation
                    // node's depth. Only the first match is removed; with no match, the anchor
                    // list is left unchanged.
                    if (pageContext.GetDocumentModel().GetAnchor()[i].GetReference() != null && pageContext.GetDocumentModel().GetAnchor()[i].GetReference().GetDepth() == annotation.GetPdfObject().GetDepth())
                    {
                        delIndex = i;
                        break;
                    }
                }

                if (delIndex != -1)
                    pageContext.GetDocumentModel().GetAnchor().RemoveAt(delIndex); //remove annotation from collection

                // The widget is detached from its parent field only inside this branch, so this
                // does not happen when the page has no anchor list.
                WidgetAnnotation wdg = annotation as WidgetAnnotation;
                if (wdg != null)
                {
                    var field = wdg.Parent;
                    if (field != null)
                        field.RemoveKid(annotation); //remove annotation from Field
                }
            }
        }

        /// <summary>
        /// Clears annotation collection.
        /// </summary>
        public void Clear()
        {
            // Delegates to Delete(), so clearing also runs each annotation's own Delete and
            // empties the anchor list.
            Delete();
        }

        /// <summary>
        /// Determines when annotation belongs to collection.
        /// </summary>
        public bool Contains(Annotation annotation)
        {
            // Membership is decided by node depth, not by reference, so a different Annotation
            // instance over the same node counts as contained.
            return this.m_annotList.IndexOfAnnotation(annotation) >= 0;
        }

        /// <summary>
        /// Removes annotation by instance.
        /// </summary>
        /// <param name="annotation">Annotation instance.</param>
        public bool Remove(Annotation annotation)
        {
            // Returns false without touching the anchor list when no wrapper matches.
            if (Contains(annotation))
            {
                Delete(annotation);
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// Gets the count of annotations in the collection.
        /// </summary>
        public int Count => m_annotList.Count;

        /// <summary>
        /// Returns the annotation by the annotation order.
        /// </summary>
        public Annotation this[int index] => GetAnnotation(index);

        /// <summary>
        /// Returns the first occurrence of annotation by its name.
        /// </summary>
        /// <param name="name">Annotation name.</param>
        /// <returns>The first occurrence of annotation with input name or null if no such annotation.</returns>
        public Annotation FindByName(string name)
        {
            Annotation oAnnotation = null;
            // Walks in order and builds each annotation only up to the first match. Names are
            // compared with ordinal string equality, and null is returned when none matches.
            for (int i = 1; i <= this.Count; i++)
            {
                var annotation = this.GetAnnotationByIndex(i);
                if (annotation.Name == name)
                {
                    oAnnotation = annotation;
                    break;
                }
            }

            return oAnnotation;
        }

        /// <summary>
        /// Builds every annotation. For each one, its action objects are resolved against the page
        /// node, and then its destination is applied.
        /// </summary>
        internal void RefreshAnnotations()
        {
            for (int i = 1; i <= this.Count; i++)
            {
                var annotation = this.GetAnnotationByIndex(i);
                this.ApplyActions(annotation);
                annotation.ApplyDestination();
            }
        }

        /// <summary>
        /// Apply actions that are property objects 
        /// </summary>
        private void ApplyActions(Annotation annot)
        {
            // Runs for every annotation on its general actions, skipping null entries. Widgets
            // also get OnActivated and the named event actions, and links get their single Action.
            WidgetAnnotation wdgt = annot as WidgetAnnotation;

            foreach (PdfAction action in annot.Actions)
            {
                if (action != null)
                    action.GetActionObject(this._page.PageNode);
            }

            WidgetAnnotation wdgAnnot = annot as WidgetAnnotation;
            if (wdgAnnot != null)
            {
                if (wdgAnnot.OnActivated != null)
                    wdgAnnot.OnActivated.GetActionObject(_page.PageNode);
            }
            if (wdgt != null)
                this.ApplyAlternativeAction(wdgt);

            if (annot is LinkAnnotation)
            {
                LinkAnnotation link = annot as LinkAnnotation;
                if (link.Action != null)
                    link.Action.GetActionObject(_page.PageNode);
            }
        }

        /// <summary>
        /// Resolves each non-null named action of the widget's action collection against the page
        /// node, one after another in a fixed order; null ones are skipped.
        /// </summary>
        private void ApplyAlternativeAction(WidgetAnnotation wdgt)
        {
            if (wdgt.Actions.OnCalculate != null)
                wdgt.Actions.OnCalculate.GetActionObject(_page.PageNode);

            if (wdgt.Actions.OnEnter != null)
                wdgt.Actions.OnEnter.GetActionObject(_page.PageNode);

            if (wdgt.Actions.OnExit != null)
                wdgt.Actions.OnExit.GetActionObject(_page.PageNode);
            if (wdgt.Actions.OnFormat != null)
                wdgt.Actions.OnFormat.GetActionObject(_page.PageNode);

            if (wdgt.Actions.OnValidate != null)
                wdgt.Actions.OnValidate.GetActionObject(_page.PageNode);

            if (wdgt.Actions.OnClosePage != null)
                wdgt.Actions.OnClosePage.GetActionObject(_page.PageNode);

            if (wdgt.Actions.OnHidePage != null)
                wdgt.Actions.OnHidePage.GetActionObject(_page.PageNode);

            if (wdgt.Actions.OnLostFocus != null)
                wdgt.Actions.OnLostFocus.GetActionObject(_page.PageNode);

            if (wdgt.Actions.OnModifyCharacter != null)
                wdgt.Actions.OnModifyCharacter.GetActionObject(_page.PageNode);

            if (wdgt.Actions.OnOpenPage != null)
                wdgt.Actions.OnOpenPage.GetActionObject(_page.PageNode);

            if (wdgt.Actions.OnReceiveFocus != null)
                wdgt.Actions.OnReceiveFocus.GetActionObject(_page.PageNode);

            if (wdgt.Actions.OnShowPage != null)
                wdgt.Actions.OnShowPage.GetActionObject(_page.PageNode);

            if (wdgt.Actions.OnPressMouseBtn != null)
                wdgt.Actions.OnPressMouseBtn.GetActionObject(_page.PageNode);

            if (wdgt.Actions.OnReleaseMouseBtn != null)
                wdgt.Actions.OnReleaseMouseBtn.GetActionObject(_page.PageNode);
        }

        /// <summary>
        /// Uses node depth as the identity key; IndexOfAnnotation returns the first match or -1.
        /// </summary>
        private sealed class AnnotationList : List<AnnotationItem>
        {
            public int IndexOfAnnotation(Annotation annotation)
            {
                int index = -1;
                for (int i = 0; i < this.Count; i++)
                {
                    if (this[i].GetAnnotationObject().GetDepth() == annotation.GetPdfObject().GetDepth())
                    {
                        index = i;
                        break;
                    }
                }

                return index;
            }

            /// <summary>
            /// Removes only the first wrapper that matches and reports whether one was found.
            /// </summary>
            public bool RemoveAnnotation(Annotation annotation)
            {
                int index = IndexOfAnnotation(annotation);
                if (index != -1)
                    this.RemoveAt(index);

                return (index == -1) ? false : true;
            }
        }

        /// <summary>
        /// The constructor copies the built annotations into a private list, so later changes to
        /// the collection do not affect an enumerator that already exists.
        /// </summary>
        private sealed class AnnotationEnumerator : IEnumerator<Annotation>
        {
            private readonly List<Annotation> _listAnnotations;
            private int _iPosition = -1;
            private readonly Page m_page;

            public AnnotationEnumerator(List<AnnotationItem> lannot, Page m_page)
            {
                this._listAnnotations = new List<Annotation>();
                foreach (AnnotationItem item in lannot)
                {
                    // A wrapper whose annotation fails to build is left out when the page's
                    // CanLogException returns true; otherwise the exception is rethrown and the
                    // enumerator is not created. As a result, the snapshot can hold fewer items
                    // than Count.
                    try
                    {
                        this._listAnnotations.Add(item.GetAnnotation());
                    }
                    catch (Exception)
                    {
                        if (!m_page.CanLogException())
                        {
                            throw;
                        }
                    }

                }
                this.m_page = m_page;
            }

            #region IEnumerator<Annotation> Members

            /// <summary>
            /// The position moves forward on every call, even past the end. After false is
            /// returned, reading Current throws from the list indexer, and it throws before the
            /// first call as well.
            /// </summary>
            public bool MoveNext()
            {
                int iPosition = this._iPosition + 1;
                this._iPosition = iPosition;
                return iPosition < this._listAnnotations.Count;
            }

            public void Reset()
            {
                this._iPosition = -1;
            }

            public void Dispose()
            {
            }

            public Annotation Current => this._listAnnotations[_iPosition];

            #endregion

            #region IEnumerator Members

            object IEnumerator.Current => Current;

            #endregion
        }

        /// <summary>
        /// Represent wrapper class to prevent object inititaliztion when we raise enumerator.
        /// </summary>
        private sealed class AnnotationItem
        {
            /// <summary>
            /// Exactly one of the two constructors runs. The node constructor leaves _annotation
            /// null until GetAnnotation is called. The annotation constructor takes the node from
            /// the annotation itself.
            /// </summary>
            ITreeNode2 _annotationModel;
            Annotation _annotation;
            Page _pageModel;

            public AnnotationItem(ITreeNode2 annotationModel, Page page)
            {
                _annotationModel = annotationModel;
                _pageModel = page;
            }

            public AnnotationItem(Annotation pAnnotation, Page page)
            {
                this._annotation = pAnnotation;
                _pageModel = page;
                _annotationModel = this._annotation.GetPdfObject();
            }

            /// <summary>
            /// Caches the result, so repeated calls return the same instance, and an annotation
            /// given to the second constructor is never rebuilt.
            /// </summary>
            public Annotation GetAnnotation()
            {
                if (_annotation == null)
                    _annotation = Annotation.CreateAnnotationFromAnnotationModel(_annotationModel, _pageModel);

                return _annotation;
            }

            public ITreeNode2 GetAnnotationObject()
            {
                return _annotationModel;
            }
        }
    }
}
