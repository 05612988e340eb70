/*
 * Prepares a document for encryption in a fixed order: base initialization, a catalog check that
 * may write a report entry, image re-encoding, clean-up of stored entries, and finally
 * ApplyEncryption. The clean-up and catalog steps change data only when CanModify allows. They
 * report through WriteReportEntry either way, so the report lists what was found whether or not it
 * was removed. Encryption comes last, after any removals.
 */
#pragma warning disable CS1591, CS0169, CS8618, CS1573, CA2209, CA1050

internal sealed class DocumentEncryptor2 : DocumentEncryptor
{
    private void ProcessStoredEntries()
    {
        // Each item in the resource store is handled here. The item is removed only when CanModify
        // returns true.
        foreach (RecordHeader6 item in this.GetResourceStore().__nbd4b1dbf808cfb213e66873e())
        {
            if (this.CanModify())
            {
                this.GetResourceStore().__nf6990973fe6e9ee8d1a0a41b(item);
            }
            string description = StringDecoder2.GetString(1580487510);
            string text = null;
            System.String index = System.Convert.ToString(item.GetSequence());
            // The report entry carries the item's sequence number as its index and is written even
            // when the item was not removed.
            this.WriteReportEntry(description, text, index, null, StringDecoder2.GetString(1581103522), true, null);
        }
        // The containment check runs first, so the indexer is read only for a key that is present.
        // The branch then needs that key's value, as a string, to equal a specific string.
        if (this.GetCatalog().__n7d20945c081b6ff5a5315575().__n85f42c72184f5789bbd55058(StringDecoder2.GetString(1580725613)) && this.GetCatalog().__n7d20945c081b6ff5a5315575()[StringDecoder2.GetString(1580725613)].ToString() == StringDecoder2.GetString(1581150574))
        {
            if (this.CanModify())
            {
                // Two entries are removed: the checked key, and an entry keyed by the string the
                // value was compared against.
                this.GetCatalog().__n7d20945c081b6ff5a5315575().__n0b01def7e054a049c1c2278f(StringDecoder2.GetString(1580725613));
                this.GetCatalog().__n7d20945c081b6ff5a5315575().__n0b01def7e054a049c1c2278f(StringDecoder2.GetString(1581150574));
            }
            this.WriteReportEntry(StringDecoder2.GetString(1580487510), null, null, null, StringDecoder2.GetString(1581103175), true, null);
        }
    }

    private void ReportCatalogEntry()
    {
        // The intermediate object is null-checked before it is indexed. An entry is reported only
        // when both it and the looked-up item exist.
        if (this.Catalog.__n269fb76b3df4cc1da017bd42().__n80da5403ef41f3bbd64a9f05() != null && this.Catalog.__n269fb76b3df4cc1da017bd42().__n80da5403ef41f3bbd64a9f05().__na9da9eac0c02df734c1add76()[StringDecoder2.GetString(1581091622)] != null)
        {
            this.WriteReportEntry(StringDecoder2.GetString(1580487530), null, null, null, StringDecoder2.GetString(1581096905), false, null);
        }
    }

    public override bool Initialize(System.Xml.XmlTextWriter writer, DraneZo.PdfFormat format, DraneZo.Document document, bool flag, DraneZo.ConvertErrorAction errorAction)
    {
        // The base initialization result is not checked, and the steps below run in this order in
        // every case.
        base.Initialize(writer, format, document, flag, errorAction);
        this.ReportCatalogEntry();
        this.ReencodeMatchingImages(this.Catalog.__nbf4de1c10f1baece75e16c6f(), StringDecoder2.GetString(1581160553));
        this.ProcessStoredEntries();
        // ApplyEncryption gets 4, the RC4x128 algorithm, and a string built by formatting two
        // strings into a template.
        this.ApplyEncryption(4, DraneZo.CryptoAlgorithm.RC4x128, System.String.Format(StringDecoder2.GetString(1581096943), StringDecoder2.GetString(1581096861), StringDecoder2.GetString(1581096851)));
        // Always reports success, whatever the steps above did.
        return true;
    }
}
