/*
 * Builds a mutable collection over the annotations of one Page, backed by the page object's
 * annotation array (GetAnnots). The constructor wraps each array entry that passes
 * IsAnnotationDictionary in an AnnotationWrapper, which holds the engine element and creates the
 * Annotation object lazily. Add, the Delete overloads and Remove change both the wrapper list and
 * the page array. Public indexes are 1-based while both lists beneath are 0-based. Identity is
 * decided by comparing GetStartIndex of engine objects, not by reference. Enumeration converts
 * every wrapper up front, and ReleaseAnnotations releases each annotation's actions from the
 * engine page before releasing the annotation.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DraneZo.Forms;
namespace DraneZo.Annotations
{
    public sealed class AnnotationCollection : ICollection<Annotation>
    {
            /// <summary>
            /// Adds lookup by engine start index to a plain list of wrappers.
            /// </summary>
            private sealed class AnnotationWrapperList : System.Collections.Generic.List<AnnotationCollection.AnnotationWrapper>
            {
                public int IndexOfAnnotation(Annotation a)
                {
                    int num = -1;
                    for (int i = 0; i < base.Count; i++)
                    {
                        // Linear scan that returns the first wrapper whose engine object has the
                        // same start index as the annotation's engine object, or -1 when none
                        // matches. For example, wrappers at start indexes 120 and 340 and an
                        // annotation at 340 give 1.
                        if (base[i].GetAnnotationObject().GetStartIndex() == a.GetEngineObject().GetStartIndex())
                        {
                            num = i;
                            break;
                        }
                    }
                    return num;
                }
    
                /// <summary>
                /// Removes only the first match, and only from this list; the page array is left to
                /// the caller. Returns whether a match was found.
                /// </summary>
                public bool RemoveAnnotation(Annotation a)
                {
                    int num = this.IndexOfAnnotation(a);
                    if (num != -1)
                    {
                        base.RemoveAt(num);
                    }
                    return num != -1;
                }
            }
    
            /// <summary>
            /// Snapshot enumerator. Every wrapper is converted in the constructor, so conversion
            /// errors surface when GetEnumerator is called, and changes to the collection after
            /// that do not affect a running enumeration.
            /// </summary>
            private sealed class AnnotationEnumerator : System.Collections.Generic.IEnumerator<Annotation>, System.IDisposable, System.Collections.IEnumerator
            {
                private readonly System.Collections.Generic.List<Annotation> annotations;
    
                private readonly Page page;
    
                private int position = -1;
    
                public AnnotationEnumerator(System.Collections.Generic.List<AnnotationCollection.AnnotationWrapper> a, Page b)
                {
                    this.annotations = new System.Collections.Generic.List<Annotation>();
                    foreach (AnnotationCollection.AnnotationWrapper current in a)
                    {
                        try
                        {
                            this.annotations.Add(current.ToAnnotation());
                        }
                        catch (Exception)
                        {
                            // When conversion fails and the page ignores broken annotations, that
                            // entry is skipped. The enumerated count can then be smaller than
                            // Count.
                            if (!b.IgnoresBrokenAnnotations())
                            {
                                throw;
                            }
                        }
                    }
                    this.page = b;
                }
    
                public Annotation Current
                {
                    get
                    {
                        // Before the first MoveNext, or after it returns false, position is
                        // outside the list and the List indexer throws
                        // ArgumentOutOfRangeException.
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
    
                public bool MoveNext()
                {
                    // Position keeps growing past the end, so every later call also returns false
                    // until Reset.
                    int num = this.position + 1;
                    this.position = num;
                    return this.position < this.annotations.Count;
                }
    
                public void Reset()
                {
                    this.position = -1;
                }
    
                public void Dispose()
                {
                }
            }
        
            /// <summary>
            /// Pairs an engine element with its Annotation. The element-based constructor leaves
            /// the annotation null so that it is built on the first ToAnnotation call; the
            /// annotation-based constructor reuses the given object and takes the element from it.
            /// </summary>
            private sealed class AnnotationWrapper
            {
                private IContentElement engineObject;
                
                private Annotation annotation;
                
                private Page page;
    
                public AnnotationWrapper(IContentElement a, Page b)
                {
                    this.engineObject = a;
                    this.page = b;
                }
    
                public AnnotationWrapper(Annotation a, Page b)
                {
                    this.annotation = a;
                    this.page = b;
                    this.engineObject = this.annotation.GetEngineObject();
                }
    
                public Annotation ToAnnotation()
                {
                    // Created at most once; later calls return the same instance. If Create
                    // throws, nothing is cached and the next call tries again.
                    if (this.annotation == null)
                    {
                        this.annotation = Annotation.Create(this.engineObject, this.page);
                    }
                    return this.annotation;
                }
    
                public IContentElement GetAnnotationObject()
                {
                    return this.engineObject;
                }
            }
        
        /// <summary>
        /// Returned by SyncRoot; no member of this class takes a lock on it.
        /// </summary>
        private readonly object syncRoot = new object();

        internal AnnotationCollection(Page a)
        {
            this.wrappers = new AnnotationCollection.AnnotationWrapperList();
            this.pageRecord = a.EnginePage;
            this.page = a;
            // With no annotation array the collection starts empty; Add creates the array later
            // through NotifyAnnotationsChanged.
            if (a.EnginePage.GetPageObject().GetAnnots() != null)
            {
                foreach (IStyleContext2 current in this.pageRecord.GetPageObject().GetAnnots())
                {
                    // Entries with a null canvas, or whose canvas fails IsAnnotationDictionary,
                    // get no wrapper, so a wrapper's position can differ from its entry's position
                    // in the page array.
                    if (current.GetCanvas() != null && this.IsAnnotationDictionary(current.GetCanvas()))
                    {
                        this.wrappers.Add(new AnnotationCollection.AnnotationWrapper(StreamUtility.ToContentElement(current, this.pageRecord), a));
                    }
                }
            }
        }

        /// <summary>
        /// Guarantees that GetAnnots is non-null before Add appends to it, by giving the page a new
        /// empty array tied to pageRecord.
        /// </summary>
        internal void NotifyAnnotationsChanged()
        {
            if (this.pageRecord.GetPageObject().GetAnnots() == null)
            {
                this.pageRecord.GetPageObject().SetAnnots(new PdfArrayImpl((IDocumentNode)this.pageRecord));
            }
        }

        /// <summary>
        /// Returns false for null. A dictionary without the checked key passes. When the key is
        /// present, its GetFont value must be non-null and, once cast to PdfDictionary, have a name
        /// equal to the expected string; a non-dictionary value makes the cast throw
        /// InvalidCastException.
        /// </summary>
        private bool IsAnnotationDictionary(PdfDictionary a)
        {
            bool result;
            if (a == null)
            {
                result = false;
            }
            else
            {
                if (a.ContainsKey(StringTable.GetString(-293233686)))
                {
                    object obj = a[StringTable.GetString(-293233686)].GetFont();
                    if (obj == null || !((PdfDictionary)obj).GetName().Equals(StringTable.GetString(-292719991)))
                    {
                        return false;
                    }
                }
                result = true;
            }
            return result;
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
                return this.wrappers.Count;
            }
        }

        public bool IsReadOnly
        {
            get
            {
                return false;
            }
        }

        ///that takes into account current Page.Rotate (most values are 90, 180, 270 degrees)
        public void Add(Annotation annotation, bool considerRotation)
        {
            // Only when asked to and when the page is rotated, the rectangle is mapped through the
            // inverse of the page's rotation matrix, turning coordinates in the rotated view into
            // unrotated page space. This overwrites the Rect of the caller's annotation.
            if (considerRotation && this.page.Rotate != Rotation.None)
            {
                Rectangle rect = this.page.RotationMatrix.Reverse().Transform(annotation.Rect);
                annotation.Rect = rect;
            }
            this.Add(annotation);
        }

        public void Add(Annotation annotation)
        {
            // Widget annotations are refused unless their runtime type's simple name equals one
            // specific name.
            if (annotation is WidgetAnnotation && !annotation.GetType().Name.Equals(StringTable.GetString(-292717265)))
            {
                throw new System.ArgumentException(StringTable.GetString(-292717258));
            }
            this.NotifyAnnotationsChanged();
            // An annotation from another document is cloned into this document, and the clone is
            // what gets stored. The caller's object stays unattached.
            if (annotation.GetEngineObject().GetDocument() != this.pageRecord.GetDocument())
            {
                IContentElement copy = this.page.EngineDocument.GetCloner().Clone((IStyleContext2)annotation.GetEngineObject()) as IContentElement;
                // When the source dictionary lacks this key, the clone receives it, pointing at
                // this page's engine page.
                if (!annotation.GetEngineDictionary().ContainsKey(StringTable.GetString(-293237751)))
                {
                    copy.GetCanvas().Put(StringTable.GetString(-293237751), (IStyleContext2)this.page.EnginePage);
                }
                this.pageRecord.GetPageObject().GetAnnots().Add((IStyleContext2)copy);
                this.wrappers.Add(new AnnotationCollection.AnnotationWrapper(copy, this.page));
                return;
            }
            // Same-document path: the annotation's own engine object is appended. The wrapper is
            // built from that element, so the indexer later returns a new Annotation object rather
            // than the one passed in.
            this.pageRecord.GetPageObject().GetAnnots().Add((IStyleContext2)annotation.GetEngineObject());
            this.wrappers.Add(new AnnotationCollection.AnnotationWrapper(annotation.GetEngineObject(), this.page));
        }

        public void Delete(int index)
        {
            // Converts the 1-based index to the 0-based position used for both lists; index 1
            // gives 0.
            int num = index - 1;
            INodeList nodeList = this.pageRecord.GetPageObject().GetAnnots();
            // This first range check uses the page array length. GetAnnotationChecked then checks
            // again against the wrapper Count.
            if (index < 1 || index > nodeList.GetLength())
            {
                throw new System.ArgumentOutOfRangeException(StringTable.GetString(-292717163), StringTable.GetString(-292717144));
            }
            // Detaches the annotation before its entry leaves the page array and the wrapper list.
            this.GetAnnotationChecked(index).Detach();
            nodeList.RemoveAt(num);
            this.wrappers.RemoveAt(num);
        }

        /// <summary>
        /// Removes the front page-array entry until the array is empty. While wrappers remain, the
        /// first wrapper's annotation is detached and, for 3D annotations, its preview image is
        /// cleared. GetAnnotationChecked(1) returns the cached instance on each call. The final
        /// Clear also empties the wrappers when the page has no array.
        /// </summary>
        public void Delete()
        {
            if (this.pageRecord.GetPageObject().GetAnnots() != null)
            {
                while (this.pageRecord.GetPageObject().GetAnnots().GetLength() > 0)
                {
                    if (this.wrappers.Count > 0)
                    {
                        this.GetAnnotationChecked(1).Detach();
                        if (this.GetAnnotationChecked(1) is PDF3DAnnotation)
                        {
                            (this.GetAnnotationChecked(1) as PDF3DAnnotation).ClearImagePreview();
                        }
                        this.wrappers.RemoveAt(0);
                    }
                    this.pageRecord.GetPageObject().GetAnnots().RemoveAt(0);
                }
            }
            this.wrappers.Clear();
        }

        private Annotation GetAnnotationChecked(int a)
        {
            // 1-based check against the wrapper Count: 0, negative values and values above Count
            // throw IndexOutOfRangeException.
            if (a <= 0 || a > this.Count)
            {
                throw new System.IndexOutOfRangeException(StringTable.GetString(-292717092));
            }
            return this.GetAnnotation(a);
        }

        internal Annotation GetAnnotation(int a)
        {
            // Unchecked: index 0 reads wrappers[-1], which throws ArgumentOutOfRangeException from
            // List.
            return this.wrappers[a - 1].ToAnnotation();
        }

        public void CopyTo(Annotation[] array, int index)
        {
            Annotation[] array2 = array;
            // Copies through the snapshot enumerator, so broken annotations skipped there are not
            // copied. An index past the array's end makes SetValue throw.
            foreach (Annotation value in this)
            {
                array2.SetValue(value, index++);
            }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            // Each call builds a fresh snapshot of the current wrappers.
            return new AnnotationCollection.AnnotationEnumerator(this.wrappers, this.page);
        }

        public IEnumerator<Annotation> GetEnumerator()
        {
            return new AnnotationCollection.AnnotationEnumerator(this.wrappers, this.page);
        }

        public void Accept(AnnotationSelector visitor)
        {
            // Skipping an empty collection avoids building an enumerator; null items are passed
            // over.
            if (this.Count > 0)
            {
                Annotation annotation = null;
                foreach (Annotation current in this)
                {
                    annotation = current;
                    if (annotation != null)
                    {
                        annotation.Accept(visitor);
                    }
                }
            }
        }

        public void Delete(Annotation annotation)
        {
            // Takes out the wrapper first, then the first page-array entry with the same engine
            // start index. Unlike Delete(int), no Detach is called.
            this.wrappers.RemoveAnnotation(annotation);
            int num = -1;
            if (this.pageRecord.GetPageObject().GetAnnots() != null)
            {
                for (int i = 0; i < this.pageRecord.GetPageObject().GetAnnots().GetLength(); i++)
                {
                    // Array entries whose value is null cannot match and are skipped.
                    if (this.pageRecord.GetPageObject().GetAnnots()[i].GetValue() != null)
                    {
                        if (this.pageRecord.GetPageObject().GetAnnots()[i].GetValue().GetStartIndex() == annotation.GetEngineObject().GetStartIndex())
                        {
                            num = i;
                            break;
                        }
                    }
                }
                if (num != -1)
                {
                    this.pageRecord.GetPageObject().GetAnnots().RemoveAt(num);
                }
                // A widget that has a parent field is also removed from that field, but only when
                // the page has an annotation array.
                WidgetAnnotation widgetAnnotation = annotation as WidgetAnnotation;
                if (widgetAnnotation != null)
                {
                    Field parent = widgetAnnotation.Parent;
                    if (parent != null)
                    {
                        parent.RemoveWidget(annotation);
                    }
                }
            }
        }

        public void Clear()
        {
            this.Delete();
        }

        public bool Contains(Annotation annotation)
        {
            // True for any Annotation over the same engine start index, even if it is a different
            // object.
            return this.wrappers.IndexOfAnnotation(annotation) >= 0;
        }

        public bool Remove(Annotation annotation)
        {
            bool result;
            // Leaves everything unchanged and returns false when no wrapper matches.
            if (this.Contains(annotation))
            {
                this.Delete(annotation);
                result = true;
            }
            else
            {
                result = false;
            }
            return result;
        }

    	/// <summary>
    	/// 1-based: this[1] is the first annotation.
    	/// </summary>
    	public Annotation this[int index] => this.GetAnnotationChecked(index);

        /// <summary>
        /// Returns the first annotation whose Name equals the argument exactly, or null when none
        /// does. Every wrapper visited gets an Annotation created, and conversion errors propagate
        /// here, unlike during enumeration.
        /// </summary>
        public Annotation FindByName(string name)
        {
            Annotation result = null;
            for (int i = 1; i <= this.Count; i++)
            {
                Annotation annotation = this.GetAnnotation(i);
                if (annotation.Name == name)
                {
                    result = annotation;
                    break;
                }
            }
            return result;
        }

        internal void ReleaseAnnotations()
        {
            // Releases each annotation's actions from the engine page before releasing the
            // annotation itself.
            for (int i = 1; i <= this.Count; i++)
            {
                Annotation a = this.GetAnnotation(i);
                this.ReleaseActions(a);
                a.Release();
            }
        }

        /// <summary>
        /// Releases every non-null entry of Actions. For widgets it also releases OnActivated and
        /// the named widget actions, and for links it releases their Action. Each one is released
        /// from this page's engine page.
        /// </summary>
        private void ReleaseActions(Annotation a)
        {
            foreach (PdfAction pdfAction in a.Actions)
            {
                if (pdfAction != null)
                {
                    pdfAction.ReleaseFrom(this.page.EnginePage);
                }
            }
            WidgetAnnotation widgetAnnotation = a as WidgetAnnotation;
            if (widgetAnnotation != null && widgetAnnotation.OnActivated != null)
            {
                widgetAnnotation.OnActivated.ReleaseFrom(this.page.EnginePage);
            }
            if (widgetAnnotation != null)
            {
                this.ReleaseWidgetActions(widgetAnnotation);
            }
            LinkAnnotation linkAnnotation = a as LinkAnnotation;
            if (linkAnnotation != null && linkAnnotation.Action != null)
            {
                linkAnnotation.Action.ReleaseFrom(this.page.EnginePage);
            }
        }

        /// <summary>
        /// Reads each of the fourteen named action properties and skips the null ones.
        /// </summary>
        private void ReleaseWidgetActions(WidgetAnnotation a)
        {
            if (a.Actions.OnCalculate != null)
            {
                a.Actions.OnCalculate.ReleaseFrom(this.page.EnginePage);
            }
            if (a.Actions.OnEnter != null)
            {
                a.Actions.OnEnter.ReleaseFrom(this.page.EnginePage);
            }
            if (a.Actions.OnExit != null)
            {
                a.Actions.OnExit.ReleaseFrom(this.page.EnginePage);
            }
            if (a.Actions.OnFormat != null)
            {
                a.Actions.OnFormat.ReleaseFrom(this.page.EnginePage);
            }
            if (a.Actions.OnValidate != null)
            {
                a.Actions.OnValidate.ReleaseFrom(this.page.EnginePage);
            }
            if (a.Actions.OnClosePage != null)
            {
                a.Actions.OnClosePage.ReleaseFrom(this.page.EnginePage);
            }
            if (a.Actions.OnHidePage != null)
            {
                a.Actions.OnHidePage.ReleaseFrom(this.page.EnginePage);
            }
            if (a.Actions.OnLostFocus != null)
            {
                a.Actions.OnLostFocus.ReleaseFrom(this.page.EnginePage);
            }
            if (a.Actions.OnModifyCharacter != null)
            {
                a.Actions.OnModifyCharacter.ReleaseFrom(this.page.EnginePage);
            }
            if (a.Actions.OnOpenPage != null)
            {
                a.Actions.OnOpenPage.ReleaseFrom(this.page.EnginePage);
            }
            if (a.Actions.OnReceiveFocus != null)
            {
                a.Actions.OnReceiveFocus.ReleaseFrom(this.page.EnginePage);
            }
            if (a.Actions.OnShowPage != null)
            {
                a.Actions.OnShowPage.ReleaseFrom(this.page.EnginePage);
            }
            if (a.Actions.OnPressMouseBtn != null)
            {
                a.Actions.OnPressMouseBtn.ReleaseFrom(this.page.EnginePage);
            }
            if (a.Actions.OnReleaseMouseBtn != null)
            {
                a.Actions.OnReleaseMouseBtn.ReleaseFrom(this.page.EnginePage);
            }
        }

        /// <summary>
        /// Engine page of the owning Page, set in the constructor. Its page object holds the
        /// annotation array that this collection edits.
        /// </summary>
        internal IDocumentCore pageRecord;

        private Page page;

        /// <summary>
        /// 0-based list holding only the entries that passed IsAnnotationDictionary; the public
        /// index is this list's position plus one.
        /// </summary>
        private AnnotationCollection.AnnotationWrapperList wrappers;
    }
}
