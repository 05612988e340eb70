using System;
using DraneZo;
using DraneZo.Annotations;
using System.Collections;
using System.Collections.Generic;

namespace DraneZo.Annotations
{
	/// <summary>
	/// Represents a collection of annotations.
	/// </summary>
	public sealed class AnnotationCollection : ICollection<Annotation>
	{
		private Page _parent;
		private AnnotationHolderList _remembered;
		internal IElement pageAnnotationHost;
		private readonly object _syncRoot = new object();

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="owner">Owner of the collection</param>
		internal AnnotationCollection(Page owner)
		{
			_remembered = new AnnotationHolderList();
			pageAnnotationHost = owner.hhjn;
			_parent = owner;
			// Only entries whose owner passes IsValidAnnotationType are remembered, so Count can
			// be smaller than the page's annotation array.
			if (owner.hhjn.GetStyle2().GetStrokeColor() != null)
			{
				foreach (IDocumentNode field in pageAnnotationHost.GetStyle2().GetStrokeColor())
				{
					if (field.GetOwner2() != null && IsValidAnnotationType(field.GetOwner2()))
					{
						_remembered.Add(new AnnotationHolder(StreamCopier.ecdo(field, pageAnnotationHost), owner));
					}
				}
			}
		}

		/// <summary>
		/// Creates the annotations array of the page if it does not exist yet.
		/// </summary>
		internal void EnsureAnnotationArray()
		{
			if (pageAnnotationHost.GetStyle2().GetStrokeColor() == null)
			{
				pageAnnotationHost.GetStyle2().SetStrokeColor(new PdfArray((INodeBase)pageAnnotationHost));
			}
		}

		#region ICollection Members

		/// <summary>
		/// Gets a value indicating whether the ICollection is synchronized (thread safe).
		/// </summary>
		public bool IsSynchronized => false;

		/// <summary>
		/// Gets an object that can be used to synchronize access to the ICollection.
		/// </summary>
		public object SyncRoot
		{
			get
			{
				return _syncRoot;
			}
		}

		/// <summary>
		/// Gets the number of elements contained in the ICollection.
		/// </summary>
		public int Count
		{
			get
			{
				return _remembered.Count;
			}
		}
		#endregion

		#region IList Members

		/// <summary>
		/// Gets a value indicating whether the IList is read-only.
		/// </summary>
		public bool IsReadOnly => false;
		#endregion

		/// <summary>
		/// Checks if the annotation is valid and can be added to this collection.
		/// </summary>
		/// <param name="annotation">Annotation object which should be checked.</param>
		private bool IsValidAnnotationType(INamedNodeCollection annotation)
		{
			if (annotation == null)
			{
				return false;
			}

			// Only a Subtype name other than "/Link" rejects the entry. A missing Subtype, or one
			// with no name value, is accepted.
			if (annotation.Contains("Subtype"))
			{
				if (annotation["Subtype"].GetNamedItem() != null)
				{
					if (annotation["Subtype"].GetNamedItem().GetNext() != "/Link")
					{
						return false;
					}
				}
			}

			return true;
		}

		/// <summary>
		/// Method which adds the annotation to specified collection
		/// and sets its rectange to take into account the page rotation.
		/// </summary>
		/// <param name="annotation">Annotation to be added.</param>
		/// <param name="considerRotation">Indicates whether page rotation should be taken into account.</param>
		public void Add(Annotation annotation, bool considerRotation)
		{
			// The reversed rotation matrix maps a rectangle given in the rotated view back to
			// unrotated page space. This overwrites Rect on the caller's object, so adding the
			// same object twice applies the mapping twice.
			if (considerRotation == true && _parent.Rotate != Rotation.None)
			{
				Rectangle rect = _parent.RotationMatrix.Reverse().Transform(annotation.Rect);
				annotation.Rect = rect;
			}

			Add(annotation);
		}

		/// <summary>
		/// Method which adds the annotation into specified collection.
		/// </summary>
		/// <param name="annotation">Annotation to be added.</param>
		public void Add(Annotation annotation)
		{
			// Only the exact WidgetAnnotation type may be added here. Its subclasses are rejected
			// by type name.
			if (annotation is WidgetAnnotation && annotation.GetType().Name != "WidgetAnnotation")
			{
				throw new System.ArgumentException("You should use the Widget.Add method to add new Widget annotations.");
			}

			// The page array must exist before the append below.
			this.EnsureAnnotationArray();

			// When the annotation's record does not share this page's GetStyle, it is copied in
			// through hdav().dtsj. The copy, not the caller's object, is then stored and
			// remembered.
			if (annotation.hbkk().GetStyle() != pageAnnotationHost.GetStyle())
			{
				IGraphicsNode dic = _parent.hhjm.hdav().dtsj((IDocumentNode)annotation.hbkk()) as IGraphicsNode;
				// /P is pointed at this page only if the source already has it. It is never added.
				if (annotation.hbkl().Contains("/P"))
				{
					dic.GetOwner2().Set("/P", (IDocumentNode)_parent.hhjn);
				}

				pageAnnotationHost.GetStyle2().GetStrokeColor().__n42bdb8a5e240e7d4dc6ad449((IDocumentNode)dic);
				_remembered.Add(new AnnotationHolder(dic, _parent));
			}
			else
			{
				/* Add annotation object to the Annotations array of the page dictionary */
				pageAnnotationHost.GetStyle2().GetStrokeColor().__n42bdb8a5e240e7d4dc6ad449((IDocumentNode)annotation.hbkk());
				_remembered.Add(new AnnotationHolder(annotation.hbkk(), _parent));
			}
		}

		/// <summary>
		/// Method to remove the annotation at specified index.
		/// </summary>
		/// <param name="index">Index where the annotation should be deleted.
		/// Value should be from the interval [1; Annotations.count].</param>
		/// <exception cref="ArgumentOutOfRangeException">Throws if the index is out of range.</exception>
		public void Delete(int index)
		{
			IPdfArray annots = pageAnnotationHost.GetStyle2().GetStrokeColor();
			if (annots == null || index < 1 || index > annots.__nae8e395f03884c0bc80e44e4())
			{
				throw new ArgumentOutOfRangeException("index", "Index is not between 1 and annotations count.");
			}

			this[index].__n9d4fa26f9cc9ae40ca9b6d91();
			// The array is zero-based, so public index 1 removes element 0.
			annots.__n46ec1fb54ea8b9d4dec22963(index - 1);
			_remembered.RemoveAt(index - 1);
		}

		/// <summary>
		/// Method which deletes all annotations on the page.
		/// </summary>
		public void Delete()
		{
			if (pageAnnotationHost.GetStyle2().GetStrokeColor() != null)
			{
				// The first entry is always removed until the array is empty, so index 1 stays
				// valid as the array shrinks.
				while (pageAnnotationHost.GetStyle2().GetStrokeColor().__nae8e395f03884c0bc80e44e4() > 0)
				{
					if (Count > 0)
					{
						this[1].__n9d4fa26f9cc9ae40ca9b6d91();

						if (this[1] is PDF3DAnnotation)
						{
							((PDF3DAnnotation)(this[1])).ClearImagePreview();
						}

						_remembered.RemoveAt(0);
					}

					pageAnnotationHost.GetStyle2().GetStrokeColor().__n46ec1fb54ea8b9d4dec22963(0);
				}
			}

			// The remembered list is cleared even when the page has no annotations array.
			_remembered.Clear();
		}

		/// <summary>
		/// Gets the element at the specified index.
		/// </summary>
		public Annotation this[int index]
		{
			get
			{
				// Indexes are one-based. With Count 3, the valid values are 1, 2 and 3, and 0
				// throws.
				if (index <= 0 || index > Count)
				{
					throw new System.IndexOutOfRangeException("Index was outside the bounds of the collection.");
				}

				return GetAnnotationUnchecked(index);
			}
		}

		/// <summary>
		/// Wraps the original annotation object into Annotation object.
		/// </summary>
		internal Annotation GetAnnotationUnchecked(int index)
		{
			// There is no bounds check here. Index 1 maps to the first remembered holder.
			return _remembered[index - 1].Resolve();
		}

		#region ICollection Members

		/// <summary>
		/// Copies the elements of the ICollection to an Array, starting at a particular index.
		/// </summary>
		/// <param name="array">The one-dimensional Array that is the destination of the elements copied from ICollection.
		/// The Array must have zero-based indexing.</param>
		/// <param name="index">The zero-based index in array at which copying begins.</param>
		public void CopyTo(Annotation[] array, int index)
		{
			foreach (Annotation annotation in this)
			{
				// The array length is not checked. If the array is too small, SetValue throws
				// after the earlier elements have already been written.
				array.SetValue(annotation, index++);
			}
		}
		#endregion

		#region IEnumerable Members

		/// <summary>
		/// Returns the enumerator object for this collection.
		/// </summary>
		System.Collections.IEnumerator IEnumerable.GetEnumerator()
		{
			return new AnnotationEnumerator(_remembered, _parent);
		}

		#endregion

		#region IEnumerable<Annotation> Members

		/// <summary>
		/// Returns the generic enumerator.
		/// </summary>
		public System.Collections.Generic.IEnumerator<Annotation> GetEnumerator()
		{
			return new AnnotationEnumerator(_remembered, _parent);
		}
		#endregion
		/// <summary>
		/// Makes an annotations selector visit all Annotations objects in this collection.
		/// </summary>
		/// <param name="visitor">Annotation selector.</param>
		public void Accept(AnnotationSelector visitor)
		{
			if (Count > 0)
			{
				foreach (Annotation annotation in this)
				{
					// Null entries are skipped rather than visited.
					if (null == annotation)
						continue;

					annotation.Accept(visitor);
				}
			}
		}

		/// <summary>
		/// Remove the specified annotation from annotations collection. If this annotation is a form field, it will be removed only if it contains only one widget annotation.
		/// </summary>
		/// <param name="annotation">Annotation which should be deleted.</param>
		/// <exception cref="ArgumentException">Throws when the specified annotation is widget annotation.</exception>
		public void Delete(Annotation annotation)
		{
			// The holder is removed before the page array is searched. When the page has no array,
			// only the remembered entry goes, and a widget's field is not updated.
			_remembered.RemoveAnnotation(annotation);

			int index = -1;

			if (pageAnnotationHost.GetStyle2().GetStrokeColor() != null)
			{
				for (int counter = 0; counter < pageAnnotationHost.GetStyle2().GetStrokeColor().__nae8e395f03884c0bc80e44e4(); counter++)
				{
					// The page array entry is matched to the annotation by GetWidth of their
					// records, and only the first match is removed.
					if (pageAnnotationHost.GetStyle2().GetStrokeColor()[counter].GetAttributeSet() != null && pageAnnotationHost.GetStyle2().GetStrokeColor()[counter].GetAttributeSet().GetWidth() == annotation.hbkk().GetWidth())
					{
						index = counter;
						break;
					}
				}

				if (index != -1)
				{
					pageAnnotationHost.GetStyle2().GetStrokeColor().__n46ec1fb54ea8b9d4dec22963(index);
				}

				WidgetAnnotation widgetAnnotation = annotation as WidgetAnnotation;

				if (widgetAnnotation != null)
				{
					DraneZo.Forms.Field parent = widgetAnnotation.Parent;

					if (parent == null)
					{
						return;
					}

					// Widgets are also detached from their field through hfcp. A widget with no
					// parent field stops here.
					parent.hfcp(annotation);
				}
			}
		}

		/// <summary>
		/// Method which deletes all annotations on the page.
		/// </summary>
		public void Clear()
		{
			Delete();
		}

		/// <summary>
		/// Determines whether the ICollection contains a specific value.
		/// </summary>
		/// <param name="annotation">The object to locate in the ICollection.</param>
		/// <returns>true if the Object is found in the ICollection; otherwise, false.</returns>
		public bool Contains(Annotation annotation)
		{
			return _remembered.IndexOfAnnotation(annotation) >= 0;
		}
		/// <summary>
		/// Removes the specified <see cref="Annotation"/> from the annotations collection.
		/// </summary>
		/// <param name="annotation">Annotation which should be removed.</param>
		/// <returns>true if removing is successful otherwise false.</returns>
		public bool Remove(Annotation annotation)
		{
			// When the annotation is not found, nothing is removed and Delete is not called.
			if (Contains(annotation))
			{
				Delete(annotation);
				return true;
			}

			return false;
		}
		/// <summary>
		/// Method to find annotation with specified Annotation.Name property.
		/// </summary>
		/// <param name="name">Value of the Annotation.Name to find.</param>
		/// <returns>Returns the annotation which has specified Annotation.Name. Null if the annotation was not found. </returns>
		public Annotation FindByName(string name)
		{
			Annotation result = null;

			for (int counter = 1; counter <= Count; counter++)
			{
				// Resolving here builds and caches each annotation up to the match.
				Annotation item = GetAnnotationUnchecked(counter);

				// This is ordinal string equality, and the first annotation with that name wins. A
				// null name matches an annotation whose Name is null.
				if (item.Name == name)
				{
					result = item;

					break;
				}
			}

			return result;
		}
		internal void ProcessAllAnnotations()
		{
			for (int counter = 1; counter <= Count; counter++)
			{
				Annotation ann = GetAnnotationUnchecked(counter);

				// An annotation's actions get the document before hbkq runs for it.
				AssignDocumentToActions(ann);

				ann.hbkq();
			}
		}
		private void AssignDocumentToActions(Annotation ann)
		{
			foreach (PdfAction action in ann.Actions)
			{
				/* Assign document to the action. */
				if (action == null)
					continue;

				action.__nf56950cef356b0232be8b418(_parent.hhjn);
			}

			WidgetAnnotation widgetAnnotation = ann as WidgetAnnotation;

			if (widgetAnnotation != null && widgetAnnotation.OnActivated != null)
			{
				widgetAnnotation.OnActivated.__nf56950cef356b0232be8b418(_parent.hhjn);
			}

			if (widgetAnnotation != null)
			{
				AssignDocumentToWidgetActions(widgetAnnotation);
			}

			if (ann is LinkAnnotation && ((LinkAnnotation)ann).Action != null)
			{
				((LinkAnnotation)ann).Action.__nf56950cef356b0232be8b418(_parent.hhjn);
			}
		}
		/// <summary>
		/// This covers each trigger of AnnotationActionCollection. A trigger added there needs a
		/// matching line here.
		/// </summary>
		private void AssignDocumentToWidgetActions(WidgetAnnotation widget)
		{
			/* Assign document to the actions of the field. */
			if (widget.Actions.OnCalculate != null)
			{
				widget.Actions.OnCalculate.__nf56950cef356b0232be8b418(_parent.hhjn);
			}

			if (widget.Actions.OnEnter != null)
			{
				widget.Actions.OnEnter.__nf56950cef356b0232be8b418(_parent.hhjn);
			}

			if (widget.Actions.OnExit != null)
			{
				widget.Actions.OnExit.__nf56950cef356b0232be8b418(_parent.hhjn);
			}

			if (widget.Actions.OnFormat != null)
			{
				widget.Actions.OnFormat.__nf56950cef356b0232be8b418(_parent.hhjn);
			}

			if (widget.Actions.OnValidate != null)
			{
				widget.Actions.OnValidate.__nf56950cef356b0232be8b418(_parent.hhjn);
			}

			if (widget.Actions.OnClosePage != null)
			{
				widget.Actions.OnClosePage.__nf56950cef356b0232be8b418(_parent.hhjn);
			}

			if (widget.Actions.OnHidePage != null)
			{
				widget.Actions.OnHidePage.__nf56950cef356b0232be8b418(_parent.hhjn);
			}

			if (widget.Actions.OnLostFocus != null)
			{
				widget.Actions.OnLostFocus.__nf56950cef356b0232be8b418(_parent.hhjn);
			}

			if (widget.Actions.OnModifyCharacter != null)
			{
				widget.Actions.OnModifyCharacter.__nf56950cef356b0232be8b418(_parent.hhjn);
			}

			if (widget.Actions.OnOpenPage != null)
			{
				widget.Actions.OnOpenPage.__nf56950cef356b0232be8b418(_parent.hhjn);
			}

			if (widget.Actions.OnReceiveFocus != null)
			{
				widget.Actions.OnReceiveFocus.__nf56950cef356b0232be8b418(_parent.hhjn);
			}

			if (widget.Actions.OnShowPage != null)
			{
				widget.Actions.OnShowPage.__nf56950cef356b0232be8b418(_parent.hhjn);
			}

			if (widget.Actions.OnPressMouseBtn != null)
			{
				widget.Actions.OnPressMouseBtn.__nf56950cef356b0232be8b418(_parent.hhjn);
			}

			if (widget.Actions.OnReleaseMouseBtn != null)
			{
				widget.Actions.OnReleaseMouseBtn.__nf56950cef356b0232be8b418(_parent.hhjn);
			}
		}

		#region Nested type: AnnotationEnumerator

		/// <summary>
		/// Enumerator class - stands to allow enumeration of the Annotations collection.
		/// </summary>
		private sealed class AnnotationEnumerator : IEnumerator<Annotation>
		{
			#region Fields

			private readonly List<Annotation> _annotations;
			private readonly Page _page;
			private int _position = -1;
			#endregion

			#region Constructors

			/// <param name="source">Array on which the enumerator should act.</param>
			/// <param name="parent">Page which owns the annotations.</param>
			public AnnotationEnumerator(List<AnnotationHolder> source, Page parent)
			{
				_annotations = new List<Annotation>();

				// The snapshot is taken here, so later changes to the collection are not seen by
				// this enumerator.
				foreach (AnnotationHolder annotationWrap in source)
				{
					try
					{
						_annotations.Add(annotationWrap.Resolve());
					}
					catch (System.Exception)
					{
						// A failing Resolve is skipped only when hhkc() is true, and the
						// enumeration then yields fewer items than Count. Otherwise the exception
						// reaches the caller.
						if (!parent.hhkc())
						{
							throw;
						}
					}
				}

				_page = parent;
			}
			#endregion

			#region Public/ Protected/ Internal methods

			/// <returns>True if the enumerator was successfully advanced to the next element; false if the enumerator has passed the end of the collection.</returns>
			/// <exception cref="System.InvalidOperationException">The collection was modified after the enumerator was created.</exception>
			public bool MoveNext()
			{
				// Current is valid only after MoveNext returned true. Before that, position -1
				// makes the list indexer throw.
				return ++_position < _annotations.Count;
			}

			/// <summary>
			/// Sets the enumerator to its initial position, which is before the first element in the collection.
			/// </summary>
			public void Reset()
			{
				_position = -1;
			}

			/// <summary>
			/// Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.
			/// </summary>
			public void Dispose()
			{
			}
			#endregion

			#region Properties 

			/// <returns>The current element in the collection.</returns>
			/// <exception cref="System.InvalidOperationException">The enumerator is positioned before the first element of the collection or after the last element.</exception>
			public Annotation Current => /* Returns the current object of the collection. */
			_annotations[_position];

			/// <returns>An <see cref="System.Object"/> that can be used to iterate through a collection.</returns>
			object System.Collections.IEnumerator.Current
			{
				get {
					return Current;
				}
			}
			#endregion
		}

		#endregion


		#region Nested type: AnnotationHolder
		/// <summary>
		/// Wraps either a record or an already built Annotation. Both constructors keep the record,
		/// so lookups by GetWidth work without resolving.
		/// </summary>
		private sealed class AnnotationHolder
		{
			private IGraphicsNode _record;
			private Annotation _annotation;
			private Page _page;

			/// <summary>
			/// Initializes a new instance of the AnnotationHolder class.
			/// </summary>
			/// <param name="annot">Original annotation object.</param>
			/// <param name="parent">Original page.</param>
			public AnnotationHolder(IGraphicsNode annot, Page parent)
			{
				/* Let's wrap the original object. */
				_record = annot;
				_page = parent;
			}

			/// <summary>
			/// Initializes a new instance of the AnnotationHolder class.
			/// </summary>
			/// <param name="annot">Annotation object.</param>
			/// <param name="parent">Original page.</param>
			public AnnotationHolder(Annotation annot, Page parent)
			{
				_annotation = annot;
				_page = parent;
				_record = _annotation.hbkk();
			}
			/// <returns>Unwraped object.</returns>
			public Annotation Resolve()
			{
				// The annotation is built on first access and cached, so repeated lookups of the
				// same entry return the same instance.
				if (null == _annotation)
				{
					_annotation = Annotation.hbla(_record, _page);
				}

				return _annotation;
			}
			/// <returns>Object.</returns>
			public IGraphicsNode GetRecord()
			{
				return _record;
			}
		}
		#endregion

		#region Nested type: AnnotationHolderList
		private sealed class AnnotationHolderList : List<AnnotationHolder>
		{
			/// <summary>
			/// Finds the position of the holder that wraps the same object as the specified annotation.
			/// </summary>
			/// <param name="annotation">Annotation to locate.</param>
			/// <returns>Zero-based position, or -1 if the annotation was not found.</returns>
			public int IndexOfAnnotation(Annotation annotation)
			{
				int index = -1;

				for (int counter = 0; counter < Count; counter++)
				{
					// Holders are matched by GetWidth of their records, and the first match is
					// returned.
					if (this[counter].GetRecord().GetWidth() == annotation.hbkk().GetWidth())
					{
						index = counter;
						break;
					}
				}

				return index;
			}

			/// <summary>
			/// Removes the holder that wraps the specified annotation.
			/// </summary>
			/// <param name="annotation">Annotation to remove.</param>
			/// <returns>true if the annotation was found and removed; otherwise false.</returns>
			public bool RemoveAnnotation(Annotation annotation)
			{
				int index = IndexOfAnnotation(annotation);

				if (index != -1)
				{
					// Only the first matching holder is removed.
					RemoveAt(index);
				}

				return index != -1;
			}
		}
		#endregion
	}
}
