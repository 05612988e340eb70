/*
 * Exposes the document catalog's "Collection" dictionary through lazily built views: a sort order,
 * a schema and a default entry. It also returns the embedded file specifications sorted by that
 * order. GetCollectionDictionary looks up the "Collection" key in the catalog root when first
 * needed. GetSortOrder and Schema build their objects from its "CI" and "Schema" entries, or fall
 * back to empty ones, and cache the result. GetSortedCollection copies this collection's items and
 * sorts the copy with a FieldComparer built from GetSortOrder.
 */
using System;
using System.Collections.Generic;



namespace DraneZo
{
    public class Collection : EmbeddedFileCollection
    {
        #region fields
        private CollectionSchema _collectionSchema;
        private FieldOrder _sortOrder;
        private IMutableDictionary _collectionDictionary;
        #endregion

        #region dictionary sortschema
        /// <summary>
        /// The FieldOrder is built once and cached in _sortOrder, so later calls return the same
        /// object even if the dictionary changes. With no collection dictionary or no "CI" key, an
        /// empty FieldOrder is cached instead of null, so callers always get an object.
        /// </summary>
        internal FieldOrder GetSortOrder()
        {
            if (_sortOrder != null)
                return _sortOrder;
            if (GetCollectionDictionary() != null && GetCollectionDictionary().ContainsKey("CI"))
            {
                _sortOrder = new FieldOrder(GetCollectionDictionary()["CI"].GetRoot());
            }
            else
            {
                _sortOrder = new FieldOrder();
            }
            return _sortOrder;
        }
        #endregion

        #region dictionary collection
        /// <summary>
        /// Only a found dictionary is cached. If the catalog root has no "Collection" key, the
        /// field stays null and the lookup repeats on every call, so each caller checks the result
        /// for null.
        /// </summary>
        private IMutableDictionary GetCollectionDictionary()
        {
            if (_collectionDictionary == null &&
                Document.GetCatalog().GetRoot().ContainsKey("Collection"))
                _collectionDictionary = Document.GetCatalog().GetRoot()["Collection"].GetRoot();
            return _collectionDictionary;
        }
        #endregion

        #region properties
        /// <summary>
        /// Follows the same lazy pattern as GetSortOrder. Without a "Schema" entry an empty
        /// CollectionSchema is cached, and its HasName returns false for every name.
        /// </summary>
        public CollectionSchema Schema
        {
            get
            {
                if (_collectionSchema != null)
                {
                    return _collectionSchema;
                }
                if (GetCollectionDictionary() != null && GetCollectionDictionary().ContainsKey("Schema"))
                {
                    _collectionSchema = new CollectionSchema(GetCollectionDictionary()["Schema"].GetRoot());
                }
                else
                {
                    _collectionSchema = new CollectionSchema();
                }
                return _collectionSchema;
            }
        }

        /// <summary>
        /// Not cached: the "D" entry is read through its filter on each access, and null is
        /// returned when the dictionary or the key is absent.
        /// </summary>
        public string DefaultEntry
        {
            get
            {
                if (GetCollectionDictionary() != null && GetCollectionDictionary().ContainsKey("D"))
                {
                    return GetCollectionDictionary()["D"].GetFilter().GetValueS();
                }
                else
                {
                    return null;
                }
            }
        }
        #endregion
        #region methods
        #region public methods
        /// <summary>
        /// returns collection sorted by catalog sort schema
        /// </summary>
        public IList<FileSpecification> GetSortedCollection()
        {
            // Sorting a copy leaves this collection's own order untouched, and the returned list
            // is a new List the caller may change.
            var result = new List<FileSpecification>(this);
            result.Sort(new FieldComparer(GetSortOrder()));
            return result;
        }
        #endregion
        #endregion
    }
}
