/*
 * Exposes a schema, a sort definition and a default entry, all read from a dictionary found
 * through DocumentContext, and sorts the collection's file specifications with that sort
 * definition. GetCollectionDictionary is the shared source for Schema, GetSortDefinition and
 * DefaultEntry. Schema and GetSortDefinition cache their result on the first call, so later
 * changes to the dictionary are not picked up.
 */
namespace DraneZo
{
    public class Collection : EmbeddedFileCollection
    {
        private CollectionSchema schema;
        private SortDefinition sortDefinition;
        private IObjectDictionary collectionDictionary;

        public CollectionSchema Schema
        {
            get
            {
                if (this.schema != null)
                {
                    return this.schema;
                }
                // When there is no dictionary or no schema entry, an empty schema is cached
                // instead, so this lookup runs once per instance.
                if (this.GetCollectionDictionary() != null && this.GetCollectionDictionary().__n3b2ca6e350c2d64c9ff84e18(StringTable2.GetString2(-1500119061)))
                {

                    this.schema = new CollectionSchema(this.GetCollectionDictionary()[StringTable2.GetString2(-1500119061)].GetCollection());
                }
                else
                {
                    this.schema = new CollectionSchema();
                }
                return this.schema;
            }
        }

        internal SortDefinition GetSortDefinition()
        {
            if (this.sortDefinition != null)
            {
                return this.sortDefinition;
            }
            if (this.GetCollectionDictionary() != null && this.GetCollectionDictionary().__n3b2ca6e350c2d64c9ff84e18(StringTable2.GetString2(-1500119066)))
            {

                this.sortDefinition = new SortDefinition(this.GetCollectionDictionary()[StringTable2.GetString2(-1500119066)].GetCollection());
            }
            else
            {
                this.sortDefinition = new SortDefinition();
            }
            return this.sortDefinition;
        }

        /// <summary>
        /// Caches the dictionary only once it is found; while the lookup misses, every call repeats
        /// it and returns null.
        /// </summary>
        private IObjectDictionary GetCollectionDictionary()
        {
            if (this.collectionDictionary == null && DocumentContext.__n8e1b888db38999458ca359e9().GetCollection().__n3b2ca6e350c2d64c9ff84e18(StringTable2.GetString2(-1500119149)))
            {

                this.collectionDictionary = DocumentContext.__n8e1b888db38999458ca359e9().GetCollection()[StringTable2.GetString2(-1500119149)].GetCollection();
            }
            return this.collectionDictionary;
        }

        public string DefaultEntry
        {
            get
            {
                // Returns null both when the dictionary is missing and when it lacks the entry;
                // nothing is cached here.
                if (this.GetCollectionDictionary() != null && this.GetCollectionDictionary().__n3b2ca6e350c2d64c9ff84e18(StringTable2.GetString2(-1499685331)))
                {

                    return this.GetCollectionDictionary()[StringTable2.GetString2(-1499685331)].__nf95180edae33bb2079deae91().__n3342992458c55715c9df96ab();
                }
                return null;
            }
        }

        /// <summary>
        /// Copies the files into a new list and sorts that copy, leaving this collection's own
        /// order as it was; List.Sort is not stable, so files the comparer rates equal may come
        /// back in any order.
        /// </summary>
        public System.Collections.Generic.IList<FileSpecification> GetSortedCollection()
        {
            SortComparer comparer;
            System.Collections.Generic.List<FileSpecification> list = new System.Collections.Generic.List<FileSpecification>(this);
            SortComparer comparer2 = new SortComparer(this.GetSortDefinition());
            comparer = comparer2;
            list.Sort(comparer);
            return list;
        }
    }
}
