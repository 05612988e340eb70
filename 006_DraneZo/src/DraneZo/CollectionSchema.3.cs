/*
 * Builds a CollectionField for every entry of a schema dictionary during construction and serves
 * the fields by name.
 */
namespace DraneZo
{
    public class CollectionSchema
    {
        private IObjectDictionary dictionary;
        private System.Collections.Generic.Dictionary<string, CollectionField> fields = new System.Collections.Generic.Dictionary<string, CollectionField>();

        /// <summary>
        /// Leaves dictionary null, which gives no fields and a HasName that always returns false.
        /// </summary>
        internal CollectionSchema()
        {
        }

        /// <summary>
        /// One key is skipped, the same string-table entry that CollectionItem.LoadValues ignores.
        /// Every other entry must yield a dictionary through GetCollection, because CreateField
        /// wraps it in a CollectionField.
        /// </summary>
        internal CollectionSchema(IObjectDictionary dictionary)
        {
            this.dictionary = dictionary;
            if (this.dictionary != null)
            {
                foreach (System.Collections.Generic.KeyValuePair<string, IDocumentNode2> keyValuePair in this.dictionary)
                {
                    if (!(keyValuePair.Key == StringTable2.GetString2(-1499676679)))
                    {

                        this.fields[keyValuePair.Key] = this.CreateField(keyValuePair.Key);
                    }
                }
            }
        }

        public System.Collections.Generic.ICollection<CollectionField> AllFields => this.fields.Values;

        public System.Collections.Generic.ICollection<string> AllNames => this.fields.Keys;

        private CollectionField CreateField(string name)
        {
            return new CollectionField(this.dictionary[name].GetCollection());
        }

        /// <summary>
        /// Asks the underlying dictionary, not the built fields, so it can return true for the
        /// skipped key while GetCollectionField returns null for it.
        /// </summary>
        public bool HasName(string name)
        {
            return this.dictionary != null && this.dictionary.__n3b2ca6e350c2d64c9ff84e18(name);
        }

        public CollectionField GetCollectionField(string name)
        {
            if (this.fields.TryGetValue(name, out var field))
            {

                return field;
            }
            return null;
        }
    }
}
