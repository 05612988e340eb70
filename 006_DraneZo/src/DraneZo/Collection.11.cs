using System;
using System.Collections.Generic;

namespace DraneZo
{
    /// <summary>
    /// Collection is a way of grouping of related files by combining them into a single cohesive PDF document.
    /// Represents the document's collection dictionary, which a conforming reader shall use to
    /// enhance the presentation of file attachments stored in the PDF document.
    /// <see cref="https://help.adobe.com/en_US/acrobat/pdf/Portfolio_PDF_IN010.pdf"/>
    /// </summary>
    public class Collection : EmbeddedFileCollection
    {
        private CollectionSchema schema;

        private CollectionView compressDictionary;

        private IPdfDictionary compatibilityDictionary;

        /// <summary>
        /// Returns the schema of the collection
        /// </summary>
        public CollectionSchema Schema
        {
            get
            {
                // The schema is built once on first access and cached, so later edits to the
                // underlying dictionary are not reflected.
                if (schema != null)
                {
                    return schema;
                }
                if (GetCompatibility() != null && GetCompatibility().ContainsKey(ResourceStrings.GetText(-924263608)))
                {
                    schema = new CollectionSchema(GetCompatibility()[ResourceStrings.GetText(-924263608)].GetCatalog());
                }
                else
                {
                    // With no schema entry, an empty schema is cached, so Schema never returns
                    // null.
                    schema = new CollectionSchema();
                }
                return schema;
            }
        }

        /// <summary>
        /// Returns data dictionary files
        /// </summary>
        internal CollectionView GetLayout()
        {
            if (compressDictionary != null)
            {
                return compressDictionary;
            }
            if (GetCompatibility() != null && GetCompatibility().ContainsKey(ResourceStrings.GetText(-924263611)))
            {
                compressDictionary = new CollectionView(GetCompatibility()[ResourceStrings.GetText(-924263611)].GetCatalog());
            }
            else
            {
                // With no view entry, a default view is cached and used as the sort basis.
                compressDictionary = new CollectionView();
            }
            return compressDictionary;
        }

        private IPdfDictionary GetCompatibility()
        {
            // The lookup only runs while nothing is cached. When the catalog lacks the entry, null
            // is returned and the lookup repeats on the next call.
            if (compatibilityDictionary == null && DocumentContext.GetRoot().GetCatalog().ContainsKey(ResourceStrings.GetText(-924263600)))
            {
                compatibilityDictionary = DocumentContext.GetRoot().GetCatalog()[ResourceStrings.GetText(-924263600)].GetCatalog();
            }

            return compatibilityDictionary;
        }

        /// <summary>
        /// Returns the default attachment file specification entry
        /// </summary>
        public string DefaultEntry
        {
            get
            {
                if (GetCompatibility() != null && GetCompatibility().ContainsKey(ResourceStrings.GetText(-924820996)))
                {
                    return GetCompatibility()[ResourceStrings.GetText(-924820996)].GetAnnotations().GetLanguage();
                }

                // DefaultEntry is null both when there is no collection dictionary and when it has
                // no default entry.
                return null;
            }
        }

        /// <summary>
        /// Gets a FileSpecifications list that sorted according to the collection data dictionary's Sort entry
        /// </summary>
        /// <returns>FileSpecifications list</returns>
        public IList<FileSpecification> GetSortedCollection()
        {
            // The elements are copied into a new list, so sorting never reorders the collection
            // itself.
            var list = new List<FileSpecification>(this);
            // List.Sort is unstable: entries the comparer ranks equal may come out in any order.
            list.Sort(new FileSpecificationComparer(GetLayout()));
            return list;
        }
    }
}
