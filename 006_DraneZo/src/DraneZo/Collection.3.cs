/*
 * Exposes a PDF portfolio's settings by lazily reading a dictionary reached through PdfCatalog and
 * caching what it builds from it. Schema and GetSortInfo each build their object once, from an
 * entry of that dictionary, or an empty one when the dictionary or entry is absent.
 * GetSortedCollection copies this collection's file specifications and orders them with a comparer
 * built from the sort info.
 */
namespace DraneZo
{
    /// <summary>
    /// Represents a single PDF Portfolio.
    /// You can attach various documents to the PDF and display them in a unified interface.
    /// </summary>
    public class Collection : EmbeddedFileCollection
    {
        private CollectionSchema schema;
        private CollectionSortInfo sortInfo;
        private INamedObjectCollection collectionDictionary;

        /// <summary>
        /// Gets the collection schema.
        /// </summary>
        /// <value>The schema.</value>
        public CollectionSchema Schema
        {
            get
            {
                // Cached after the first call, so later changes to the underlying dictionary are
                // not picked up here.
                if (schema != null)
                {
                    return this.schema;
                }

                // Falls back to an empty schema when there is no collection dictionary or the key
                // check fails; that empty schema is cached too, so the lookup is not retried.
                if (this.GetCollectionDictionary() != null && this.GetCollectionDictionary().__n2df2806579443dbb33beeca3(ResourceStrings.ezih(937197782)))
                {
                    schema = new CollectionSchema(this.GetCollectionDictionary()[ResourceStrings.ezih(937197782)].__nce988007bbac7410c647fb11());
                }
                else
                    schema = new CollectionSchema();

                return schema;
            }
        }

        internal CollectionSortInfo GetSortInfo()
        {
            if (sortInfo != null)
            {
                return this.sortInfo;
            }

            // Same lazy pattern as Schema: an empty sort info is built and cached when the entry
            // is missing.
            if (this.GetCollectionDictionary() != null && this.GetCollectionDictionary().__n2df2806579443dbb33beeca3(ResourceStrings.ezih(937197793)))
            {
                sortInfo = new CollectionSortInfo(this.GetCollectionDictionary()[ResourceStrings.ezih(937197793)].__nce988007bbac7410c647fb11());
            }
            else
                sortInfo = new CollectionSortInfo();

            return sortInfo;
        }

        private INamedObjectCollection GetCollectionDictionary()
        {
            // The result is cached only on success; while the catalog check fails, this returns
            // null and repeats the lookup on every call.
            if (this.collectionDictionary == null && PdfCatalog.__na55231e2764044c50b92bd17().__nce988007bbac7410c647fb11().__n2df2806579443dbb33beeca3(ResourceStrings.ezih(937197822)))
            {
                this.collectionDictionary = PdfCatalog.__na55231e2764044c50b92bd17().__nce988007bbac7410c647fb11()[ResourceStrings.ezih(937197822)].__nce988007bbac7410c647fb11();
            }

            return collectionDictionary;
        }

        /// <summary>
        /// Gets the default entry.
        /// </summary>
        public string DefaultEntry
        {
            get
            {
                // Yields null rather than throwing when there is no collection dictionary or the
                // key check fails.
                if (this.GetCollectionDictionary() != null && this.GetCollectionDictionary().__n2df2806579443dbb33beeca3(ResourceStrings.ezih(936640881)))
                {
                    return this.GetCollectionDictionary()[ResourceStrings.ezih(936640881)].GetAction().GetPrefix();
                }

                return null;
            }
        }

        /// <summary>
        /// Get the list of files sorted by their order in attachment panel
        /// </summary>
        /// <returns>The sorted list</returns>
        public System.Collections.Generic.IList<Pdf.FileSpecification> GetSortedCollection()
        {
            // Copies the collection into a new list, so sorting leaves this collection's own order
            // unchanged.
            System.Collections.Generic.List<FileSpecification> answer = new System.Collections.Generic.List<FileSpecification>(this);
            CollectionSortComparer comparer = new CollectionSortComparer(this.GetSortInfo());
            // List.Sort is not stable, so files the comparer treats as equal may come out in any
            // relative order.
            answer.Sort(comparer);

            return answer;
        }
    }
}
