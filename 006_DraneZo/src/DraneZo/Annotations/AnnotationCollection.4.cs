/*
 * Presents the annotations of one page as an ICollection<Annotation>, keeping a list of entries in
 * step with the annotation array reached through annotationHost. Each entry holds a stub and
 * builds its Annotation wrapper only when first asked, so reading by index, enumerating or
 * searching by name can create wrappers on demand. Add appends a stub, or a clone when the
 * annotation's scope differs from the host's, to both the array and the entry list, and the Delete
 * overloads remove from both. Public indexes are one-based while the array and list are
 * zero-based, so index n maps to position n - 1. EnsureAnnotationArray must run before anything
 * appends to the array.
 */
namespace DraneZo.Annotations
{
    using System.Collections.Generic;

    /// <summary>
    /// IsSynchronized is false and no member locks SyncRoot, so callers that share an instance
    /// across threads must lock it themselves.
    /// </summary>
    public sealed class AnnotationCollection : System.Collections.Generic.ICollection<Annotation>
    {
        #region Nested classes.

        /// <summary>
        /// Pairs a stub with an Annotation wrapper and the page used to build it; an entry made
        /// from a stub has no wrapper until GetAnnotation is first called.
        /// </summary>
        private sealed class AnnotationEntry
        {
            private IFontInfo2 stub; // link to Object
            private Annotation annotation;
            /// <summary>
            /// Page that will be used to create new Forms.Widget Annotations.
            /// </summary>
            private Page page;

            #region Constructors.

            public AnnotationEntry(IFontInfo2 annot, Page page)
            {
                this.stub = annot;
                this.page = page;
            }

            public AnnotationEntry(Annotation annot, Page page)
            {
                this.annotation = annot;
                this.page = page;
                // The stub is taken from the annotation so that IndexOfAnnotation can match this
                // entry the same way as entries built from stubs.
                this.stub = annotation.hbvt();
            }

            #endregion

            /// <summary>
            /// Creates a wrapper 
            /// </summary>
            public Annotation GetAnnotation()
            {
                if (annotation == null)
                {
                    // Built once and cached, so later calls return the same wrapper instance.
                    annotation = Annotation.hbwj(stub, page); // Create wrapper for annot
                }
                return annotation;
            }

            public IFontInfo2 GetStub()
            {
                return stub;
            }
        }

        private sealed class AnnotationEntryList : System.Collections.Generic.List<AnnotationEntry>
        {
            /// <summary>
            /// Linear search for the first entry whose stub gives the same
            /// __necf11d093adab5fa6f371a4f value as annotation.hbvt(); returns its zero-based
            /// position, or -1 if none. Matching is by stub, not by wrapper reference, so a
            /// different wrapper whose hbvt() compares equal this way is still found.
            /// </summary>
            public int IndexOfAnnotation(Annotation annotation)
            {
                int i = -1;
                for (int j = 0; j < this.Count; j++)
                {
                    if (this[j].GetStub().__necf11d093adab5fa6f371a4f() == annotation.hbvt().__necf11d093adab5fa6f371a4f())
                    {
                        i = j;
                        break;
                    }
                }
                return i;
            }

            /// <summary>
            /// Removes only the first match, so a stub added twice leaves its later entry in place.
            /// </summary>
            public bool RemoveAnnotation(Annotation annotation)
            {
                int i = this.IndexOfAnnotation(annotation);
                if (i != -1)
                {
                    this.RemoveAt(i);
                }

                return (i != -1);
            }

        }

        /// <summary>
        /// Enumerates a snapshot taken at construction, so adds or deletes made afterwards are not
        /// seen by an enumerator already created.
        /// </summary>
        private sealed class AnnotationEnumerator : System.Collections.Generic.IEnumerator<Annotation>
        {
            private readonly List<Annotation> annotations;
            private int position = -1;
            private readonly Page page;

            #region Constructors

            /// <summary>
            /// Builds every wrapper up front. A wrapper that throws is skipped when page.hhvf()
            /// returns true and rethrown otherwise, so an enumeration can yield fewer items than
            /// Count.
            /// </summary>
            public AnnotationEnumerator(List<AnnotationEntry> list, Page page)
            {
                this.annotations = new List<Annotation>();
                foreach (AnnotationEntry entry in list)
                {
                    try
                    {
                        this.annotations.Add(entry.GetAnnotation());
                    }
                    catch (System.Exception)
                    {
                        // Uses the constructor parameter, because the page field is only assigned
                        // after this loop.
                        if (!page.hhvf())
                        {
                            throw;
                        }
                    }
                }
                this.page = page;
            }

            #endregion

            #region IDisposable Members
            /// <summary>
            /// The enumerator holds nothing that needs releasing.
            /// </summary>
            public void Dispose()
            {

            }

            #endregion

            #region IEnumerator Members

            /// <summary>
            /// Position starts at -1, so the first call moves to 0; with three annotations the
            /// calls return true, true, true and then false.
            /// </summary>
            public bool MoveNext()
            {
                int newPotision = this.position + 1;
                this.position = newPotision;
                return this.position < this.annotations.Count;
            }

            public void Reset()
            {
                this.position = -1;
            }

            #endregion

            #region IEnumerator<Annotation> Members

            /// <summary>
            /// Reading Current before the first MoveNext, or after MoveNext has returned false,
            /// indexes outside the list and throws.
            /// </summary>
            public Annotation Current
            {
                get
                {
                    return this.annotations[position];
                }
            }

            #endregion

            #region IEnumerator Members

            object System.Collections.IEnumerator.Current
            {
                get
                {
                    return this.Current;
                }
            }

            #endregion

        }

        #endregion

        #region Helper

        /// <summary>
        /// Creates the annotations array if it does not exist yet.
        /// </summary>
        internal void EnsureAnnotationArray()
        {
            // Installs a new AnnotationsChangedNotice as the array only when none exists; Add
            // calls this before appending, since it calls a method on the array.
            if (this.annotationHost.GetResources().GetObject() == null)
            {
                this.annotationHost.GetResources().SetObject(new AnnotationsChangedNotice(annotationHost));
            }
        }

        #endregion

        #region Private fields

        private Page page;
        /// <summary>
        /// Entries follow the array's order, skipping items the constructor filters out.
        /// </summary>
        private AnnotationEntryList entries;

        // A link with PDF annotations
        internal AnnotationHost annotationHost;

        /// <summary>
        /// Lock object handed out by SyncRoot; nothing in this class locks on it.
        /// </summary>
        readonly object syncRoot = new object();

        #endregion

        #region Constructors

        internal AnnotationCollection(Page pageContext)
        {
            this.entries = new AnnotationEntryList();

            // The host comes from pageContext.hhuq, and every later read of the array goes through
            // it.
            annotationHost = pageContext.hhuq;
            page = pageContext;
            // Reads the existing array once. Items with a null __n1fc074184ec6d0c8d1fa7a2c() or an
            // unsupported subtype get no entry, so Count can be lower than the array's length.
            if (pageContext.hhuq.GetResources().GetObject() != null)
            {
                foreach (INode2 item in annotationHost.GetResources().GetObject())
                {
                    if (item.__n1fc074184ec6d0c8d1fa7a2c() != null && this.IsSupportedSubtype(item.__n1fc074184ec6d0c8d1fa7a2c()))
                     {                        
                        this.entries.Add(new AnnotationEntry(StreamUtil.chsg(item, annotationHost), pageContext));                        
                    }
                }
            }
        }

        #endregion

        #region Properties

        public bool IsSynchronized
        {
            get { return false; }
        }

        public object SyncRoot
        {
            get
            {
                object root;
                root = this.syncRoot;
                return root;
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
            get { return false; }
        }

        /// <summary>
        /// Rejects null. If the map holds the fixed key and that key's
        /// __nbab8572050ce3f02483b0869() is non-null, the subtype is supported only when its
        /// __n3f731f9fef1bc55f82108d1c() equals one fixed string; a map without the key, or with a
        /// null value there, is accepted.
        /// </summary>
        private bool IsSupportedSubtype(INameValueMap subType)
        {
            if (subType == null)
            {
                return false;
            }
            if (subType.__nb94a0d23bf64166ccedf2baf(StringTable3.fnyf(-1479929514))
                && subType[StringTable3.fnyf(-1479929514)].__nbab8572050ce3f02483b0869() != null)
            {
                if (subType[StringTable3.fnyf(-1479929514)].__nbab8572050ce3f02483b0869().__n3f731f9fef1bc55f82108d1c() != StringTable3.fnyf(-1480395869))
                    return false;
            }
            return true;
        }

        #endregion

        #region AnnotationCollection Members
        /// <summary>
        /// With considerRotation set and a non-zero page.Rotate, the caller's annotation has its
        /// Rect overwritten by the rectangle mapped through the reversed rotation matrix before it
        /// is added; with Rotate 0 the Rect is left as is.
        /// </summary>
        public void Add(Annotation annotation, bool considerRotation)
        {
            if (considerRotation && page.Rotate != 0)
            {
                Rectangle rect = page.RotationMatrix.Reverse().Transform(annotation.Rect);
                annotation.Rect = rect;
            }

            Add(annotation);
        }
        /// <summary>
        /// Add annotation.
        /// </summary>
        public void Add(Annotation annotation)
        {
            // Widget annotations are rejected unless their runtime type name equals one fixed
            // name; other annotation kinds pass this check.
            if (annotation is WidgetAnnotation && annotation.GetType().Name != StringTable3.fnyf(-1480395562))
            {
                throw new System.ArgumentException(StringTable3.fnyf(-1480395569));
            }
            EnsureAnnotationArray();

            // check if it come from other document
            if (annotation.hbvt().Scope() != annotationHost.Scope())
            {
                // When the scopes differ, the stub is cloned through page.hhup.hdme().czhm and the
                // clone, not the original, goes into the array and the entry. If hbvu() holds the
                // fixed key, the clone's entry for that key is set to page.hhuq.
                IFontInfo2 clonedStub = this.page.hhup.hdme().czhm(annotation.hbvt()) as IFontInfo2;
                if (annotation.hbvu().__nb94a0d23bf64166ccedf2baf(StringTable3.fnyf(-1479927433)))
                {
                    clonedStub.__n1fc074184ec6d0c8d1fa7a2c().__n6ef9a7d31799fd4990cacc3a(StringTable3.fnyf(-1479927433), page.hhuq);
                }
                annotationHost.GetResources().GetObject().__nabad2fa1935a3e2ac036b24b(clonedStub);
                // In both branches the entry is built from a stub, so reading it back yields a
                // wrapper made by Annotation.hbwj rather than the object passed in.
                entries.Add(new AnnotationEntry(clonedStub, page));
            }
            else
            {
                // Same scope: the annotation's own stub is appended. No duplicate check is made,
                // so adding an annotation twice appends it twice.
                annotationHost.GetResources().GetObject().__nabad2fa1935a3e2ac036b24b(annotation.hbvt());
                entries.Add(new AnnotationEntry(annotation.hbvt(), page));
            }
        }

        /// <summary>
        /// Delete annotation from the collection.
        /// </summary>
        public void Delete(int index)
        {
            // index is one-based, so index 1 removes array item 0 and entry 0. The range check
            // uses the array's length; GetAnnotationAt then checks against Count and throws
            // IndexOutOfRangeException when the index lies past the entries.
            IItemCollection2 arr = this.annotationHost.GetResources().GetObject();
            if (index < 1 || index > arr.__n0ab82cba7b5f635cfde5181d())
            {
                throw new System.ArgumentOutOfRangeException(StringTable3.fnyf(-1480395604), StringTable3.fnyf(-1480394919));
            }
            // __na13e04f5b9029e7d978102f5 runs on the wrapper before its stub leaves the array and
            // the list.
            this.GetAnnotationAt(index).__na13e04f5b9029e7d978102f5();
            arr.RemoveAt(index - 1);
            this.entries.RemoveAt(index - 1);
        }

        /// <summary>
        /// Delete all annotation.
        /// </summary>
        public void Delete()
        {
            if (this.annotationHost.GetResources().GetObject() != null)
            {
                while (this.annotationHost.GetResources().GetObject().__n0ab82cba7b5f635cfde5181d() > 0)
                {
                    if (this.Count > 0)
                    {
                        // Before each front entry is dropped, __na13e04f5b9029e7d978102f5 runs on
                        // it, and ClearImagePreview as well for 3D annotations.
                        this.GetAnnotationAt(1).__na13e04f5b9029e7d978102f5();
                        if (this.GetAnnotationAt(1) is PDF3DAnnotation)
                        {
                            ((this.GetAnnotationAt(1) as PDF3DAnnotation)).ClearImagePreview();
                        }
                        this.entries.RemoveAt(0);
                    }
                    // The array and the entries both shrink from the front; array items with no
                    // entry are removed too.
                    this.annotationHost.GetResources().GetObject().RemoveAt(0);
                }
            }
            // Also empties the entries when the array is absent.
            this.entries.Clear();
        }

		/// <summary>
        /// Retrieves an annotation from the collection by index.
        /// </summary>
        /// <param name="index">Index of the annotation to retreive.</param> 
        /// <returns>Annotation to retrieve.</returns> 
        private Annotation GetAnnotationAt(int index)
        {
            // Valid indexes run from 1 to Count; 0, negatives and Count + 1 throw
            // IndexOutOfRangeException.
            if (index <= 0 || index > this.Count)
            {
                throw new System.IndexOutOfRangeException(StringTable3.fnyf(-1480394907));
            }
            return this.GetAnnotationByIndex(index);
        }
		
        /// <summary>
        /// Retrieves an annotation from the collection by index.
        /// </summary>
        /// <param name="annotationPosition">Index of the annotation to retreive.</param> 
        /// <returns>Annotation to retrieve.</returns> 
        internal Annotation GetAnnotationByIndex(int annotationPosition)
        {
            // No bounds check here, so internal callers must pass 1 to Count; index 0 would read
            // entries[-1]. The wrapper is created on first access.
            return this.entries[annotationPosition - 1].GetAnnotation();
        }

        /// <summary>
        /// Copies annotations to the specified array.
        /// </summary>
        /// <param name="array">Target array.</param>
        /// <param name="index">The index at which to place the first copied annotation.</param>
        public void CopyTo(Annotation[] array, int index)
        {
            // Writes from index onward in enumeration order. Skipped wrappers leave no gap, and an
            // array that is too short makes SetValue throw.
            Annotation annotSource = null;
            foreach (Annotation annotation in this)
            {
                annotSource = annotation;
                array.SetValue(annotSource, index++);
            }
        }

        #endregion

        #region IEnumerable Members

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            // Each call builds a fresh snapshot and creates every wrapper not built yet.
            return new AnnotationEnumerator(this.entries, this.page);
        }

        #endregion

        #region IEnumerable<Annotation> Members

        public System.Collections.Generic.IEnumerator<Annotation> GetEnumerator()
        {
            return new AnnotationEnumerator(this.entries, this.page);
        }

        #endregion

        /// <summary>
        /// Null items are skipped, and the Count check avoids building an enumerator for an empty
        /// collection.
        /// </summary>
        public void Accept(AnnotationSelector visitor)
        {
            if (Count > 0)
            {
                foreach (Annotation annot in this)
                {
                    if (annot == null) continue;
                    annot.Accept(visitor);
                }
            }
        }

        /// <summary>
        /// Delete annotation from the collection.
        /// </summary>
        public void Delete(Annotation annotation)
        {
            // first delete from own collection
            entries.RemoveAnnotation(annotation);

            // The entry is removed even when the array is missing. The scan then removes only the
            // first array item whose __nc43f2a06896cc0d3742d953e() is non-null and compares equal
            // to the annotation's stub; unlike Delete(int), no __na13e04f5b9029e7d978102f5 call is
            // made.
            int indx = -1;
            if (this.annotationHost.GetResources().GetObject() != null)
            {
                for (int i = 0; i < this.annotationHost.GetResources().GetObject().__n0ab82cba7b5f635cfde5181d(); i++)
                {
                    if (this.annotationHost.GetResources().GetObject()[i].__nc43f2a06896cc0d3742d953e() != null && this.annotationHost.GetResources().GetObject()[i].__nc43f2a06896cc0d3742d953e().__necf11d093adab5fa6f371a4f() == annotation.hbvt().__necf11d093adab5fa6f371a4f())
                    {
                        indx = i;
                        break;
                    }
                }
                if (indx != -1)
                {
                    this.annotationHost.GetResources().GetObject().RemoveAt(indx);
                }

                // A widget is also passed to its parent field's hfny, but only when the array
                // exists.
                WidgetAnnotation widgAnnot = annotation as WidgetAnnotation;
                if (widgAnnot != null)
                {
                    Forms.Field f = widgAnnot.Parent;
                    if (f != null)
                    {
                        f.hfny(annotation);
                    }
                }
            }
        }

        /// <summary>
        /// Delete all annotations from the collection.
        /// </summary>
        public void Clear()
        {
            // Same as Delete(): empties both the array and the entries.
            this.Delete();
        }

        /// <summary>
        /// Compares the specified annotation with all the annotations currently in the collection.
        /// </summary>
        /// <param name="annotation">Annotation to search on.</param>
        /// <returns>If successful, returns true, otherwise false.</returns>
        public bool Contains(Annotation annotation)
        {
            // Matches by stub through IndexOfAnnotation, not by reference.
            return this.entries.IndexOfAnnotation(annotation) >= 0;
        }


        /// <summary>
        /// Removes the specified annotation.
        /// </summary>
        /// <param name="annotation">Annotation to remove.</param>
        public bool Remove(Annotation annotation)
        {
            // Returns false without touching the array when no entry matches, so a stub present
            // only in the array is not removed here.
            if (this.Contains(annotation))
            {
                this.Delete(annotation);
                return true;
            }
            return false;
        }

        #region Property overloads in C#

        /// <summary>
        /// Retrieves an annotation from the collection by index.
        /// </summary>
        /// <param name="index">Index of the annotation to retreive.</param> 
        /// <returns>Annotation to retrieve.</returns> 
        public Annotation this[int index] { get { return this.GetAnnotationAt(index); } }


        /// <summary>
        /// Returns the first annotation in the collection with the given name
        /// </summary>
        /// <param name="name">a name to search the annotation on</param>
        /// <returns>The first annotation in the collection with the given name, or null</returns>
        public Annotation FindByName(string name)
        {
            Annotation annotation = null;
            // Builds wrappers in order until a match, comparing with ==, so matching is ordinal
            // and case-sensitive, and a null name matches the first annotation whose Name is null.
            // Returns null when nothing matches.
            for (int idx = 1; idx <= Count; idx++)
            {
                var item = GetAnnotationByIndex(idx);
                if (item.Name == name)
                {
                    annotation = item;
                    break;
                }
            }
            return annotation;
        }

        /// <summary>
        /// Remove bind annotation with page, clear action link.
        /// </summary>
        internal void ReleaseAllAnnotations()
        {
            // Each annotation's actions are rebound before hbvz is called on it.
            for (int i = 1; i <= Count; i++)
            {
                Annotation annotation = GetAnnotationByIndex(i);
                UpdateActionPages(annotation);
                annotation.hbvz();
            }
        }
        /// <summary>
        /// Change annotation action's page.
        /// </summary>
        /// <param name="annotation"></param>
        private void UpdateActionPages(Annotation annotation)
        {
            WidgetAnnotation actionObj = null;
            // Every non-null action in Actions gets __n8670e658ebaf90543d929797 with page.hhuq;
            // widgets then get the same call for OnActivated and their event actions, and link
            // annotations for Action.
            foreach (PdfAction item in annotation.Actions)
            {
                if (item != null)
                {
                    item.__n8670e658ebaf90543d929797(this.page.hhuq);
                }
            }
            actionObj = annotation as WidgetAnnotation;
            if (actionObj != null)
            {
                if (actionObj.OnActivated != null)
                {
                    actionObj.OnActivated.__n8670e658ebaf90543d929797(this.page.hhuq);
                }
            }
            if (actionObj != null)
            {
                UpdateWidgetActionPages(actionObj);
            }
            {
                // The cast succeeds only for link annotations; other kinds skip this block.
                LinkAnnotation annot = annotation as LinkAnnotation;
                if (annot != null)
                    if (annot.Action != null)
                    {
                        annot.Action.__n8670e658ebaf90543d929797(this.page.hhuq);
                    }
            }
        }
        /// <summary>
        /// Remove bind action's page.
        /// </summary>
        /// <param name="axnObj"></param>
        private void UpdateWidgetActionPages(WidgetAnnotation axnObj)
        {
            // Checks each of the fourteen event actions in turn and passes page.hhuq to every
            // non-null one; unset actions are skipped.
            if (axnObj.Actions.OnCalculate != null)
            {
                axnObj.Actions.OnCalculate.__n8670e658ebaf90543d929797(this.page.hhuq);
            }
            if (axnObj.Actions.OnEnter != null)
            {
                axnObj.Actions.OnEnter.__n8670e658ebaf90543d929797(this.page.hhuq);
            }
            if (axnObj.Actions.OnExit != null)
            {
                axnObj.Actions.OnExit.__n8670e658ebaf90543d929797(this.page.hhuq);
            }
            if (axnObj.Actions.OnFormat != null)
            {
                axnObj.Actions.OnFormat.__n8670e658ebaf90543d929797(this.page.hhuq);
            }
            if (axnObj.Actions.OnValidate != null)
            {
                axnObj.Actions.OnValidate.__n8670e658ebaf90543d929797(this.page.hhuq);
            }
            if (axnObj.Actions.OnClosePage != null)
            {
                axnObj.Actions.OnClosePage.__n8670e658ebaf90543d929797(this.page.hhuq);
            }
            if (axnObj.Actions.OnHidePage != null)
            {
                axnObj.Actions.OnHidePage.__n8670e658ebaf90543d929797(this.page.hhuq);
            }
            if (axnObj.Actions.OnLostFocus != null)
            {
                axnObj.Actions.OnLostFocus.__n8670e658ebaf90543d929797(this.page.hhuq);
            }
            if (axnObj.Actions.OnModifyCharacter != null)
            {
                axnObj.Actions.OnModifyCharacter.__n8670e658ebaf90543d929797(this.page.hhuq);
            }
            if (axnObj.Actions.OnOpenPage != null)
            {
                axnObj.Actions.OnOpenPage.__n8670e658ebaf90543d929797(this.page.hhuq);
            }
            if (axnObj.Actions.OnReceiveFocus != null)
            {
                axnObj.Actions.OnReceiveFocus.__n8670e658ebaf90543d929797(this.page.hhuq);
            }
            if (axnObj.Actions.OnShowPage != null)
            {
                axnObj.Actions.OnShowPage.__n8670e658ebaf90543d929797(this.page.hhuq);
            }
            if (axnObj.Actions.OnPressMouseBtn != null)
            {
                axnObj.Actions.OnPressMouseBtn.__n8670e658ebaf90543d929797(this.page.hhuq);
            }
            if (axnObj.Actions.OnReleaseMouseBtn != null)
            {
                axnObj.Actions.OnReleaseMouseBtn.__n8670e658ebaf90543d929797(this.page.hhuq);
            }
        }
        #endregion
    }
}
