/*
 * Reads the collection dictionary from the document catalog and exposes its schema, its default
 * entry and a sorted copy of the embedded files. The dictionary is found once and cached, and the
 * schema and collection info are built from its sub-entries on first use. Sorting uses a comparer
 * built from that collection info.
 */
using System;
using System.Collections.Generic;

namespace DraneZo
{
	/// <summary>
	/// A class representing an entire collection of files.
	/// </summary>
	public class Collection : EmbeddedFileCollection
	{
		private CollectionSchema m_schema;
		private CollectionInfo m_c_item;
		private IPdfDictionary m_collection_item;

		/// <summary>
		/// Gets the <see cref="CollectionSchema"/> object.
		/// </summary>
		public CollectionSchema Schema
		{
			get
			{
				if (m_schema != null)
					return m_schema;

                // With no collection dictionary or no schema entry, an empty schema is built and
                // cached, so later reads return it too.
                if (GetCollectionItem() != null && GetCollectionItem().ContainsKey(ResourceStrings.GetString(644376328)))
					m_schema = new CollectionSchema(GetCollectionItem()[ResourceStrings.GetString(644376328)].ToDictionary());
				else
					m_schema = new CollectionSchema();

				return m_schema;
			}
		}

		internal CollectionInfo GetCollectionInfo()
		{
			if (m_c_item != null)
				return m_c_item;

            if (GetCollectionItem() != null && GetCollectionItem().ContainsKey(ResourceStrings.GetString(644376381)))
				m_c_item = new CollectionInfo(GetCollectionItem()[ResourceStrings.GetString(644376381)].ToDictionary());
			else
				m_c_item = new CollectionInfo();

			return m_c_item;
		}

		private IPdfDictionary GetCollectionItem()
		{
            // While the catalog has no such entry the field stays null and the lookup repeats on
            // every call.
            if (m_collection_item == null && _catalog.GetNode().ToDictionary().ContainsKey(ResourceStrings.GetString(644376368)))
                m_collection_item = _catalog.GetNode().ToDictionary()[ResourceStrings.GetString(644376368)].ToDictionary();
			return m_collection_item;
		}

		/// <summary>
		/// Gets name of the embedded file dictionary entry.
		/// This dictionary is selected by viewer application.
		/// </summary>
		public string DefaultEntry
		{
			get
			{
				// Returns null when the dictionary or the entry is absent.
				if (GetCollectionItem() != null && GetCollectionItem().ContainsKey(ResourceStrings.GetString(643878822)))
					return GetCollectionItem()[ResourceStrings.GetString(643878822)].ToOptionSet().GetDescription();

				return null;
			}
		}

		/// <summary>
		/// Sorts the collection.
		/// </summary>
		/// <returns>The sorted collection.</returns>
		public System.Collections.Generic.IList<FileSpecification> GetSortedCollection()
		{
			// Sorting this copy leaves the collection's own order unchanged.
			var list = new System.Collections.Generic.List<FileSpecification>(this);

			IComparer<FileSpecification> simular = new FileSpecComparer(GetCollectionInfo());
			list.Sort(simular);

			return list;
		}
	}
}
