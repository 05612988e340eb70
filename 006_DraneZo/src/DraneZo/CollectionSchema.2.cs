namespace DraneZo
{
    /// <summary>
    /// Represents the Schema dictionary entry of portfolio dictionary.
    /// </summary>
    public class CollectionSchema
    {
        private INamedObjectCollection schemaDictionary;
        private System.Collections.Generic.Dictionary<string, CollectionField> fields = new System.Collections.Generic.Dictionary<string, CollectionField>();

        internal CollectionSchema()
        {
        }

        internal CollectionSchema(INamedObjectCollection schemaDictionary)
        {
            this.schemaDictionary = schemaDictionary;
            if (this.schemaDictionary != null)
            {
                foreach (System.Collections.Generic.KeyValuePair<string, IDocumentObject> fieldPair in this.schemaDictionary)
                {
                    // Every entry except the reserved key becomes a field, keyed by its entry
                    // name.
                    if (fieldPair.Key != ResourceStrings.ezih(936656685))
                    {
                        this.fields[fieldPair.Key] = CreateField(fieldPair.Key);
                    }
                }
            }
        }

        /// <summary>
        /// Gets all fields.
        /// </summary>
        public System.Collections.Generic.ICollection<CollectionField> AllFields
        {
            // These are live views of the fields dictionary, and their order is not guaranteed.
            get { return this.fields.Values; }
        }

        /// <summary>
        /// Gets all field names.
        /// </summary>
        public System.Collections.Generic.ICollection<string> AllNames
        {
            get { return this.fields.Keys; }
        }

        #region Methods

        private CollectionField CreateField(string name)
        {
            return new CollectionField(this.schemaDictionary[name].__nce988007bbac7410c647fb11());
        }

        /// <summary>
        /// Checks whether collection schema contains field with given name
        /// </summary>
        /// <param name="name">Name of field to check</param>
        /// <returns>Returns true if field with given name is in collection schema; false instead.</returns>
        public bool HasName(string name)
        {
            // Reads the schema dictionary, not fields. It can therefore return true for the
            // reserved key while GetCollectionField returns null for it.
            return this.schemaDictionary != null && this.schemaDictionary.__n2df2806579443dbb33beeca3(name);
        }

        /// <summary>
        /// Gets the schema field with the specified name.
        /// </summary>
        /// <param name="name">The name of the desired field</param>
        /// <returns>Field object or null reference, if the name does not exist</returns>
        public CollectionField GetCollectionField(string name)
        {
            // An unknown name returns null rather than throwing.
            if (fields.TryGetValue(name, out CollectionField field))
            {
                return field;
            }

            return null;
        }

        #endregion
    }
}
