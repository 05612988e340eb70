/*
 * Builds a map from field name to CollectionField out of a named-node collection, creating one
 * CollectionField per key except one reserved key, each from the nested collection under that key.
 * Lookups by name return null for unknown names, and the parameterless constructor gives an empty
 * schema.
 */
namespace DraneZo
{
    using System;
    using System.Collections.Generic;

    public class CollectionSchema
    {
        // Fields
        private Dictionary<string, CollectionField> fields;
        private INamedNodeCollection dictionary;

        // Methods
        internal CollectionSchema()
        {
            this.fields = new Dictionary<string, CollectionField>();
        }

        internal CollectionSchema(INamedNodeCollection p0)
        {
            this.fields = new Dictionary<string, CollectionField>();
            this.dictionary = p0;
            // A null dictionary leaves the schema empty, just like the parameterless constructor.
            if (this.dictionary != null)
            {
                foreach (KeyValuePair<string, IDocumentNode> pair in this.dictionary)
                {
                    if (pair.Key == StringTable.bcuv(516014273))
                    {
                        continue;
                    }
                    this.fields[pair.Key] = this.CreateField(pair.Key);
                }
            }
        }

        private CollectionField CreateField(string p0)
        {
            return new CollectionField(this.dictionary[p0].GetOwner2());
        }

        public bool HasName(string name)
        {
            // This checks the raw dictionary rather than fields, so it is also true for the
            // reserved key, which GetCollectionField answers with null.
            return (this.dictionary != null) && this.dictionary.Contains(name);
        }

        public CollectionField GetCollectionField(string name)
        {
            CollectionField field;
            if (this.fields.TryGetValue(name, out field))
            {
                return field;
            }
            return null;
        }

        // Properties
        public ICollection<CollectionField> AllFields
        {
            get
            {
                return this.fields.Values;
            }
        }

        public ICollection<string> AllNames
        {
            get
            {
                return this.fields.Keys;
            }
        }
    }
}
