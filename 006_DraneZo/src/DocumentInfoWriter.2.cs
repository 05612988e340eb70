/*
 * Copies a settings store's document fields into XMP metadata for a destination. Six text values
 * each go through bkzf with a pair of keys and the shared prefix. Then the created and modified
 * times go through bkzh, and each falls back to the current local time when its stored value is
 * empty.
 */
using System;

internal sealed class DocumentInfoWriter : exf
{
    protected override void WriteInfo(ISettingsStore info, XmpMetadata metadata, Destination destination, string prefix)
    {
        // Each call passes a pair of lookup keys, one store value, the prefix and the destination.
        // The six calls differ only in keys and value.
        bkzf(metadata, StringTable5.Lookup(-844739652), StringTable5.Lookup(-844999036), info.__n7abbcd8e88ee192547c06f6c(), prefix, destination);
        bkzf(metadata, StringTable5.Lookup(-845047743), StringTable5.Lookup(-844999004), info.GetOrganization(), prefix, destination);
        bkzf(metadata, StringTable5.Lookup(-845047724), StringTable5.Lookup(-844998847), info.GetLocation(), prefix, destination);
        bkzf(metadata, StringTable5.Lookup(-845047706), StringTable5.Lookup(-845083545), info.GetContactInfo(), prefix, destination);
        bkzf(metadata, StringTable5.Lookup(-845039195), StringTable5.Lookup(-845085828), info.GetAuthorEmail(), prefix, destination);
        bkzf(metadata, StringTable5.Lookup(-845047168), StringTable5.Lookup(-845083532), info.GetNotes(), prefix, destination);

        DateTimeOffset created;
        try
        {
            created = PdfUtilities.ToDateTimeOffset(info.GetCreatedDate(), info.GetCreatedOffset());
        }
        catch (DraneZo.EmptyValueException)
        {
            // An empty stored date becomes the current local time. The implicit DateTime to
            // DateTimeOffset conversion takes the machine's local offset.
            created = DateTime.Now;
        }
        bkzh(metadata, StringTable5.Lookup(-845039177), StringTable5.Lookup(-845085866), created, prefix, destination);

        DateTimeOffset modified;
        try
        {
            // Handled apart from the created date, so one empty value does not replace the other
            // with the current time.
            modified = PdfUtilities.ToDateTimeOffset(info.__n1c04dbbe6f1443190d60a89d(), info.GetModifiedOffset());
        }
        catch (DraneZo.EmptyValueException)
        {
            modified = DateTime.Now;
        }
        bkzh(metadata, StringTable5.Lookup(-845039036), StringTable5.Lookup(-845085855), modified, prefix, destination);
    }
}
