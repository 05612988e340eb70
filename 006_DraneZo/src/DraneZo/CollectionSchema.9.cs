using System.Collections.Generic;

namespace DraneZo
{
    /// <summary>
    /// Represents the schema dictionary within a collection dictionary
    /// <see cref="https://help.adobe.com/en_US/acrobat/pdf/Portfolio_PDF_IN010.pdf"/>
    /// </summary>
    public class CollectionSchema
    {
        private Dictionary<string, CollectionField> fields = new Dictionary<string, CollectionField>();
        private IPdfDictionary dictionary;

        internal CollectionSchema()
        {
        }

        internal CollectionSchema(IPdfDictionary rawDictionary)
        {
            dictionary = rawDictionary;
            // A null dictionary leaves fields empty, so AllFields and AllNames are empty.
            if (dictionary != null)
            {
                foreach (KeyValuePair<string, IPage> pair in dictionary)
                {
                    // This key is not a field definition; CollectionItem skips the same key.
                    if (pair.Key != ResourceStrings.GetText(-924813272))
                    {
                        // Fields are keyed by the raw dictionary key, not by CollectionField.Name.
                        // Each entry's value is taken through GetCatalog.
                        fields[pair.Key] = GetProperty(pair.Key);
                    }
                }
            }
        }

        /// <summary>
        /// Gets all Collection field schema dictionary
        /// </summary>
        public ICollection<CollectionField> AllFields => fields.Values;

        /// <summary>
        /// Gets the all names schema dictionary
        /// </summary>
        /// <value>Collection of field names</value>
        public ICollection<string> AllNames => fields.Keys;

        private CollectionField GetProperty(string name)
        {
            return new CollectionField(dictionary[name].GetCatalog());
        }

        /// <summary>
        /// Get with specified field name
        /// </summary>
        /// <param name="name">field nane</param>
        public bool HasName(string name)
        {
            // This queries the raw dictionary rather than fields, so the key skipped in the
            // constructor answers true here while GetCollectionField returns null for it.
            return dictionary != null && dictionary.ContainsKey(name);
        }

        /// <summary>
        /// Gets a Collection field with specified field name
        /// </summary>
        /// <param name="name">field name</param>
        /// <returns>Returns the Collection field or null if the field does not exist.</returns>
        public CollectionField GetCollectionField(string name)
        {
            CollectionField field;
            if (fields.TryGetValue(name, out field))
            {
                return field;
            }

            // An unknown name returns null instead of throwing.
            return null;
        }
    }
}
