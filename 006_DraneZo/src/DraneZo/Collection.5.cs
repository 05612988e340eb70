/*
 * Reads the settings of an embedded-file collection from a named-node collection reached through
 * hdgd, caching each piece on first use. GetCollectionDictionary finds that node collection, and
 * GetFieldIndex and Schema build their objects from entries inside it, or fall back to empty ones
 * when the dictionary or the entry is missing. GetSortedCollection combines the inherited file
 * list with the field index to return an ordered copy.
 */
namespace DraneZo
{
    using System;
    using System.Collections.Generic;

    public class Collection : EmbeddedFileCollection
    {
        // Fields
        private FieldIndex fieldIndex;
        private CollectionSchema schema;
        private INamedNodeCollection collectionDictionary;

        // Methods
        private INamedNodeCollection GetCollectionDictionary()
        {
            // Only a found dictionary is cached; when the key is absent the field stays null and
            // the lookup repeats on every call.
            if ((this.collectionDictionary == null) && hdgd.__n30a27a07c8120a6f875a7c3a().GetOwner2().Contains(StringTable.bcuv(516513970)))
            {
                this.collectionDictionary = hdgd.__n30a27a07c8120a6f875a7c3a().GetOwner2()[StringTable.bcuv(516513970)].GetOwner2();
            }
            return this.collectionDictionary;
        }

        internal FieldIndex GetFieldIndex()
        {
            if (this.fieldIndex != null)
            {
                return this.fieldIndex;
            }
            if ((this.GetCollectionDictionary() != null) && this.GetCollectionDictionary().Contains(StringTable.bcuv(516513965)))
            {
                this.fieldIndex = new FieldIndex(this.GetCollectionDictionary()[StringTable.bcuv(516513965)].GetOwner2());
            }
            else
            {
                // The empty FieldIndex is cached as well, so later calls return it without looking
                // again.
                this.fieldIndex = new FieldIndex();
            }
            return this.fieldIndex;
        }

        public IList<FileSpecification> GetSortedCollection()
        {
            // Sorts a new list copied from this collection's enumeration, leaving the collection's
            // own order untouched.
            List<FileSpecification> sorted = new List<FileSpecification>(this);
            sorted.Sort(new SchemaComparer(this.GetFieldIndex()));
            return sorted;
        }

        // Properties
        public string DefaultEntry
        {
            get
            {
                if ((this.GetCollectionDictionary() != null) && this.GetCollectionDictionary().Contains(StringTable.bcuv(516030109)))
                {
                    return this.GetCollectionDictionary()[StringTable.bcuv(516030109)].__n7601832ecaa4c57ffc60a7ae().__n8b14022015b427d1ce141dbb();
                }
                // Null when there is no collection dictionary or it has no such entry.
                return null;
            }
        }

        public CollectionSchema Schema
        {
            get
            {
                if (this.schema != null)
                {
                    return this.schema;
                }
                if ((this.GetCollectionDictionary() != null) && this.GetCollectionDictionary().Contains(StringTable.bcuv(516513882)))
                {
                    this.schema = new CollectionSchema(this.GetCollectionDictionary()[StringTable.bcuv(516513882)].GetOwner2());
                }
                else
                {
                    this.schema = new CollectionSchema();
                }
                return this.schema;
            }
        }
    }
}
