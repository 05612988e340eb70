/*
 * Copies document metadata into an XMP dictionary: six text values go through UpdateStringProperty
 * and two timestamps through UpdateDateProperty, each call with a pair of decoded keys plus the
 * shared prefix and entry cache.
 */
using System;

internal sealed class DocumentInfoWriter : XmpPropertyWriter
{
    protected override void WriteProperties(IMetadata metadata, XmpDictionary dictionary, EntryCache cache, string prefix)
    {
        // Each string call passes two decoded keys, then the metadata value, prefix and cache; the
        // values are forwarded as returned, with no null check here.
        UpdateStringProperty(dictionary, StringDecoder2.GetString(1580725593), StringDecoder2.GetString(1580465516), metadata.GetTitle(), prefix, cache);
        UpdateStringProperty(dictionary, StringDecoder2.GetString(1580205256), StringDecoder2.GetString(1580465420), metadata.GetKeywords(), prefix, cache);
        UpdateStringProperty(dictionary, StringDecoder2.GetString(1580205279), StringDecoder2.GetString(1580465449), metadata.GetAuthor(), prefix, cache);
        UpdateStringProperty(dictionary, StringDecoder2.GetString(1580205293), StringDecoder2.GetString(1580247053), metadata.GetCreator(), prefix, cache);
        UpdateStringProperty(dictionary, StringDecoder2.GetString(1580230188), StringDecoder2.GetString(1580247318), metadata.GetSubject(), prefix, cache);
        UpdateStringProperty(dictionary, StringDecoder2.GetString(1580204299), StringDecoder2.GetString(1580247070), metadata.GetProducer(), prefix, cache);

        DateTimeOffset createdOn;
        try
        {
            // The creation time and the GetTimeout value are combined into a local offset; if the
            // metadata has no creation time, EmptyValueException is caught and the current local
            // time is used, so the date entry is still written.
            createdOn = CommonHelpers.ToLocalOffset(metadata.GetCreatedOn(), metadata.GetTimeout());
        }
        catch (DraneZo.EmptyValueException)
        {
            createdOn = DateTimeOffset.Now;
        }
        UpdateDateProperty(dictionary, StringDecoder2.GetString(1580230178), StringDecoder2.GetString(1580247420), createdOn, prefix, cache);

        DateTimeOffset modifiedOn;
        try
        {
            // Same fallback for the modification time, with GetModifiedOffset as the second
            // argument.
            modifiedOn = CommonHelpers.ToLocalOffset(metadata.GetModifiedOn(), metadata.GetModifiedOffset());
        }
        catch (DraneZo.EmptyValueException)
        {
            modifiedOn = DateTimeOffset.Now;
        }
        UpdateDateProperty(dictionary, StringDecoder2.GetString(1580230351), StringDecoder2.GetString(1580247307), modifiedOn, prefix, cache);
    }
}
