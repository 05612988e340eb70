/*
 * An embedded-file collection that also exposes the collection dictionary found in the document
 * catalog. PdfPrimitive resolves that dictionary lazily, and Schema, GetSortOrder and DefaultEntry
 * each read their entry from it. When the dictionary or an entry is missing, they fall back to an
 * empty object or to null. GetSortedCollection copies the files this collection enumerates and
 * sorts the copy using the parsed sort order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
namespace DraneZo;
public class Collection : EmbeddedFileCollection
{
    private CollectionSchema schema;
    private OptionArrayLoader sortOrder;
    private INamedNodeCollection collectionDictionary;
    public CollectionSchema Schema
    {
        get
        {
            // The schema is cached after the first read, including the empty schema built when no
            // entry exists, so later changes to the catalog are not picked up.
            if (schema != null)
            {
                return schema;
            }
            if (PdfPrimitive() != null && PdfPrimitive().Contains(StringTable5.Lookup(-844172167)))
            {
                schema = new CollectionSchema(PdfPrimitive()[StringTable5.Lookup(-844172167)].ToDictionary());
            }
            else
            {
                schema = new CollectionSchema();
            }
            return schema;
        }
    }
    internal OptionArrayLoader GetSortOrder()
    {
        if (sortOrder != null)
        {
            return sortOrder;
        }
        // Without a dictionary or entry, an empty loader is cached, and the comparer then works
        // from that empty sort order.
        if (PdfPrimitive() != null && PdfPrimitive().Contains(StringTable5.Lookup(-844172276)))
        {
            sortOrder = new OptionArrayLoader(PdfPrimitive()[StringTable5.Lookup(-844172276)].ToDictionary());
        }
        else
        {
            sortOrder = new OptionArrayLoader();
        }
        return sortOrder;
    }
    private INamedNodeCollection PdfPrimitive()
    {
        // Only a found dictionary is cached. While the catalog lacks the entry, every call looks
        // it up again and returns null.
        if (collectionDictionary == null && DocumentContext2.GetCatalog().ToDictionary().Contains(StringTable5.Lookup(-844172271)))
        {
            collectionDictionary = DocumentContext2.GetCatalog().ToDictionary()[StringTable5.Lookup(-844172271)].ToDictionary();
        }
        return collectionDictionary;
    }
    public string DefaultEntry
    {
        get
        {
            if (PdfPrimitive() == null || !PdfPrimitive().Contains(StringTable5.Lookup(-844728932)))
            {
                return null;
            }
            return PdfPrimitive()[StringTable5.Lookup(-844728932)].AsString().GetFont();
        }
    }
    public IList<FileSpecification> GetSortedCollection()
    {
        // The list is a copy, so sorting it leaves the collection's own order untouched.
        List<FileSpecification> sortedFiles = new List<FileSpecification>(this);
        FileSpecificationComparer comparer = new FileSpecificationComparer(GetSortOrder());
        sortedFiles.Sort(comparer);
        return sortedFiles;
    }
}
