/*
 * Writes document information into an XMP dictionary and registers a custom extension schema.
 * WriteProperties copies six string fields (title, keywords, author, creator, subject and
 * producer) and two dates, each with two keys decoded by StringDecoder2. WriteXmpValue sets one
 * extension value on the catalog's XMP dictionary. BuildExtensionSchema describes that property in
 * a schema with a single property. Name and SchemaUri return the same decoded keys that those two
 * methods use.
 */
using System;
using DraneZo;

internal sealed class XmpMetadataWriter : XmpPropertyWriter, InfoWriterBase, IPdfMetadata, IPdfExporter
{
    protected override void WriteProperties(IMetadata info, XmpDictionary dictionary, EntryCache cache, string prefix)
    {
        UpdateStringProperty(dictionary, StringDecoder2.GetString(1580725593), StringDecoder2.GetString(1580465516), info.GetTitle(), prefix, cache);
        UpdateStringProperty(dictionary, StringDecoder2.GetString(1580205256), StringDecoder2.GetString(1580465420), info.GetKeywords(), prefix, cache);
        UpdateStringProperty(dictionary, StringDecoder2.GetString(1580205279), StringDecoder2.GetString(1580465449), info.GetAuthor(), prefix, cache);
        UpdateStringProperty(dictionary, StringDecoder2.GetString(1580205293), StringDecoder2.GetString(1580247053), info.GetCreator(), prefix, cache);
        UpdateStringProperty(dictionary, StringDecoder2.GetString(1580230188), StringDecoder2.GetString(1580247318), info.GetSubject(), prefix, cache);
        UpdateStringProperty(dictionary, StringDecoder2.GetString(1580204299), StringDecoder2.GetString(1580247070), info.GetProducer(), prefix, cache);

        DateTimeOffset creationDate;
        // If building the creation date throws EmptyValueException, it falls back to
        // DateTimeOffset.Now, so a date is always written.
        try
        {
            creationDate = CommonHelpers.ToLocalOffset(info.GetCreatedOn(), info.GetTimeout());
        }
        catch (EmptyValueException)
        {
            creationDate = DateTimeOffset.Now;
        }
        UpdateDateProperty(dictionary, StringDecoder2.GetString(1580230178), StringDecoder2.GetString(1580247420), creationDate, prefix, cache);

        DateTimeOffset modifyDate;
        try
        {
            // The modify date is built from GetModifiedOn and GetModifiedOffset and has the same
            // fallback to the current time.
            modifyDate = CommonHelpers.ToLocalOffset(info.GetModifiedOn(), info.GetModifiedOffset());
        }
        catch (EmptyValueException)
        {
            modifyDate = DateTimeOffset.Now;
        }
        UpdateDateProperty(dictionary, StringDecoder2.GetString(1580230351), StringDecoder2.GetString(1580247307), modifyDate, prefix, cache);
    }

    protected override void CleanupExtensions(XmpDictionary dictionary)
    {
        // The base cleanup runs first, and then one more property is removed.
        base.CleanupExtensions(dictionary);

        RemoveOrphanedProperty(StringDecoder2.GetString(1580696019), StringDecoder2.GetString(1580230365), dictionary);
    }

    public string SchemaUri => StringDecoder2.GetString(1581103688);

    public void WriteXmpValue(Document document, EntryCache cache)
    {
        // The first argument is the key that Name returns, and the third is the SchemaUri key cast
        // to XmpValue.
        document.rawDocument.GetCatalog().GetXmpDictionary().SetExtensionValue(
            StringDecoder2.GetString(1581103710),
            StringDecoder2.GetString(1581103699),
            (XmpValue)StringDecoder2.GetString(1581103688),
            StringDecoder2.GetString(1581103737));
    }

    public string Name => StringDecoder2.GetString(1581103710);

    public XmpPdfAExtensionSchema BuildExtensionSchema()
    {
        var descr = new DraneZo.XmpPdfAExtensionSchemaDescription(StringDecoder2.GetString(1581103710), StringDecoder2.GetString(1581103737), StringDecoder2.GetString(1581103639));

        // The single property uses an empty string for its second field and is marked Internal.
        var p1 = new DraneZo.XmpPdfAExtensionProperty(StringDecoder2.GetString(1581103699), string.Empty, StringDecoder2.GetString(1580483930), DraneZo.XmpPdfAExtensionCategoryType.Internal, StringDecoder2.GetString(1581103677));

        var information = new DraneZo.XmpPdfAExtensionSchema(descr);

        information.Add(p1);
        return information;
    }
}
