using System.Collections.Generic;
using System.Text;

namespace DraneZo
{
	/// <summary>
	/// Represents fields schema of the <see cref="Collection"/>.
	/// </summary>
	public class CollectionSchema
    {
		private IPdfDictionary m_schemaDictionary;
		private Dictionary<string, CollectionField> _fields = new Dictionary<string, CollectionField>();

		/// <summary>
		/// With no dictionary there are no fields, and HasName returns false for every name.
		/// </summary>
		internal CollectionSchema()
		{
		}

		internal CollectionSchema(IPdfDictionary dict)
		{
			m_schemaDictionary = dict;

			if (m_schemaDictionary != null)
			{
                // Every entry except the skipped key is turned into a CollectionField when the
                // schema is built.
                foreach (KeyValuePair<string, IDocumentNode3> entry in m_schemaDictionary)
				{
                    if (entry.Key == ResourceStrings.GetString(643887610))
						continue;

					_fields[entry.Key] = GetCollectionFieldItem(entry.Key);
				}
			}
		}

		/// <summary>
		/// Gets all the field objects of the schema.
		/// </summary>
		public System.Collections.Generic.ICollection<CollectionField> AllFields
		{
			get { return _fields.Values; }
		}

		/// <summary>
		/// Gets all the fields names of the schema.
		/// </summary>
		public System.Collections.Generic.ICollection<string> AllNames
		{
			get { return _fields.Keys; }
		}

		private CollectionField GetCollectionFieldItem(string s)
		{
			return new CollectionField(m_schemaDictionary[s].ToDictionary());
		}

		/// <summary>
		/// Returns if a field with certain name exists in this schema.
		/// </summary>
		public bool HasName(string name)
		{
			// Checks the raw dictionary, not _fields. So it returns true for the skipped key while
			// GetCollectionField returns null for it.
			return m_schemaDictionary != null && m_schemaDictionary.ContainsKey(name);
		}

		/// <summary>
		/// Gets the <see cref="CollectionField"/> object with certain name, or <see langword="null"/> if such field does not exists.
		/// </summary>
		/// <param name="name">Name of the field.</param>
		public CollectionField GetCollectionField(string name)
		{
			CollectionField iitem;
			// A missing name gives null rather than throwing.
			if (_fields.TryGetValue(name, out iitem))
				return iitem;

			return null;
		}
	}
}
