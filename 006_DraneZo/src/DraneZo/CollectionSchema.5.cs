using System.Collections.Generic;

namespace DraneZo
{
	/// <summary>
	/// Represents a portfolio schema dictionary.
	/// </summary>
	public class CollectionSchema
	{
		/// <summary>
		/// The schema dictionary.
		/// </summary>
		private IPropertyMap _entry;

		/// <summary>
		/// Collection of fields.
		/// </summary>
		private Dictionary<string, CollectionField> fields = new Dictionary<string, CollectionField>();

		/// <summary>
		/// Collection schema constructor.
		/// </summary>
		internal CollectionSchema()
		{
		}

		/// <summary>
		/// Collection schema constructor.
		/// </summary>
		/// <param name="dictionary">Collection schema entry</param>
		internal CollectionSchema(IPropertyMap dictionary)
		{
			this._entry = dictionary;
			// A null dictionary gives an empty schema, and HasName then returns false for every
			// name.
			if (this._entry == null)
			{
				return;
			}
			foreach (KeyValuePair<string, PdfObject> pair in this._entry)
			{
				// This reserved key is not a field and gets no CollectionField.
				if (!(pair.Key == ResourceStrings.GetString(8917851)))
				{
					// Each remaining entry is read as a field dictionary, keyed by its entry name.
					this.fields[pair.Key] = this.CreateField(pair.Key);
				}
			}
		}

		/// <summary>
		/// Gets a collection of portfolio collection fields.
		/// </summary>
		public System.Collections.Generic.ICollection<CollectionField> AllFields => this.fields.Values;

		/// <summary>
		/// Gets a collection of names of all portfolio collection fields.
		/// </summary>
		public System.Collections.Generic.ICollection<string> AllNames => this.fields.Keys;

		/// <summary>
		/// Returns a collection field.
		/// </summary>
		/// <param name="name">The name of field.</param>
		/// <returns></returns>
		private CollectionField CreateField(string name)
		{
			return new CollectionField(this._entry[name].ToDictionary());
		}

		/// <summary>
		/// Determines whether the dictionary contains a specific name.
		/// </summary>
		/// <param name="name">The name.</param>
		/// <returns></returns>
		public bool HasName(string name)
		{
			// This checks the raw dictionary rather than the parsed fields, so it returns true for
			// the skipped key while GetCollectionField returns null for it.
			return this._entry != null && this._entry.ContainsKey(name);
		}

		/// <summary>
		/// Gets a collection field with a specific name.
		/// </summary>
		/// <param name="name">The name of field.</param>
		/// <returns></returns>
		public CollectionField GetCollectionField(string name)
		{
			CollectionField field;
			if (this.fields.TryGetValue(name, out field))
			{
				return field;
			}
			// Returns null for unknown names and for the skipped key.
			return null;
		}
	}
}
