/*
 * Builds a CollectionField for each key of a schema dictionary except "Collection" and lets
 * callers look the fields up by name. The fields are created once in the constructor, so the
 * schema reflects the dictionary as it was then.
 */
using System.Collections.Generic;

namespace DraneZo
{
    public class CollectionSchema
    {
        private IMutableDictionary _map;
        private Dictionary<string, CollectionField> _fieldCollection = new Dictionary<string, CollectionField>();

        #region constructors
        internal CollectionSchema()
        {
        }

        internal CollectionSchema(IMutableDictionary schemaContainer)
        {
            _map = schemaContainer;
            if (_map != null)
            {
                foreach (KeyValuePair<string, IPdfNode> param in _map)
                {
                    if (param.Key != "Collection")
                    {
                        // createField reads this entry's node as a dictionary via GetRoot and
                        // passes it to the CollectionField constructor.
                        _fieldCollection[param.Key] = createField(param.Key);
                    }
                }
            }
        }
        #endregion  
        #region public properties

        public ICollection<CollectionField> AllFields
        {
            get { return _fieldCollection.Values; }
        }

        public ICollection<string> AllNames
        {
            get { return _fieldCollection.Keys; }
        }
        #endregion

        #region private methods
        private CollectionField createField(string subItemName)
        {
            return new CollectionField(_map[subItemName].GetRoot());
        }
        #endregion

        #region public methods
        /// <summary>
        /// Checks the underlying dictionary rather than the field map, so it also returns true for
        /// "Collection", which has no field. It returns false for a schema built without a
        /// dictionary.
        /// </summary>
        public bool HasName(string name)
        {
            return this._map != null && this._map.ContainsKey(name);
        }
        #endregion

        /// <summary>
        /// Returns null rather than throwing when no field has that name.
        /// </summary>
        public CollectionField GetCollectionField(string name)
        {
            CollectionField result;
            if (_fieldCollection.TryGetValue(name, out result))
            {
                return result;
            }
            return null;
        }
    }
}
