using System;
using System.Collections;
namespace DraneZo.InteractiveFeatures.Annotations
{
	/// <summary>
	/// Represents the annotations collection used for managing Annotation objects within <see cref="T:DraneZo.Page" />.
	/// </summary>
	public sealed class AnnotationCollection : ICollection, IEnumerable
	{
		private Page page;
		private IList annotations;
		internal ns5.IPage interface31_0;
		private readonly object syncRoot = new object();
		/// <summary>
		/// Creates an empty annotation array on the page when it has none, so Add can always
		/// append.
		/// </summary>
		internal void EnsureAnnotationArray()
		{
			if (this.interface31_0.imethod_45().imethod_10() == null)
			{
				this.interface31_0.imethod_45().imethod_11(new PdfModel.PdfArray((PdfModel.IPdfContext)this.interface31_0));
			}
		}
		/// <summary>
		/// Gets a value indicating whether the current collection instance is synchronized (thread safe).
		/// </summary>
		/// <returns>false.</returns>
		public bool IsSynchronized
		{
			get
			{
				return false;
			}
		}
		/// <summary>
		/// Gets an object that can be used to synchronize access to the AnnotationCollection.
		/// </summary>
		public object SyncRoot
		{
			get
			{
				return this.syncRoot;
			}
		}
		/// <summary>
		/// Gets the number of elements contained in the AnnotationCollection. You can retrieve the value of this property to find out how many items are contained in the AnnotationCollection.
		/// </summary>
		public int Count
		{
			get
			{
				return this.annotations.Count;
			}
		}
		/// <summary>
		/// Fills the cache with the page's raw annotation entries; Annotation objects are created
		/// lazily on access.
		/// </summary>
		internal AnnotationCollection(Page ownerPage)
		{
			this.annotations = new ArrayList();
			this.interface31_0 = ownerPage.interface31_0;
			this.page = ownerPage;
			if (ownerPage.interface31_0.imethod_45().imethod_10() != null)
			{
				foreach (PdfModel.IPdfValue current in this.interface31_0.imethod_45().imethod_10())
				{
					this.annotations.Add(PdfConversion.PdfDictionaryHelper.smethod_5(current, this.interface31_0));
				}
			}
		}
		/// <summary>
		/// Adds a new annotation to the AnnotationCollection.
		/// </summary>
		/// <param name="annotation">Annotation object to add to the AnnotationCollection.</param>
		/// <exception cref="T:System.ArgumentException">Widgets can&#39;t be added directly into page annotation collection. Use page Form property.</exception>
		public void Add(Annotation annotation)
		{
			// Only subclasses of WidgetAnnotation are rejected; an object whose exact type is
			// WidgetAnnotation passes this test.
			if (annotation.GetType().IsSubclassOf(typeof(WidgetAnnotation)))
			{
				throw new ArgumentException("Widgets can't be added directly into page annotation collection. Use page Form property.");
			}
			this.EnsureAnnotationArray();
			// Appends to the page array and to the cached list, so Count and the indexer see the
			// new annotation in this instance.
			this.interface31_0.imethod_45().imethod_10().imethod_40(annotation.GetEngineObject());
			this.annotations.Add(annotation);
		}
		/// <summary>
		/// Deletes an annotation from the AnnotationCollection by the specified index.
		/// </summary>
		/// <param name="index">The index of an annotation to delete.</param>
		/// <exception cref="T:System.ArgumentOutOfRangeException">Value of index is out of range [1, N].</exception>
		/// <exception cref="T:System.IndexOutOfRangeException">Index is out of bounds.</exception>
		public void Delete(int index)
		{
			PdfModel.IPdfArray annotationArray = this.interface31_0.imethod_45().imethod_10();
			if (index < 1 || index > annotationArray.imethod_39())
			{
				throw new ArgumentOutOfRangeException("index", "Value of index is out of range [1, N]");
			}
			annotationArray.imethod_44(index - 1);
			this.annotations.RemoveAt(index - 1);
		}
		/// <summary>
		/// Deletes all annotations from the AnnotationCollection.
		/// </summary>
		public void Delete()
		{
			// Removes from the front until empty; a page with no annotation array is left
			// unchanged.
			if (this.interface31_0.imethod_45().imethod_10() != null)
			{
				while (this.interface31_0.imethod_45().imethod_10().imethod_39() > 0)
				{
					this.interface31_0.imethod_45().imethod_10().imethod_44(0);
				}
				this.annotations.Clear();
			}
		}
		/// <summary>
		/// One-based lookup that replaces a cached raw dictionary with its Annotation object, so
		/// later calls return the same instance.
		/// </summary>
		private Annotation GetAnnotation(int index)
		{
			Annotation annotation;
			if (index > 0 && index <= this.Count)
			{
				Document.smethod_4(index);
				annotation = (this.annotations[index - 1] as Annotation);
				if (annotation == null)
				{
					annotation = Annotation.CreateFromDictionary((this.annotations[index - 1] as PdfModel.IAnnotationDictionary), this.page);
					this.annotations[index - 1] = annotation;
				}
			}
			else
			{
				throw new IndexOutOfRangeException("Invalid index: index should be in the range [1..n] where n equals to the annotations count.");
			}
			return annotation;
		}
		/// <summary>
		/// Copies the annotation from the index to the specified array.
		/// </summary>
		/// <remarks>
		/// Annotation type is derived from <see cref="T:DraneZo.InteractiveFeatures.Annotations.Annotation" />.
		/// </remarks>
		/// <param name="array">Array to copy the annotations to.</param>
		/// <param name="index">Index of AnnotationCollection the items copied from.</param>
		/// <exception cref="T:System.ArgumentException">Array can be only Object[] or Annotation[].</exception>
		public void CopyTo(Array array, int index)
		{
			// Only object[] and Annotation[] are accepted, so a derived annotation array type is
			// rejected even if all items would fit.
			if (array.GetType() != typeof(object[]) && array.GetType() != typeof(Annotation[]))
			{
				throw new ArgumentException("Array can be only Object[] or Annotation[].");
			}
			foreach (Annotation annotation in this)
			{
				array.SetValue(annotation, index++);
			}
			Document.smethod_6(array);
		}
		/// <summary>
		/// Returns IEnumerator object to enumerate annotations in the collection.
		/// </summary>
		/// <returns>IEnumerator object.</returns>
		public IEnumerator GetEnumerator()
		{
			return new AnnotationCollection.AnnotationEnumerator(this.annotations, this.page);
		}
		/// <summary>
		/// Provides the ability to select annotations in the AnnotationCollection by specifying the search criteria.
		/// </summary>
		/// <param name="visitor">The AnnotationSelector object which determines the annotations to be selected.</param>
		public void Accept(AnnotationSelector visitor)
		{
			// Null entries are skipped so a dictionary that could not be turned into an annotation
			// does not stop the visit.
			if (this.Count > 0)
			{
				foreach (Annotation annotation in this)
				{
					if (annotation != null)
					{
						annotation.Accept(visitor);
					}
				}
			}
		}
		/// <summary>
		/// Deletes the specified annotation from the AnnotationCollection.
		/// </summary>
		/// <param name="annotation">The annotation to delete.</param>
		public void Delete(Annotation annotation)
		{
			// Looks for the wrapper first, then for its engine object, because the cache can hold
			// either form.
			int num = this.annotations.IndexOf(annotation);
			if (num == -1)
			{
				num = this.annotations.IndexOf(annotation.GetEngineObject());
			}
			if (num != -1)
			{
				// Removes from the page array only when the index is still in range, then always
				// from the cache.
				if (num < this.interface31_0.imethod_45().imethod_10().imethod_39())
				{
					this.interface31_0.imethod_45().imethod_10().imethod_44(num);
				}
				this.annotations.RemoveAt(num);
			}
		}
		/// <summary>
		/// Gets the <see cref="T:DraneZo.InteractiveFeatures.Annotations.Annotation" /> at the specified position.
		/// </summary>
		/// <value>Index of the annotation.</value>
		/// <returns><see cref="T:DraneZo.InteractiveFeatures.Annotations.Annotation" /> object at the specified position.</returns>
		/// <exception cref="T:System.IndexOutOfRangeException">Invalid index: index should be in the range [1..n] where n equals to the annotations count.</exception>
		public Annotation this[int index]
		{
			get
			{
				return this.GetAnnotation(index);
			}
		}
		/// <summary>
		/// Enumerates the cached list and fails if its count changed since creation; unlike the
		/// indexer, it does not store the objects it creates.
		/// </summary>
		private class AnnotationEnumerator : IEnumerator
		{
			private readonly IList list;

			private readonly int initialCount;

			private int position = -1;

			private readonly Page page;

			public bool MoveNext()
			{
				if (this.list.Count != this.initialCount)
				{
					throw new InvalidOperationException("Collection was modified; enumeration operation may not execute.");
				}
				return !Document.smethod_3(this.position + 2) && ++this.position < this.list.Count;
			}

			public void Reset()
			{
				this.position = -1;
			}

			public object Current
			{
				// Each read of Current on a raw entry builds a new Annotation, so two reads can
				// give different instances.
				get
				{
					Document.smethod_4(this.position + 1);
					Annotation annotation = this.list[this.position] as Annotation;
					if (annotation == null)
					{
						annotation = Annotation.CreateFromDictionary((this.list[this.position] as PdfModel.IAnnotationDictionary), this.page);
					}
					return annotation;
				}
			}

			public AnnotationEnumerator(IList list, Page page)
			{
				this.list = list;
				this.initialCount = this.list.Count;
				this.page = page;
			}
		}
	}
}
