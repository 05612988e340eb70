/*
 * Re-encrypts the catalog's document and writes a report entry, but only when a number read from a
 * catalog map matches the requested revision. ProcessContents returns false, so the content pass
 * changes nothing. ApplyEncryption, which is protected and virtual, does the work. It reads a
 * level and a password and passes false to a catalog setter. It then removes a root entry and
 * saves the document to a discarded stream. Next it builds a new dictionary through a security
 * handler and stores it under that root key. Finally it passes true to the same setter and re-adds
 * a string entry it saved at the start.
 */
using System.IO;

using DraneZo;


internal abstract class DocumentEncryptor : PdfConverter2
{
    #region Overrides

    protected override bool ProcessContents(OperatorCollection ops, Resources res, Stream content)
    {
        return false;
    }

    #endregion

    protected virtual void ApplyEncryption(int revision, CryptoAlgorithm algorithm, string errorMessage)
    {
        // Both catalog lookups must be non-null; otherwise the method returns without writing any
        // report entry.
        if (Catalog.__ne8eb38cc08abf18c56f9fefb() != null && Catalog.__ndbfec7568912066a204e11eb() != null)
        {
            INamedValueMap entries = Catalog.__ndbfec7568912066a204e11eb();
            IStreamObject result = entries.GetChild(StringDecoder2.GetString(1580666656));

            // Without the form checked by HasSm, a report entry is written with the flag false and
            // nothing is changed.
            if (!result.HasSm())
            {
                WriteReportEntry(StringDecoder2.GetString(1580487510), null, null, null, StringDecoder2.GetString(1581096887), false, null);
                return;
            }

            // The number is narrowed to a byte before the comparison, so in an unchecked context
            // only its low eight bits count; for example, 260 matches revision 4.
            if ((byte)result.GetSm().__n7796159589c0445f16baeadc() == revision)
            {
                byte[] data;

                // When CanModify is false the document is left as it is, yet the report entry
                // below is still written with true.
                if (CanModify())
                {
                    string password;
                    EncryptionLevel length;

                    length = (EncryptionLevel)(entries[StringDecoder2.GetString(1580727666)].GetSm().__n7796159589c0445f16baeadc());

                    password = GetCatalog().__n0d151ce79dd53b92d7d52d31().__nb22408591bd1f1f0b069bc39();
                    // An empty user password goes to the handler together with the catalog
                    // password.
                    string userPassword = string.Empty;

                    // This string is read as text here and re-added as a new string object after
                    // the new dictionary is in place.
                    string importedMasterKey = entries[StringDecoder2.GetString(1580565986)].ToString();

                    GetCatalog().__n0d151ce79dd53b92d7d52d31().__nbc03a9fca1ec11b998562346(false);

                    ResourceCache5.GetInstance(Catalog.__n269fb76b3df4cc1da017bd42()).ReleaseUnused();

                    // The object this entry refers to is handed to a catalog object before the
                    // entry is removed, so the save below runs without it.
                    if (GetCatalog().GetDocumentRoot().ContainsKey(StringDecoder2.GetString(1581150246)))
                    {
                        GetCatalog().__nbf4de1c10f1baece75e16c6f().__n1baf642a5d1548acdc6a6f73(GetCatalog().GetDocumentRoot()[StringDecoder2.GetString(1581150246)].GetWav());
                        GetCatalog().GetDocumentRoot().RemoveChild(StringDecoder2.GetString(1581150246));
                    }

                    // The stream is discarded, so only the save's effects on the catalog matter
                    // before the recipients and the array below are read.
                    using (var ms = new MemoryStream())
                    {
                        using (ISaveable writer = PdfObjectFactory.CreateWriterFromStream(ms, Catalog))
                            writer.Save(new PdfSaveOptions());
                    }

                    EncryptionHandler2.EnsureDefaultRecipients(GetCatalog().GetDocumentRoot());

                    // Only the first element of the array under this root key is turned into the
                    // bytes the handler is built from.
                    data = PdfUtility.ToByteArray(GetCatalog().GetDocumentRoot().GetChild(StringDecoder2.GetString(1580231791)).GetSdl()[0].GetEpg().__n4fa22eb0bef43d049a2b0245());

                    var crypto = SecurityHandlerFactory.CreateHandler((DocumentContext)GetCatalog(), data, algorithm, false);

                    INamedValueMap encryptionDictionary = crypto.__n0a7b80eda68a5c179c85119d(password, userPassword, length, algorithm);

                    // The dictionary is wrapped with a number taken from the catalog and the value
                    // 0, then registered, then set under the key removed earlier.
                    IChannelState resultRegistryRefObj = PdfObjectFactory.CreateDictionaryWithParent((DocumentContext)GetCatalog(), GetCatalog().__nbf4de1c10f1baece75e16c6f().__nf1f94fae131207b915e21028(), 0, (IStreamObject)encryptionDictionary);

                    GetCatalog().__nbf4de1c10f1baece75e16c6f().__n80412667e3d24f582f11b0f7(resultRegistryRefObj);

                    GetCatalog().GetDocumentRoot().SetChild(StringDecoder2.GetString(1581150246), (IStreamObject)resultRegistryRefObj);

                    GetCatalog().__n0d151ce79dd53b92d7d52d31().__ndcfc7a641e1a7bb994115e45(password);

                    // The setter gets true again only on this path; if a step above throws, the
                    // false passed earlier stays.
                    GetCatalog().__n0d151ce79dd53b92d7d52d31().__nbc03a9fca1ec11b998562346(true);

                    entries.AddChild(StringDecoder2.GetString(1580565986), (IStreamObject)PdfObjectFactory.CreateStringObjectFromText(importedMasterKey, (DocumentContext)GetCatalog()));
                }

                // Written whenever the revision matches, with the flag true even when CanModify
                // returned false.
                WriteReportEntry(StringDecoder2.GetString(1580487510), null, null, null, errorMessage, true, null);
            }
        }
    }

}
