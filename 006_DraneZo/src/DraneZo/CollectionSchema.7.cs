using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace DraneZo
{
    /// <summary>
    /// PDF document collection schema.
    /// </summary>
    public class CollectionSchema
    {
        private IPropertyDictionary _dictionary;
        private readonly Dictionary<string, CollectionField> _collectionSchemaDictionary =
            new Dictionary<string, CollectionField>();

        /// <summary>
        /// An empty schema has no fields, and HasName is always false.
        /// </summary>
        internal CollectionSchema()
        {
        }

        internal CollectionSchema(IPropertyDictionary dictionary)
        {
            this._dictionary = dictionary;
            if (this._dictionary != null)
            {
                // Every key except the one skipped below becomes a field, parsed eagerly at
                // construction.
                foreach (var key in this._dictionary)
                {
                    if (key.Key != StringTable2.GetString2(2122290902))
                    {
                        this._collectionSchemaDictionary[key.Key] = ParceFieldDictionary(key.Key);
                    }
                }
            }
        }

        /// <summary>
        /// Gets all collection fields.
        /// </summary>
        public System.Collections.Generic.ICollection<CollectionField> AllFields
        {
            // Live view in dictionary enumeration order, not sorted by field Order.
            get { return this._collectionSchemaDictionary.Values; }
        }

        /// <summary>
        /// Gets all fields names.
        /// </summary>
        public System.Collections.Generic.ICollection<string> AllNames
        {
            get { return this._collectionSchemaDictionary.Keys; }
        }

        private CollectionField ParceFieldDictionary(string key)
        {
            return new CollectionField(this._dictionary[key].GetDocument());
        }

        /// <summary>
        /// Determines whether contains field with specified name.
        /// </summary>
        /// <param name="name">Field name.</param>
        /// <returns>True if field exists, otherwise false.</returns>
        public bool HasName(string name)
        {
            // Checks the raw dictionary, not the parsed fields. So it returns true for the skipped
            // key, while GetCollectionField returns null for that key.
            return this._dictionary != null && this._dictionary.ContainsKey(name);
        }

        /// <summary>
        /// Gets collection field.
        /// </summary>
        /// <param name="name">Field name.</param>
        /// <returns>Collection field.</returns>
        public CollectionField GetCollectionField(string name)
        {
            CollectionField field;
            if (this._collectionSchemaDictionary.TryGetValue(name, out field))
            {
                return field;
            }

            // An unknown name returns null rather than throwing.
            return null;
        }
    }
}
