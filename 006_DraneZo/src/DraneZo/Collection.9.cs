/*
 * Reads the embedded-file collection dictionary from the document catalog and exposes it as a
 * schema, an item schema and a default entry, and returns the files sorted by that item schema.
 * GetDictionary finds the catalog entry, and Schema, GetItemSchema and DefaultEntry all read from
 * it. Schema and GetItemSchema each build their object on first use and cache it on the instance.
 * Sorting works on a copy of the enumerated files, so the collection's own order is left
 * unchanged.
 */
using System;
using System.Collections.Generic;
using DraneZo.Facades;

namespace DraneZo
{
    /// <summary>
    /// Represents PDF Document Embedded File Collection.
    /// </summary>
    public class Collection : EmbeddedFileCollection
    {
        private CollectionSchema _schema;
        private CollectionItemSchema _itemSchema;
        private IPropertyDictionary _collectionDictionary;

        /// <summary>
        /// Gets Collection Schema.
        /// </summary>
        public CollectionSchema Schema
        {
            get
            {
                // Once built, the cached schema is returned, so later changes to the catalog are
                // not reflected in this instance.
                if (this._schema != null)
                {
                    return this._schema;
                }

                if (this.GetDictionary() != null && this.GetDictionary().ContainsKey(StringTable2.GetString2(2121728148)))
                {
                    _schema =
                        new CollectionSchema(
                            this.GetDictionary()[StringTable2.GetString2(2121728148)].GetDocument());
                }
                else
                {
                    // When the dictionary or its schema entry is absent, an empty schema is
                    // cached, so callers never get null here.
                    _schema = new CollectionSchema();
                }

                return this._schema;
            }
        }

        internal CollectionItemSchema GetItemSchema()
        {
            if (this._itemSchema != null)
            {
                // Cached like Schema; the comparer in GetSortedCollection relies on this result.
                return this._itemSchema;
            }

            if (this.GetDictionary() != null && this.GetDictionary().ContainsKey(StringTable2.GetString2(2121728129)))
            {
                this._itemSchema =
                    new CollectionItemSchema(
                        this.GetDictionary()[StringTable2.GetString2(2121728129)].GetDocument());
            }
            else
            {
                this._itemSchema = new CollectionItemSchema();
            }

            return this._itemSchema;
        }

        private IPropertyDictionary GetDictionary()
        {
            // Only a found dictionary is cached; while the catalog has no such entry, null is
            // returned and the catalog is searched again on each call.
            if ((this._collectionDictionary == null) && DocumentCatalogAccessor.GetCatalog().GetDocument().ContainsKey(StringTable2.GetString2(2121728140)))
            {
                this._collectionDictionary = DocumentCatalogAccessor.GetCatalog().GetDocument()[StringTable2.GetString2(2121728140)].GetDocument();
            }

            return this._collectionDictionary;
        }

        /// <summary>
        /// Gets document's default collection item.
        /// </summary>
        public string DefaultEntry
        {
            get
            {
                if (this.GetDictionary() != null && this.GetDictionary().ContainsKey(StringTable2.GetString2(2122295434)))
                {
                    return this.GetDictionary()[StringTable2.GetString2(2122295434)]
                        .GetPrefix()
                        .GetLocalName();
                }

                // Null means there is no collection dictionary or no default entry key.
                return null;
            }
        }

        /// <summary>
        /// Gets document's collection files items according to sorted collection field definitions.
        /// </summary>
        /// <returns>Sorted collection items.</returns>
        public IList<FileSpecification> GetSortedCollection()
        {
            var list = new List<FileSpecification>(this);
            // Each sort builds a new comparer over the cached item schema.
            var comparer = new FileSpecComparer(this.GetItemSchema());
            list.Sort(comparer);
            return list;
        }
    }
}
