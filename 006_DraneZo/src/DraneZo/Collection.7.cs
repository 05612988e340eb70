namespace DraneZo
{
	/// <summary>
	/// Gets or sets the portfolio collection.
	/// </summary>
	public class Collection : EmbeddedFileCollection
	{
		/// <summary>
		/// The collection schema.
		/// </summary>
		private CollectionSchema schema;

		/// <summary>
		/// The collection sort information.
		/// </summary>
		private CollectionSortInfo sortInfo;

		/// <summary>
		/// The collection dictionary.
		/// </summary>
		private IPropertyMap collectionDictionary;

		/// <summary>
		/// Gets a collection schema.
		/// </summary>
		public CollectionSchema Schema
		{
			get
			{
				// The schema is parsed once and cached, so later edits to the underlying
				// dictionary are not reflected.
				if (this.schema != null)
				{
					return this.schema;
				}
				if ((this.GetCollectionDictionary() != null) && this.GetCollectionDictionary().ContainsKey(nameof(Schema)))
				{
					this.schema = new CollectionSchema(this.GetCollectionDictionary()[nameof(Schema)].ToDictionary());
				}
				else
				{
					// A portfolio without a schema entry gets an empty schema instead of null.
					this.schema = new CollectionSchema();
				}
				return this.schema;
			}
		}
		/// <summary>
		/// Gets a collection sorted order.
		/// </summary>
		internal CollectionSortInfo GetSortInfo()
		{
			if (this.sortInfo != null)
			{
				return this.sortInfo;
			}
			// This uses the same lazy caching as Schema; a missing entry yields default sort info.
			if ((this.GetCollectionDictionary() != null) && this.GetCollectionDictionary().ContainsKey(ResourceStrings.GetString(8470909)))
			{
				this.sortInfo = new CollectionSortInfo(this.GetCollectionDictionary()[ResourceStrings.GetString(8470909)].ToDictionary());
			}
			else
			{
				this.sortInfo = new CollectionSortInfo();
			}
			return this.sortInfo;
		}

		private IPropertyMap GetCollectionDictionary()
		{
			// The result is cached only when the catalog has a Collection entry; otherwise null is
			// returned and the lookup repeats on every call.
			if ((this.collectionDictionary == null) && (DocumentCatalog.GetRootObject().ToDictionary().ContainsKey("Collection")))
			{
				this.collectionDictionary = DocumentCatalog.GetRootObject().ToDictionary()["Collection"].ToDictionary();
			}
			return this.collectionDictionary;
		}

		/// <summary>
		/// Gets the name of the default entry.
		/// </summary>
		public string DefaultEntry
		{
			get
			{
				// Returns null when the catalog has no collection or the collection has no D
				// entry.
				if ((GetCollectionDictionary() != null) && (GetCollectionDictionary().ContainsKey("D")))
				{
					return GetCollectionDictionary()["D"].ToTextBuffer().GetName();
				}
				return null;
			}
		}
		/// <summary>
		/// Gets a collection prepared for displaying in time of enumeration.
		/// </summary>
		/// <returns>The prepared collection.</returns>
		public System.Collections.Generic.IList<FileSpecification> GetSortedCollection()
		{
			// The files are copied so that sorting never reorders the collection itself. List.Sort
			// is unstable, so files that compare equal may swap places.
			System.Collections.Generic.List<FileSpecification> files = new System.Collections.Generic.List<FileSpecification>(this);
			SortComparer comparer = new SortComparer(this.GetSortInfo());
			files.Sort(comparer);
			return files;
		}
	}
}
