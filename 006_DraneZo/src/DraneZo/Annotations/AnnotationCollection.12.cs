using DraneZo.Annotations;
using DraneZo.Forms;
using System;
using System.Collections;
using System.Collections.Generic;

namespace DraneZo.Annotations
{

	/// <summary>Represents a collection of annotations.</summary>
	public sealed class AnnotationCollection : ICollection<Annotation>, IEnumerable<Annotation>, IEnumerable
	{
		/// <summary>
		/// Entries are matched by the start index of their node, not by object reference. A
		/// different Annotation instance over the same node therefore counts as the same entry.
		/// </summary>
		private sealed class AnnotationEntryList : List<AnnotationEntry>
		{
			/// <summary>Finds an item.</summary>
			/// <returns>Item index. </returns>
			/// <param name="annotation">Searched item.</param>
			public int FindIndexOfAnnotation(Annotation annotation)
			{
				// Returns -1 when nothing matches. Only the first match is used.
				int num = -1;
				for (int i = 0; i < base.Count; i++)
				{
					if (base[i].GetDictionary().GetStartIndex() == annotation.GetAnnotationNode().GetStartIndex())
					{
						num = i;
						break;
					}
				}
				return num;
			}

			/// <summary>Removes item from list.</summary>
			/// <param name="annotation">Annotation to remove.</param>
			/// <returns>Returns true if item was removed, false otherwise.</returns>
			public bool RemoveEntry(Annotation annotation)
			{
				int num = FindIndexOfAnnotation(annotation);
				if (num != -1)
				{
					RemoveAt(num);
				}
				// Only the first matching entry is removed, and the result says whether one was
				// found.
				return num != -1;
			}
		}
		/// <summary>
		/// Takes a snapshot of the annotations when it is constructed. Later Add or Delete calls do
		/// not change an enumeration that is already running.
		/// </summary>
		private sealed class AnnotationEnumerator : IEnumerator<Annotation>, IDisposable, IEnumerator
		{
			private readonly List<Annotation> m_enties;

			private readonly Page m_page;

			private int m_index = -1;

			/// <summary>Gets the element in the collection at the current position of the enumerator. </summary>
			/// <returns>The element in the collection at the current position of the enumerator.</returns>
			public Annotation Current
			{
				get
				{
					return m_enties[m_index];
				}
			}

			object IEnumerator.Current
			{
				get
				{
					return Current;
				}
			}

			public AnnotationEnumerator(List<AnnotationEntry> entries, Page page)
			{
				m_enties = new List<Annotation>();
				foreach (AnnotationEntry entry in entries)
				{
					try
					{
						m_enties.Add(entry.GetAnnotation());
					}
					catch (Exception)
					{
						// An entry whose annotation cannot be created is skipped once the page is
						// loaded. Before that, the exception propagates.
						if (!page.isPageLoaded())
						{
							throw;
						}
					}
				}
				m_page = page;
			}

			/// <summary>Enumerato will move to the next element</summary>
			/// <returns>Returns true if element is found, false otherwise.</returns>
			public bool MoveNext()
			{
				int index = 0;
				// Both branches advance by one. From -1 the index becomes 0, and from 0 it becomes
				// 1, so the first call points at the first element.
				m_index = ((m_index + 1 != 0) ? (index = m_index + 1) : index);
				return index < m_enties.Count;
			}

			/// <summary>Resets the enumerator</summary>
			public void Reset()
			{
				m_index = -1;
			}

			/// <summary>Cleans up enumerator</summary>
			public void Dispose()
			{
			}
		}

		/// <summary>
		/// Holds the node and creates the Annotation object lazily on first access.
		/// </summary>
		private sealed class AnnotationEntry
		{
			private IListNode m_model;

			private Annotation m_annotation;

			private Page m_page;

			public AnnotationEntry(IListNode model, Page page)
			{
				this.m_model = model;
				this.m_page = page;
			}

			public AnnotationEntry(Annotation annotation, Page page)
			{
				this.m_annotation = annotation;
				this.m_page = page;
				// The node comes from the annotation so that start-index lookups match entries
				// added this way.
				m_model = m_annotation.GetAnnotationNode();
			}

			public Annotation GetAnnotation()
			{
				if (this.m_annotation == null)
				{
					// Created once, then cached, so repeated indexing returns the same instance.
					this.m_annotation = Annotation.Create(this.m_model, this.m_page);
				}
				return this.m_annotation;
			}

			public IListNode GetDictionary()
			{
				return this.m_model;
			}
		}

		private Page m_page;

		private AnnotationEntryList m_annotationsList;

		internal PageDictionary pageDictionary;

		private readonly object m_sync = new object();

		/// <summary>Gets a value indicating whether access to the collection is synchronized (thread safe). </summary>
		/// <returns>true if access to the collection is synchronized (thread safe); otherwise, false.</returns>
		public bool IsSynchronized
		{
			get
			{
				// Not synchronized. Callers that share the collection across threads can lock on
				// SyncRoot.
				return false;
			}
		}

		/// <summary>Gets an object that can be used to synchronize access to the collection.</summary>
		/// <returns>An object that can be used to synchronize access to the collection.</returns>
		public object SyncRoot
		{
			get
			{
				return this.m_sync;
			}
		}

		/// <summary>Gets number of items in the collections</summary>
		public int Count
		{
			get
			{
				return m_annotationsList.Count;
			}
		}

		/// <summary>Gets a value indicating whether access is read only.</summary>
		/// <returns>True if the collection is read only, false otherwise</returns>
		public bool IsReadOnly
		{
			get
			{
				return false;
			}
		}

		internal AnnotationCollection(Page page)
		{
			m_annotationsList = new AnnotationEntryList();
			pageDictionary = page.pageDict;
			m_page = page;
			// When the page has no annotations array, the collection starts empty.
			if (page.pageDict.GetDocumentBuilder().GetCursor() == null)
			{
				return;
			}
			foreach (IPdfObject annot in pageDictionary.GetDocumentBuilder().GetCursor())
			{
				// Only items whose parent passes isValidAnnotation are listed. Each one wraps a
				// clone obtained from the factory cache.
				if (annot.GetParent() != null && this.isValidAnnotation(annot.GetParent()))
				{
					m_annotationsList.Add(new AnnotationEntry(AnnotationFactory.CreateDictCloneFromCache(annot, pageDictionary), page));
				}
			}
		}

		/// <summary>
		/// Creates the annotations array of the page when it is missing.
		/// </summary>
		internal void EnsureAnnotationArray()
		{
			if (this.pageDictionary.GetDocumentBuilder().GetCursor() == null)
			{
				this.pageDictionary.GetDocumentBuilder().SetCursor(new AnnotationChangeRecord(this.pageDictionary));
			}
		}

		private bool isValidAnnotation(IDictionaryNode model)
		{
			if (model == null)
			{
				return false;
			}
			// An annotation is rejected when it has an AP entry whose items' inner value is
			// anything other than "loadOnly".
			if (model.IsPropertyExists("AP") && model["AP"].GetItems() != null && model["AP"].GetItems().GetInner() != "loadOnly")
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Adds an annotation to the collection
		/// </summary>
		/// <param name="annotation">Annotation to add</param>
		/// <param name="considerRotation">Rotates annotation according to page rotation</param>
		public void Add(Annotation annotation, bool considerRotation)
		{
		    // Only when requested and the page is rotated, the Rect is mapped through the reversed
		    // rotation matrix. This changes the caller's annotation in place before it is added.
		    if (considerRotation && this.m_page.Rotate != Rotation.None)
		    {
		        var rect = this.m_page.RotationMatrix.Reverse().Transform(annotation.Rect);
		        annotation.Rect = rect;
		    }
		
		    this.Add(annotation);
		}
		
		/// <summary>Adds an annotation to the collection</summary>
		/// <param name="annotation">Annotation to add</param>
		public void Add(Annotation annotation)
		{
			IListNode node = null;
			// Widget annotations are refused unless their runtime type name is "Form".
			if (annotation is WidgetAnnotation && annotation.GetType().Name != "Form")
			{
				throw new ArgumentException("WidgetAnnotation should be added to a form's annotations collection.");
			}
			// Creates the annotations array first, because the cursor used below is null without
			// it.
			EnsureAnnotationArray();
			// When the annotation node belongs to another cross-reference table, the node resolved
			// through this document's file is stored. The entry wraps that node, so indexing later
			// returns a different Annotation object than the one passed in.
			if (annotation.GetAnnotationNode().XrefTable() != pageDictionary.XrefTable())
			{
				node = m_page.pdfDocument.GetPdfFileMutable().FindDictionarySafe(annotation.GetAnnotationNode()) as IListNode;
				// P is repointed to this page only if the source already had a P entry.
				if (annotation.GetAnnotationDictionary().IsPropertyExists("P"))
				{
					node.GetParent().SetItem("P", m_page.pageDict);
				}
				pageDictionary.GetDocumentBuilder().GetCursor().Add(node);
				m_annotationsList.Add(new AnnotationEntry(node, m_page));
			}
			else
			{
				pageDictionary.GetDocumentBuilder().GetCursor().Add(annotation.GetAnnotationNode());
				m_annotationsList.Add(new AnnotationEntry(annotation.GetAnnotationNode(), m_page));
			}
		}

		/// <summary>Removes annotation at given index</summary>
		/// <param name="index">Annotation index in collection (index numbering starts with 1) </param>
		public void Delete(int index)
		{
			IObjectList annots = pageDictionary.GetDocumentBuilder().GetCursor();
			// The index is 1-based and checked against Count.
			if (index < 1 || index > Count)
			{
				throw new ArgumentOutOfRangeException("index", "index of annotation to delete is not valid.");
			}
			// The annotation is disposed before its node leaves the array.
			Annotation annotation = this[index];
			var startIndex = annotation.GetAnnotationNode().GetStartIndex();
			annotation.Dispose();
			m_annotationsList.RemoveAt(index - 1);
			for (int i = 0; i < annots.GetCount(); i++)
			{
				if (annots[i].GetDefaultColorSpace() != null && annots[i].GetDefaultColorSpace().GetStartIndex() == startIndex)
				{
					annots.RemoveAt(i);
					break;
				}
			}
		}

		/// <summary>Deletes all annotations from collection </summary>
		public void Delete()
		{
			if (pageDictionary.GetDocumentBuilder().GetCursor() != null)
			{
				for (int i = 1; i <= Count; i++)
				{
					// Each listed annotation is disposed. 3D annotations also have their preview
					// image cleared.
					this[i].Dispose();
					if (this[i] is PDF3DAnnotation)
						(this[i] as PDF3DAnnotation).ClearImagePreview();
				}
				while (pageDictionary.GetDocumentBuilder().GetCursor().GetCount() > 0)
				{
					// Always removes the head of the array until the array is empty.
					pageDictionary.GetDocumentBuilder().GetCursor().RemoveAt(0);
				}
			}
			m_annotationsList.Clear();
		}

		/// <summary>Gets annotation by its index</summary>
		/// <param name="index">Annotation index (starts with 1) </param>
		/// <returns>Annotation under specified index</returns>
		private Annotation GetAnnotation(int index)
		{
			// The index is 1-based, so 0 or any value above Count throws.
			if (index <= 0 || index > Count)
			{
				throw new IndexOutOfRangeException("index out of bound");
			}
			return GetAnnotationByIndex(index);
		}

		internal Annotation GetAnnotationByIndex(int index)
		{
			// Converts the 1-based index to a 0-based list position. Example: index 1 maps to
			// position 0.
			return this.m_annotationsList[index - 1].GetAnnotation();
		}

		/// <summary> Visits each annotation in this collection with given visitor class</summary>
		/// <param name="visitor">Visitor class </param>
		public void Accept(AnnotationSelector visitor)
		{
			if (Count > 0)
			{
				foreach (Annotation item in this)
				{
					if (!(item == null))
					{
						item.Accept(visitor);
					}
				}
			}
		}

		/// <summary>Deletes annotation from collection</summary>
		/// <param name="annotation">Annotation to remove </param>
		public void Delete(Annotation annotation)
		{
			// The entry list is updated before the page array. The array lookup again compares
			// node start indexes.
			m_annotationsList.RemoveEntry(annotation);
			int num = -1;
			if (pageDictionary.GetDocumentBuilder().GetCursor() != null)
			{
				for (int i = 0; i < pageDictionary.GetDocumentBuilder().GetCursor().GetCount(); i++)
				{
					if (pageDictionary.GetDocumentBuilder().GetCursor()[i].GetDefaultColorSpace() != null && pageDictionary.GetDocumentBuilder().GetCursor()[i].GetDefaultColorSpace().GetStartIndex() == annotation.GetAnnotationNode().GetStartIndex())
					{
						num = i;
						break;
					}
				}
				if (num != -1)
				{
					pageDictionary.GetDocumentBuilder().GetCursor().RemoveAt(num);
				}
				// Only widgets need the extra step of detaching from their parent field.
				if (!(annotation is WidgetAnnotation widgetAnnotation))
				{
					return;
				}
				Field parent = widgetAnnotation.Parent;
				if (parent != null)
				{
					parent.RemoveWidgetAnnotation(annotation);
				}
			}
		}

		/// <summary>Clears the collection</summary>
		public void Clear()
		{
			Delete();
		}

		/// <summary>Identifies if collection contains given annotation</summary>
		/// <param name="annotation">Annotation to look for</param>
		/// <returns>True if collection contains specified annotation, false otherwise</returns>
		public bool Contains(Annotation annotation)
		{
			return m_annotationsList.FindIndexOfAnnotation(annotation) >= 0;
		}

		/// <summary>Removes given annotation</summary>
		/// <param name="annotation">Annotation to remove</param>
		/// <returns>True if annotation was removed, false otherwise</returns>
		public bool Remove(Annotation annotation)
		{
			// Delete reports nothing, so membership is checked first to produce the bool result.
			if (Contains(annotation))
			{
				Delete(annotation);
				return true;
			}
			return false;
		}

		/// <summary>Copies collection to array</summary>
		/// <param name="array">Destination array</param>
		/// <param name="index">Destination array index where collections should be copied</param>
		public void CopyTo(Annotation[] array, int index)
		{
			// Goes through the enumerator, so entries it skips are not copied. The array must have
			// room from index on.
			foreach (Annotation item in this)
			{
				array.SetValue(item, index);
				index++;
			}
		}

		/// <summary>Gets the enumerator for the collection</summary>
		/// <returns>Enumerator for the collection</returns>
		IEnumerator IEnumerable.GetEnumerator()
		{
			return new AnnotationEnumerator(m_annotationsList, m_page);
		}

		/// <summary>Gets the enumerator for the collection</summary>
		/// <returns>Enumerator for the collection</returns>
		public IEnumerator<Annotation> GetEnumerator()
		{
			return new AnnotationEnumerator(m_annotationsList, m_page);
		}

		/// <summary> Gets annotation from collection by its index</summary>
		/// <param name="index">Annotation index (index numbering starts with 1)</param>
		/// <returns>Annotation object from collection</returns>
		public Annotation this[int index]
		{
			get
			{
				return GetAnnotation(index);
			}
		}
		/// <summary>Gets annotation by its name</summary>
		/// <param name="name">Annotation name</param>
		/// <returns>First annotation with given name, null if annotation with given name does not exists</returns>
		public Annotation FindByName(string name)
		{
			// Ordinal comparison; the first match wins. Returns null when no name matches, and a
			// null name matches an annotation whose Name is null.
			Annotation result = null;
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

		internal void ProcessAllActions()
		{
			for (int i = 1; i <= Count; i++)
			{
				// Each annotation has its actions processed and then Update is called, one
				// annotation at a time.
				Annotation annotation = GetAnnotationByIndex(i);
				ProcessActions(annotation);
				annotation.Update();
			}
		}

		private void ProcessActions(Annotation annotation)
		{
			foreach (PdfAction action in annotation.Actions)
			{
				// Null entries are skipped.
				if (action == null)
				{
					continue;
				}
				action.Process(m_page.pageDict);
			}
			WidgetAnnotation widget = annotation as WidgetAnnotation;
			// For widgets, OnActivated runs before the named event actions. Link annotations also
			// process their single Action.
			if (widget != null && widget.OnActivated != null)
			{
				widget.OnActivated.Process(m_page.pageDict);
			}
			if (widget != null)
			{
				ProcessWidgetActions(widget);
			}
			LinkAnnotation link = annotation as LinkAnnotation;
			if (link != null && link.Action != null)
			{
				link.Action.Process(m_page.pageDict);
			}
		}

		private void ProcessWidgetActions(WidgetAnnotation widget)
		{
			// This array fixes the processing order. Unset properties are null and are skipped
			// below.
			PdfAction[] actions = new PdfAction[]
			{
				widget.Actions.OnCalculate,
				widget.Actions.OnEnter,
				widget.Actions.OnExit,
				widget.Actions.OnFormat,
				widget.Actions.OnValidate,
				widget.Actions.OnClosePage,
				widget.Actions.OnHidePage,
				widget.Actions.OnLostFocus,
				widget.Actions.OnModifyCharacter,
				widget.Actions.OnOpenPage,
				widget.Actions.OnReceiveFocus,
				widget.Actions.OnShowPage,
				widget.Actions.OnPressMouseBtn,
				widget.Actions.OnReleaseMouseBtn
			};
			foreach (PdfAction action in actions)
			{
				if (action != null)
				{
					action.Process(m_page.pageDict);
				}
			}
		}
	}
}
