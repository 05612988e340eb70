using System;
using System.Collections;
using System.Collections.Generic;
using DraneZo.Forms;

namespace DraneZo.Annotations
{
	/// Represents a collection of annotations parsed from the document.
	public sealed class AnnotationCollection : ICollection<Annotation>
	{
		private readonly Page _page;
		/// <summary>
		/// Holds one wrapper per annotation this collection exposes. Public indexes are 1-based and
		/// map to position index - 1 in this list.
		/// </summary>
		private readonly AnnotationItemList _supportCollection;
		internal IDocumentNode3 pdfPage;
		private readonly object _syncRoot = new object();

		internal AnnotationCollection(Page page)
		{
			_supportCollection = new AnnotationItemList();
			pdfPage = page.pdfPage;
			_page = page;
			// A page without an annotation array gives an empty collection. Entries with no
			// dictionary, or that fail the 3D preview filter, are skipped, so Count can be lower
			// than the raw array length.
			if (page.pdfPage.GetLayout().GetAnnotations() != null)
			{
				foreach (IDomElement pdfAnnotation in pdfPage.GetLayout().GetAnnotations())
				{
					if (pdfAnnotation.GetClassList() != null && NotHugeImagePreviewFor3DAnnotation(pdfAnnotation.GetClassList()))
					{
						_supportCollection.Add(new AnnotationWrapper(AnnotationFactory.CreateAnnotation(pdfAnnotation, pdfPage), page));
					}
				}
			}
		}

		internal void EnsureAnnotationArray()
		{
			// Creates the array only when it is missing. Add calls this first because it appends
			// straight to the array.
			if (pdfPage.GetLayout().GetAnnotations() != null)
				return;

			pdfPage.GetLayout().SetAnnotations(new AnnotationObjectWrapper((IObjectNode)pdfPage));
		}

		/// <summary>
		/// Gets a value indicating whether this instance is synchronized.
		/// </summary>
		/// <value><c>true</c> if this instance is synchronized; otherwise, <c>false</c>.</value>
		public bool IsSynchronized => false;

		/// <summary>
		/// Gets the synchronize root.
		/// </summary>
		/// <value>The synchronize root.</value>
		public object SyncRoot => _syncRoot;

		/// Gets the number of annotations in the annotation collection.
		public int Count => _supportCollection.Count;

		/// <summary>
		/// Gets a value indicating whether this collection is read-only.
		/// </summary>
		/// <value><c>true</c> if readonly; otherwise, <c>false</c>.</value>
		public bool IsReadOnly => false;

		private bool NotHugeImagePreviewFor3DAnnotation(IStyleMap dict)
		{
			if (dict is null)
				return false;

			// An entry is dropped only when this key exists and its style name equals one fixed
			// constant. Every other non-null dictionary is kept.
			if (dict.ContainsKey(StringTable.GetString(391533387)) && dict[StringTable.GetString(391533387)].GetStyle()?.GetName() == StringTable.GetString(392076939))
				return false;

			return true;
		}

		/// <summary>
		/// Adds the specified annotation.
		/// </summary>
		/// <param name="annotation">The annotation.</param>
		/// <param name="considerRotation">Value indicating whether to consider rotation of the Page object when adding an annotation</param>
		public void Add(Annotation annotation, bool considerRotation)
		{
			// The rectangle is mapped through the inverse of the page rotation so it lands where
			// intended on the rotated page. This changes the caller's annotation.Rect in place.
			if (considerRotation && _page.Rotate != Rotation.None)
			{
				Rectangle rect = _page.RotationMatrix.Reverse().Transform(annotation.Rect);
				annotation.Rect = rect;
			}

			Add(annotation);
		}

		/// <summary>
		/// Adds the specified annotation.
		/// </summary>
		/// <param name="annotation">The annotation.</param>
		public void Add(Annotation annotation)
		{
			// A widget is accepted only when its concrete type name matches one fixed name; any
			// other widget type throws.
			if (annotation is WidgetAnnotation && annotation.GetType().Name != StringTable.GetString(392078212))
				throw new ArgumentException(StringTable.GetString(392078255));
			EnsureAnnotationArray();
			// An annotation owned by another document is copied into this one. The array and the
			// wrapper list then hold the copy, not the caller's object.
			if (annotation.ActualAnnotation.GetDocument() != pdfPage.GetDocument())
			{
				var clone = _page.PdfDocument.GetDocumentInfo().ObjectToObject((IDomElement)annotation.ActualAnnotation) as IActivatable;
				// When the source dictionary has this key, the copy's entry is pointed at this
				// page.
				if (annotation.Dict.ContainsKey(StringTable.GetString(391535466)))
				{
					clone.GetClassList().Set(StringTable.GetString(391535466), (IDomElement)_page.pdfPage);
				}

				pdfPage.GetLayout().GetAnnotations().Add((IDomElement)clone);
				_supportCollection.Add(new AnnotationWrapper(clone, _page));
			}
			else
			{
				pdfPage.GetLayout().GetAnnotations().Add((IDomElement)annotation.ActualAnnotation);
				_supportCollection.Add(new AnnotationWrapper(annotation.ActualAnnotation, _page));
			}
		}

		/// <summary>
		/// Deletes the annotation at the specified index.
		/// </summary>
		/// <param name="index">The index.</param>
		public void Delete(int index)
		{
			IItemList3 annots = pdfPage.GetLayout().GetAnnotations();
			// Bounds are checked against the raw array count, with a 1-based index.
			if (index < 1 || index > annots.GetCount())
				throw new ArgumentOutOfRangeException(StringTable.GetString(392077838), StringTable.GetString(392077829));
			// OnRemove runs while the annotation can still be looked up by index, before the array
			// entry is removed.
			InternalAnnotationAt(index).OnRemove();
			annots.RemoveAt(index - 1);
			_supportCollection.RemoveAt(index - 1);
		}

		/// <summary>
		/// Deletes all annotations.
		/// </summary>
		public void Delete()
		{
			if (pdfPage.GetLayout().GetAnnotations() != null)
			{
				while (pdfPage.GetLayout().GetAnnotations().GetCount() > 0)
				{
					// The loop always works on the first entry (index 1, array position 0) until
					// the array is empty.
					if (Count > 0)
					{
						InternalAnnotationAt(1).OnRemove();

						// Delete image preview of 3D annotation
						if (InternalAnnotationAt(1) is PDF3DAnnotation)
							(InternalAnnotationAt(1) as PDF3DAnnotation).ClearImagePreview();
						_supportCollection.RemoveAt(0);
					}
					pdfPage.GetLayout().GetAnnotations().RemoveAt(0);
				}
			}

			_supportCollection.Clear();
		}

		private Annotation InternalAnnotationAt(int index)
		{
			// Valid range is 1..Count, where Count is the size of the wrapper list.
			if (index <= 0 || index > Count)
				throw new IndexOutOfRangeException(StringTable.GetString(392077873));

			return GetAnnotationByIndex(index);
		}

		/// <summary>
		/// Has no bounds check of its own, so callers must pass a value in 1..Count.
		/// </summary>
		internal Annotation GetAnnotationByIndex(int index) => _supportCollection[index - 1].GetAnnotation();

		/// <summary>
		/// Copies to.
		/// </summary>
		/// <param name="array">The array.</param>
		/// <param name="index">The index.</param>
		public void CopyTo(Annotation[] array, int index)
		{
			foreach (Annotation annotation in this)
			{
				// Writes one element per enumerated annotation, starting at index. An array that
				// is too short makes SetValue throw.
				array.SetValue(annotation, index++);
			}
		}

		IEnumerator IEnumerable.GetEnumerator() => new AnnotationEnumerator(_supportCollection, _page);

		/// <summary>
		/// Gets an enumerator that can iterate through annotations.
		/// </summary>
		/// <returns>An <see cref="IEnumerator{T}"/> object that can iterate through annotations contained in the current collection.</returns>
		public IEnumerator<Annotation> GetEnumerator() => new AnnotationEnumerator(_supportCollection, _page);

		/// <summary>
		/// Accepts the specified visitor.
		/// </summary>
		/// <param name="visitor">The visitor.</param>
		public void Accept(AnnotationSelector visitor)
		{
			if (Count > 0)
			{
				foreach (Annotation annotation in this)
				{
					// Null entries are skipped, so the visitor only sees real annotations.
					if (annotation == null)
						continue;
					annotation.Accept(visitor);
				}
			}
		}

		/// <summary>
		/// Deletes the specified annotation.
		/// </summary>
		/// <param name="annotation">The annotation.</param>
		public void Delete(Annotation annotation)
		{
			// The wrapper list is updated first. The raw array entry is then found by matching the
			// owner node id against the annotation's id, and only the first match is removed.
			_supportCollection.RemoveAnnotation(annotation);
			int index = -1;

			if (pdfPage.GetLayout().GetAnnotations() != null)
			{
				for (int i = 0; i < pdfPage.GetLayout().GetAnnotations().GetCount(); i++)
				{
					if (pdfPage.GetLayout().GetAnnotations()[i].GetOwnerNode() != null && pdfPage.GetLayout().GetAnnotations()[i].GetOwnerNode().GetId() == annotation.ActualAnnotation.GetId())
					{
						index = i;
						break;
					}
				}

				if (index != -1)
					pdfPage.GetLayout().GetAnnotations().RemoveAt(index);

				// A widget is also detached from its parent field. A widget with no parent stops
				// here.
				var widgetAnnotation = annotation as WidgetAnnotation;
				if (widgetAnnotation != null)
				{
					Field parent = widgetAnnotation.Parent;
					if (parent == null)
						return;
					parent.RemoveWidget(annotation);
				}
			}
		}

		/// <summary>
		/// Clears this instance.
		/// </summary>
		public void Clear() => Delete();

		/// <summary>
		/// Determines whether the specified annotation contains annotation.
		/// </summary>
		/// <param name="annotation">The annotation.</param>
		/// <returns><c>true</c> if the specified annotation contains annotation; otherwise, <c>false</c>.</returns>
		public bool Contains(Annotation annotation) => _supportCollection.IndexOfAnnotation(annotation) >= 0;

		/// Removes the specified annotation.
		public bool Remove(Annotation annotation)
		{
			if (Contains(annotation))
			{
				Delete(annotation);
				return true;
			}

			return false;
		}

		/// <summary>
		/// Gets the <see cref="Annotation"/> with the specified index.
		/// </summary>
		/// <value>The <see cref="Annotation"/>.</value>
		public Annotation this[int index] => InternalAnnotationAt(index);

		/// Finds the annotation by the specified name.
		/// The name is of an annotation.
		/// The annotation or null if it is not found.
		public Annotation FindByName(string name)
		{
			Annotation result = null;
			// Returns the first match in collection order. Names compare with ==, which is ordinal
			// and case-sensitive.
			for (int i = 1; i <= Count; i++)
			{
				Annotation annotation = GetAnnotationByIndex(i);
				if (annotation.Name == name)
				{
					result = annotation;
					break;
				}
			}

			return result;
		}

		internal void InvalidateAll()
		{
			for (int i = 1; i <= Count; i++)
			{
				GetAnnotationByIndex(i).GetPageReference();
				continue;
			}
		}

		private sealed class AnnotationEnumerator : IEnumerator<Annotation>
		{
			private readonly List<Annotation> firstList;
			private readonly Page _page;
			private int position = -1;

			/// <summary>
			/// Takes a snapshot when created, so later changes to the collection are not seen.
			/// </summary>
			public AnnotationEnumerator(List<AnnotationWrapper> annotations, Page page)
			{
				firstList = new List<Annotation>();
				foreach (AnnotationWrapper annotation in annotations)
				{
					try
					{
						firstList.Add(annotation.GetAnnotation());
					}
					catch (Exception)
					{
						// When the page reports sync from the document, an annotation that fails
						// to build is left out, so the enumeration can be shorter than Count.
						// Otherwise the exception propagates.
						if (!page.IsSyncPageFromDocument())
							throw;
					}
				}

				_page = page;
			}

			public bool MoveNext()
			{
				// Position keeps advancing past the end. Reading Current after MoveNext returns
				// false throws from the List indexer.
				return (position = this.position + 1) < firstList.Count;
			}

			public void Reset() => position = -1;
			public void Dispose() { }
			public Annotation Current => firstList[position];
			object IEnumerator.Current => Current;
		}

		private sealed class AnnotationWrapper
		{
			private IActivatable _rawAnnotation;
			private Annotation _annotation;
			private Page _page;

			public AnnotationWrapper(IActivatable annot, Page page)
			{
				_rawAnnotation = annot;
				_page = page;
			}

			public AnnotationWrapper(Annotation annot, Page page)
			{
				_annotation = annot;
				_page = page;
				_rawAnnotation = _annotation.ActualAnnotation;
			}

			public Annotation GetAnnotation()
			{
				// Built on first access and cached, so the same Annotation instance is returned on
				// every later call.
				if (_annotation == null)
					_annotation = Annotation.GetByDictionary(_rawAnnotation, _page);
				return _annotation;
			}

			public IActivatable GetRawAnnotation() => _rawAnnotation;
		}

		private sealed class AnnotationItemList : List<AnnotationWrapper>
		{
			public int IndexOfAnnotation(Annotation annotation)
			{
				int result = -1;
				for (int i = 0; i < Count; i++)
				{
					// Identity is the object id, and the first matching wrapper wins; -1 means
					// none matched.
					if (this[i].GetRawAnnotation().GetId() == annotation.ActualAnnotation.GetId())
					{
						result = i;
						break;
					}
				}

				return result;
			}

			public bool RemoveAnnotation(Annotation annotation)
			{
				int index = IndexOfAnnotation(annotation);
				if (index != -1)
					RemoveAt(index);
				return index != -1;
			}
		}
	}
}
