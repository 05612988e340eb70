/*
 * Gathers one signing pass: the document's name and content stream, its recipients, watermark and
 * stamp images as bytes, a fingerprint, and summary page settings.
 */
using System.Collections.Generic;
using System.IO;

namespace Galnoras.Data.Signature
{
    public class SignatureSignSettings
    {
        public SignatureSignSettings()
        {
            // Each member set here starts non-null, and DocumentContent begins as an empty,
            // writable memory stream.
            Recipients = new List<SignatureSignRecipientSettings>();
            DocumentContent = new MemoryStream();
            Fingerprint = string.Empty;
            SummaryPage = new SummaryPageSettings();
        }

        public string Fingerprint { get; set; }
        public string WatermarkText { get; set; }
        public byte[] WatermarkImage { get; set; } // byte array
        public byte[] StampImage { get; set; }
        public string DocumentName { get; set; }
        public Stream DocumentContent { get; set; }
        public List<SignatureSignRecipientSettings> Recipients { get; set; }
        public SummaryPageSettings SummaryPage { get; set; }
    }
}
