using System;
using System.Collections;
using System.Collections.Generic;
using DraneZo;
using DraneZo.Annotations;

namespace DraneZo.Annotations
{
    /// <summary>
    /// Provides a collection that allows you to add, delete and retrieve actions specified in the annotation dictionary AA entry
    /// </summary>
    public sealed class AnnotationActionCollection : BaseActionCollection
    {
        /// <summary>
        /// Gets or Sets the action performed when the cursor enters the annotations active area.
        /// </summary>
        public PdfAction OnEnter
        {
            // Each string is the name of an entry in the annotation's AA dictionary, and the
            // getter and setter of a property must use the same one. "F" (format) and "Fo" (focus)
            // are separate entries.
            get => AActionGet("E");
            set => AActionSet("E", value);
        }
        /// <summary>
        /// Gets or Sets the action performed when the cursor exits the annotations active area.
        /// </summary>
        public PdfAction OnExit
        {
            get => AActionGet("X");
            set => AActionSet("X", value);
        }
        /// <summary>
        /// Gets or Sets the action performed when the mouse button is pressed inside the annotations active area.
        /// </summary>
        public PdfAction OnPressMouseBtn
        {
            get => AActionGet("D");
            set => AActionSet("D", value);
        }
        /// <summary>
        /// Gets or Sets the action performed when the mouse button is released inside the annotations active area.
        /// </summary>
        public PdfAction OnReleaseMouseBtn
        {
            get => AActionGet("U");
            set => AActionSet("U", value);
        }
        /// <summary>
        /// Gets or Sets the action performed when the annotation receives the input focus.
        /// </summary>
        public PdfAction OnReceiveFocus
        {
            get => AActionGet("Fo");
            set => AActionSet("Fo", value);
        }
        /// <summary>
        /// Gets or Sets the action performed when the page containing the annotation is opened
        /// </summary>
        public PdfAction OnOpenPage
        {
            get => AActionGet("PO");
            set => AActionSet("PO", value);
        }
        /// <summary>
        /// Gets or Sets the action performed when the page containing the annotation is closed.
        /// </summary>
        public PdfAction OnClosePage
        {
            get => AActionGet("PC");
            set => AActionSet("PC", value);
        }
        /// <summary>
        /// Gets or Sets the action performed when the page containing the annotation is made visible in the viewing application
        /// </summary>
        public PdfAction OnShowPage
        {
            get => AActionGet("PV");
            set => AActionSet("PV", value);
        }
        /// <summary>
        /// Gets or Sets the action performed when the page containing the annotation is made invisible in the viewing application
        /// </summary>
        public PdfAction OnHidePage
        {
            get => AActionGet("PI");
            set => AActionSet("PI", value);
        }
        /// <summary>
        /// Gets or Sets the action performed when the annotation loses input focus.
        /// </summary>
        public PdfAction OnLostFocus
        {
            get => AActionGet("Bl");
            set => AActionSet("Bl", value);
        }
        /// <summary>
        /// Gets or Sets the action performed when the contents of an editable text annotation are changed by the user.
        /// </summary>
        public PdfAction OnModifyCharacter
        {
            get => AActionGet("K");
            set => AActionSet("K", value);
        }
        /// <summary>
        /// Gets or Sets the action performed when the field is about to be committed. 
        /// </summary>
        public PdfAction OnValidate
        {
            get => AActionGet("V");
            set => AActionSet("V", value);
        }
        /// <summary>
        /// Gets or Sets the action performed before the field is formatted to display its current value.
        /// </summary>
        public PdfAction OnFormat
        {
            get => AActionGet("F");
            set => AActionSet("F", value);
        }
        /// <summary>
        /// Gets or Sets the action performed when the field value is changed
        /// </summary>
        public PdfAction OnCalculate
        {
            get => AActionGet("C");
            set => AActionSet("C", value);
        }

    }

    /// <summary>
    /// Representing annotations collection inside PDF page.
    /// </summary>
    public sealed class AnnotationCollection : ICollection<Annotation>
    {
        /// <summary>
        /// Entries are matched by comparing GetLevel() of the stored node with that of the
        /// annotation's node rather than by reference, so two distinct Annotation objects over
        /// nodes with the same level count as the same item. The first match wins, and -1 means no
        /// match.
        /// </summary>
        private sealed class AnnotationList : List<AnnotationEntry>
        {
            public int IndexOfAnnotation(Annotation item)
            {
                int result = -1;
                for (int i = 0; i < this.Count; i++)
                {
                    if (this[i].GetDictionary().GetLevel() == item.GetAnnotationNode().GetLevel())
                    {
                        result = i;
                        break;
                    }
                }
                return result;
            }

            /// <summary>
            /// Removes only the first matching entry and reports whether one was found.
            /// </summary>
            public bool RemoveAnnotation(Annotation item)
            {
                var index = IndexOfAnnotation(item);
                if (index != -1)
                    RemoveAt(index);
                return index != -1;
            }
        }

        /// <summary>
        /// Holds either a bare node or an already built Annotation for one page entry, so an
        /// Annotation is only created when it is first asked for.
        /// </summary>
        private sealed class AnnotationEntry
        {
            private IOutlineNode _node;
            private Annotation _annotation;
            private Page _page;

            public AnnotationEntry(IOutlineNode node, Page page)
            {
                _node = node;
                _page = page;
            }

            public AnnotationEntry(Annotation annotation, Page page)
            {
                _annotation = annotation;
                _page = page;
                _node = _annotation.GetAnnotationNode();
            }

            /// <summary>
            /// The first call builds the Annotation from the node and caches it, so later calls
            /// return the same instance.
            /// </summary>
            public Annotation Resolve()
            {
                if (_annotation == null)
                    _annotation = Annotation.CreateFromNode(_node, _page);
                return _annotation;
            }

            public IOutlineNode GetDictionary()
            {
                return _node;
            }
        }

        // Define a enumerator class which implements the IEnumerator interface
        private sealed class AnnotationEnumerator : IEnumerator<Annotation>
        {
            List<Annotation> _items;
            Page _page;
            int _currentIndex = -1;

            /// <summary>
            /// Resolves every entry up front, so the enumerator works on a snapshot and does not
            /// see later changes to the collection.
            /// </summary>
            public AnnotationEnumerator(List<AnnotationEntry> items, Page page)
            {
                _items = new List<Annotation>();
                foreach (var reference in items)
                {
                    try
                    {
                        // When the page ignores corrupted objects, an entry that fails to resolve
                        // is skipped, so the enumeration can yield fewer items than Count.
                        // Otherwise the exception propagates out of GetEnumerator.
                        _items.Add(reference.Resolve());
                    }
                    catch (Exception)
                    {
                        if (!page.IgnoresCorruptedObjects())
                            throw;
                    }
                }
                _page = page;
            }

            public bool MoveNext()
            {
                return ++_currentIndex < _items.Count;
            }

            // Reset
            public void Reset()
            {
                _currentIndex = -1;
            }

            // Dispose
            public void Dispose()
            {
                // Not necessary to implement this method
            }

            // Get the current element
            public Annotation Current => _items[_currentIndex];
			object System.Collections.IEnumerator.Current => Current;
        }

        private readonly object syncRoot = new object();
        Page _page;
        AnnotationList _references;
        internal Schema annotationRoot;

        internal AnnotationCollection(Page page)
        {
            _references = new AnnotationList();

            annotationRoot = page.EngineDocument;
            _page = page;

            // Without an annotation array the collection starts empty. Only nodes that have
            // entries and pass getAnnotationSubtype become entries here.
            if (page.EngineDocument.GetChildren().GetPageLabels() != null)
            {
                foreach (INode3 annot in annotationRoot.GetChildren().GetPageLabels())
                {
                    if (annot.GetEntries() != null && getAnnotationSubtype(annot.GetEntries()))
                        _references.Add(new AnnotationEntry(DoubleComparer.ResolveNode(annot, annotationRoot), page));
                }
            }
        }

        internal void EnsureAnnotationArray()
        {
            // Creates the array only when it is absent, so that Add can append to it.
            if (annotationRoot.GetChildren().GetPageLabels() == null)
            {
                annotationRoot.GetChildren().SetPageLabels(new ChildNodeList(annotationRoot));
            }
        }

        #region ICollection Members

        /// <summary>
        /// Gets a value indicating whether access to the ICollection is synchronized (thread safe).
        /// </summary>
        public bool IsSynchronized => false;

        /// <summary>
        /// Gets the specified object that can be used to synchronize access to the collection.
        /// The object, or null in C# , if a synchronized wrapper could not be created.
        /// </summary>
        public object SyncRoot => syncRoot;

        /// <summary>
        /// Gets the number of elements contained in the ICollection.
        /// </summary>
        public int Count => _references.Count;

        #endregion
     
        #region IList Members

        /// <summary>
        /// Gets a value indicating whether the collection is read-only.
        /// </summary>
        public bool IsReadOnly => false;

        private bool getAnnotationSubtype(INodeCollection stream)
        {
            if (stream == null)
                return false;

            // True only when Subtype exists, has a context, and its value is "Widget". A null
            // collection is false.
            if (!stream.ContainsKey("Subtype") || stream["Subtype"].GetContext() == null || stream["Subtype"].GetContext().GetValue() != "Widget")
                return false;

            return true;
        }

        /// <summary>
        /// Adds annotation to the collection.
        /// </summary>
        /// <param name="annotation">Annotation which should be added to the collection.</param>
        /// <param name="considerRotation">If <see langword="true"/> annotation added without rotation transformation; otherwisw <see langword="false"/> rotation transformation applied to annotation.</param>
        public void Add(Annotation annotation, bool considerRotation)
        {
            // When requested on a rotated page, this maps the rectangle through the inverse of the
            // page rotation and writes it back onto the caller's annotation before adding. With
            // Rotation.None the rectangle is left unchanged.
            if (considerRotation && _page.Rotate != Rotation.None)
            {
                 var r = _page.RotationMatrix.Reverse().Transform(annotation.Rect);
                annotation.Rect = r;
            }
            Add(annotation);
          
        }
        
        /// <summary>
        /// Add the given annotation to the collection.
        /// </summary>
        /// <param name="annotation">Annotation to add</param>
        /// <exception cref="System.ArgumentException">WidgetAnnotation can not be added to page annotations. Use Widget.Add(WidgetAnnotation) to add it.</exception>
        public void Add(Annotation annotation)
        {
            // Widgets are rejected unless the runtime type's simple name is exactly this string,
            // so renaming that type makes its instances throw here.
            if( (annotation is WidgetAnnotation) && annotation.GetType().Name != "FormFieldsDummyWidgetAnnotation")
            {
                throw new System.ArgumentException("WidgetAnnotation can not be added to page annotations. Use Widget.Add(WidgetAnnotation) to add it." );
            }

            EnsureAnnotationArray();

            // A node from another document cannot be linked directly. It is cloned into this
            // page's file, and the clone, not the caller's node, is stored in both the array and
            // the entry list.
            if (annotation.GetAnnotationNode().GetDocument() != annotationRoot.GetDocument())
            {
                IOutlineNode annotRef = _page.OwnerDocument.GetFileMutable().CloneNew(annotation.GetAnnotationNode()) as IOutlineNode;
                // The clone's entry is set to this page's EngineDocument only when the source
                // dictionary already has the entry named by this resource key.
                if (annotation.GetAnnotationDictionary().ContainsKey(ResourceStrings.GetString(1336931049)))
                {
                    annotRef.GetEntries().SetItem(ResourceStrings.GetString(1336931049), _page.EngineDocument);
                }
                annotationRoot.GetChildren().GetPageLabels().Add(annotRef);
                _references.Add(new AnnotationEntry(annotRef, _page));
                return;
            }

            // add annotation to generator file
            annotationRoot.GetChildren().GetPageLabels().Add(annotation.GetAnnotationNode());

            // The entry is built from the node alone, so the first Resolve creates the Annotation
            // through CreateFromNode instead of reusing the argument.
            _references.Add(new AnnotationEntry(annotation.GetAnnotationNode(), _page));
        }

        /// <summary>
        /// Deletes an element of the collection with specified index.
        /// </summary>
        /// <param name="index">The one-based index of the item to remove in the array of annotations in collection.</param>
        public void Delete(int index)
        {
            // The index is one-based and is checked against the page's annotation array. For index
            // 2 the array element at position 1 is removed.
            var dt = annotationRoot.GetChildren().GetPageLabels();
            if ( dt == null || index < 1 || index > dt.GetCount() )
                throw new System.ArgumentOutOfRangeException("index", "Index is out of range.");

            // The annotation is resolved and detached before its node is removed from the array.
            this[index].RemoveReferencesToKid();

            dt.RemoveAt(index - 1);
            _references.RemoveAt(index - 1);
        }
            
        /// <summary>
        /// Deletes all the elements from the collection.
        /// </summary>
        public void Delete()
        {
            if (annotationRoot.GetChildren().GetPageLabels() != null)
            {
                // The loop always works on the first element and removes array position 0 until
                // the array is empty.
                while (annotationRoot.GetChildren().GetPageLabels().GetCount() > 0)
                {
                    if (Count > 0)
                    {
                        this[1].RemoveReferencesToKid();
                        // A 3D annotation also has its image preview cleared before its node is
                        // dropped.
                        if (this[1] is PDF3DAnnotation)
                        {
                            (this[1] as PDF3DAnnotation).ClearImagePreview();
                        }
                        _references.RemoveAt(0);
                    }
                    annotationRoot.GetChildren().GetPageLabels().RemoveAt(0);
                }
            }
            // Runs even when no annotation array exists, so the entry list always ends up empty.
            _references.Clear();
        }

        /// <summary>
        /// Checks the index whether the index is valid.
        /// </summary>
        /// <param name="index">Index to be checked.</param>
        /// <returns>The annotation at the specified one-based index.</returns>
        private Annotation CheckIndex(int index)
        {
            // The index is one-based. With Count 3, index 3 maps to entry 2, while 0 and 4 throw
            // IndexOutOfRangeException.
            if( index <= 0 )
                throw new System.IndexOutOfRangeException("Index start from 1.");
            
            if( index > this.Count )
                throw new System.IndexOutOfRangeException("Specified index exceeds range of collection.");

            return GetAnnotation(index);
        }

        /// <summary>
        /// Does no range check. Callers must pass a value from 1 to Count.
        /// </summary>
        internal Annotation GetAnnotation(int index)
        {
            return _references[index - 1].Resolve();
        }

        /// <summary>
        /// Copies the contents of the ICollection to an One-dimensional Array.
        /// </summary>
        /// <param name="array">The one-dimensional System.Array that is the destination of the elements copied from ICollection.</param>
        /// <param name="index">The zero-based index in array at which copying begins.</param>
        public void CopyTo(Annotation[] array, int index)
        {
            Annotation valueForIndex = null;
            // Copies what enumeration yields, starting at index, so skipped corrupted entries
            // leave no gaps. Running past the end of the array throws from SetValue.
            foreach (var value in this)
                array.SetValue(valueForIndex = value, index++);
        }

        /// <summary>
        /// Gets an IEnumerator for the ICollection.
        /// </summary>
        /// <returns>An enumerator over the annotations.</returns>
        IEnumerator IEnumerable.GetEnumerator()
        {
            return new AnnotationEnumerator(_references, _page);
        }

        /// <summary>
        /// Gets an IEnumerator for the ICollection.
        /// </summary>
        /// <returns>An ICollection instance that implements the IEnumerator.</returns>
        public IEnumerator<Annotation> GetEnumerator()
        {
            // Each call resolves every entry again to build a new snapshot.
            return new AnnotationEnumerator(_references, _page);
        }

        #endregion

        /// <summary>
        /// Accepts visitor's call.
        /// </summary>
        /// <param name="visitor">visitor.</param>
        public void Accept(AnnotationSelector visitor)
        {
            if (this.Count > 0)
            {
                Annotation annotation = null;
                // Cycle through all annotations in the collection
                foreach (Annotation annotation2 in this)
                {
                    // Null items are skipped rather than visited.
                    if ((annotation = annotation2) != null)
                    {
                        annotation.Accept(visitor);
                    }
                }
            }        
        }

        /// <summary>
        /// Deletes the specified Annotation object from the collection.
        /// </summary>
        /// <param name="annotation">Annotation to delete.</param>
        public void Delete(Annotation annotation)
        {
            // Removes the first entry with a matching level even when no annotation array exists.
            _references.RemoveAnnotation(annotation);
            if (annotationRoot.GetChildren().GetPageLabels() != null)
            {
                int index = -1;
                for (int a1 = 0; a1 < annotationRoot.GetChildren().GetPageLabels().GetCount(); a1++)
                {
                    // Array elements are matched on their parent node's level, and only the first
                    // match is removed.
                    if ((annotationRoot.GetChildren().GetPageLabels()[a1]).GetParentNode() != null
                        && (annotationRoot.GetChildren().GetPageLabels()[a1]).GetParentNode().GetLevel() == annotation.GetAnnotationNode().GetLevel())
                    {
                        index = a1;
                        break;
                    }
                }
                if (index != -1)
                    annotationRoot.GetChildren().GetPageLabels().RemoveAt(index);

                // A widget is also detached from its parent field, but only when the annotation
                // array exists.
                WidgetAnnotation widgetAnnotation = annotation as WidgetAnnotation;
                if (widgetAnnotation != null)
                {
                    Pdf.Forms.Field fld = widgetAnnotation.Parent;
                    if(fld != null) fld.DeleteAnnotation(annotation);
                }
            }
        }
 
        /// <summary>
        /// Clears this instance. Delete all annotations.
        /// </summary>
        public void Clear()
        {
            Delete();
        }

        /// <summary>
        /// Checks the specified instance of the specified Annotation object in the collection.
        /// </summary>
        /// <param name="annotation">Annotation to check</param>
        /// <returns>True if the collection contains specified annotation details.False otherwise.</returns>
        public bool Contains(Annotation annotation)
        {
            return _references.IndexOfAnnotation(annotation) >= 0;
        }

        /// <summary>
        /// Removes the first occurrence of a specific Annotation object from the collection.
        /// </summary>
        /// <param name="annotation">Annotation to be removed</param>
        /// <returns>True if the annotation is removed.False otherwise.</returns>
        public bool Remove(Annotation annotation)
        {
            // Check whether the annotation exists in the collection
            if (Contains(annotation))
            {
                // Returns true whenever Contains matched, whether or not an array element was
                // removed.
                Delete(annotation);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Gets the element at the specified index.
        /// </summary>
        /// <param name="index">The one-based index of the element to get.</param>
        /// <returns>The element at the specified index.</returns>
        public Annotation this[int index] => CheckIndex(index);

        /// <summary>
        /// Finds the annotation item by name.
        /// </summary>
        /// <param name="name">The annotation's name.</param>
        /// <returns>Annotation item with specified name.</returns>
        public Annotation FindByName(string name)
        {
            Annotation result = null;
            // Searches linearly from index 1 and returns the first annotation whose Name equals
            // the argument, or null. Unlike enumeration, a failure to resolve an entry propagates
            // from here.
            for (int i = 1; i <= this.Count; i++)
            {
                Annotation currentItem = this.GetAnnotation(i);
                if (currentItem.Name == name)
                {
                    result = currentItem;
                    break;
                }
            }
            return result;
        }

        /// <summary>
        /// Each annotation's actions are bound before its resources are released, because binding
        /// reads them.
        /// </summary>
        internal void ApplyAnnotationActions()
        {
            for (int i = 1; i <= this.Count; i++)
            {
                Annotation annot = GetAnnotation(i);
                BindActions(annot);
                annot.ReleaseResources();
            }
        }

        /// <summary>
        /// Binds actions to PDF document.
        /// </summary>
        /// <param name="a">The annotation.</param>
        private void BindActions(Annotation a)
        {
            PdfAction annotAction = null;
            // Every action in Actions is bound to the page's EngineDocument, and null items are
            // skipped.
            foreach (PdfAction action in a.Actions)
            {
                if ((annotAction = action) != null)
                {
                    annotAction.BindAction(_page.EngineDocument);
                }
            }

            // Widgets also carry an activation action and the AA-entry actions, which are bound
            // here.
            WidgetAnnotation wa = a as WidgetAnnotation;
            if (wa != null)
            {
                if (wa.OnActivated!= null)
                    wa.OnActivated.BindAction(_page.EngineDocument);
            }
 
            if (wa != null)
                this.BindLinkAnnotationAction(wa);

            // A link annotation's own Action is bound separately from its Actions list.
            LinkAnnotation la = a as LinkAnnotation;
                       if(la != null && la.Action != null)
                  la.Action.BindAction(_page.EngineDocument);
        }

        /// <summary>
        /// Binds actions to PDF document.
        /// </summary>
        /// <param name="a">The widget annotation.</param>
        private void BindLinkAnnotationAction(WidgetAnnotation a)
        {
            // Each AA entry is null when unset, so each one is checked before binding.
            if (a.Actions.OnCalculate != null)
                a.Actions.OnCalculate.BindAction(this._page.EngineDocument);
            if (a.Actions.OnEnter != null)
				a.Actions.OnEnter.BindAction(_page.EngineDocument);
			if (a.Actions.OnExit != null)
				a.Actions.OnExit.BindAction(_page.EngineDocument);
			if (a.Actions.OnFormat != null)
				a.Actions.OnFormat.BindAction(_page.EngineDocument);
			if (a.Actions.OnValidate != null)
				a.Actions.OnValidate.BindAction(_page.EngineDocument);
			if (a.Actions.OnClosePage != null)
				a.Actions.OnClosePage.BindAction(_page.EngineDocument);
			if (a.Actions.OnHidePage != null)
				a.Actions.OnHidePage.BindAction(_page.EngineDocument);
			if (a.Actions.OnLostFocus != null)
				a.Actions.OnLostFocus.BindAction(_page.EngineDocument);
			if (a.Actions.OnModifyCharacter != null)
				a.Actions.OnModifyCharacter.BindAction(_page.EngineDocument);
			if (a.Actions.OnOpenPage != null)
				a.Actions.OnOpenPage.BindAction(_page.EngineDocument);
			if (a.Actions.OnReceiveFocus != null)
				a.Actions.OnReceiveFocus.BindAction(_page.EngineDocument);
			if (a.Actions.OnShowPage != null)
				a.Actions.OnShowPage.BindAction(_page.EngineDocument);
			if (a.Actions.OnPressMouseBtn != null)
				a.Actions.OnPressMouseBtn.BindAction(_page.EngineDocument);
			if (a.Actions.OnReleaseMouseBtn != null)
				a.Actions.OnReleaseMouseBtn.BindAction(_page.EngineDocument);
                }
    }
}
