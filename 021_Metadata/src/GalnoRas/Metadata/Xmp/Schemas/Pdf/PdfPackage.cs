using System;
using GalnoRas.Metadata.Xmp.Types.Basic;
using GalnoRas.Metadata.Xmp.Types.Derived;

namespace GalnoRas.Metadata.Xmp.Schemas.Pdf
{
    /// <summary>
    /// XMP package for PDF
    /// </summary>
    public sealed partial class PdfPackage : XmpPackage
    {
        /// <summary>
        /// Sets or Adds the value to property.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <param name="value">The value.</param>
        public override void AddValue(string key, string value)
        {
            if (string.IsNullOrEmpty(key))
            {
                throw new ArgumentNullException("key", ExceptionMessages.ParameterNameCannotBeNull);
            }
            // "Trapped" is matched case-insensitively, so "trapped" and "TRAPPED" also take this
            // path, unlike the other keys.
            if (key.ToLower() == "Trapped".ToLower())
            {
                this.SetTrapped(key, value);
            }
            else
            {
                base.AddValue(key, value);
            }
        }

        /// <summary>
        /// Sets the keywords.
        /// </summary>
        /// <param name="keywords">The keywords.</param>
        public void SetKeywords(string keywords)
        {
            // Keywords are stored as one plain text value, not as an array.
            this.SetXmpTypeValue("Keywords", new XmpText(keywords));
        }


        /// <summary>
        /// Sets the PDF version.
        /// </summary>
        /// <param name="version">The version.</param>
        public void SetPdfVersion(string version)
        {
            this.SetXmpTypeValue("PDFVersion", new XmpText(version));
        }

        /// <summary>
        /// Sets the producer.
        /// </summary>
        /// <param name="producer">The producer name.</param>
        public void SetProducer(string producer)
        {
            // The producer is stored as an agent name value rather than as plain text.
            this.SetXmpTypeValue("Producer", new XmpAgentName(producer));
        }

        /// <summary>
        /// Sets the trapped.
        /// </summary>
        /// <param name="isTrapped">if set to <c>true</c> [is trapped].</param>
        public void SetTrapped(bool isTrapped)
        {
            // Trapped is stored as an XMP boolean, so only true and false can be set through this
            // method.
            this.SetXmpTypeValue("Trapped", new XmpBoolean(isTrapped));
        }
    }
}
