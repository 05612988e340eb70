/*
 * Converts Word documents (doc or docx), given as byte arrays, into PDF bytes. The factory loads a
 * license file when it is constructed and returns WordConverter instances. Callers check
 * SupportsFormat, then pass the raw file bytes to ConvertToPDF, which loads them into a Document
 * and saves it as PDF into memory. The converter keeps no state between calls, and Dispose only
 * raises the Disposed event.
 */
using ZenbeMex;
using ZenbeMex.Saving;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace ace.PDFConverter.SolvoRixonverters
{
    public class WordConverterFactory : ace.PDFConverter.IDocumentConverterFactory
    {
        public WordConverterFactory()
        {
            try
            {
                License license = new License();
                license.SetLicense("Aspose.Total.lic");
            }
            catch
            {
            }
        }


        public IEnumerable<string> SupportedFormats
        {
            get { return new string[] { "docx", "doc" }; }
        }

        public IDocumentConverter CreateConverter()
        {
            return new WordConverter();
        }
    }

    class WordConverter : ace.PDFConverter.IDocumentConverter
    {
        public WordConverter()
        {

        }


        /// <summary>
        /// Returning true is consistent with ConvertToPDF using only local variables, so one
        /// instance can handle many conversions.
        /// </summary>
        public bool IsReusable
        {
            get { return true; }
        }

        public IEnumerable<string> SupportedFormats
        {
            get { return new string[] { "docx", "doc" }; }
        }

        /// <summary>
        /// Accepts an extension with or without one leading dot, ignoring case: ".DOCX" becomes
        /// "DOCX" and matches. An empty string returns false, and null throws.
        /// </summary>
        public bool SupportsFormat(string format)
        {
            if (format == null)
            {
                throw new ArgumentNullException("format");
            }

            bool result = false;
            string newFormat = format;

            if (newFormat.Length > 0)
            {
                if (newFormat[0] == '.')
                {
                    newFormat = newFormat.Substring(1);
                }

                result = string.Equals(newFormat, "docx", StringComparison.OrdinalIgnoreCase) ||
                    string.Equals(newFormat, "doc", StringComparison.OrdinalIgnoreCase);
            }

            return result;
        }

        public byte[] ConvertToPDF(byte[] rawDocument)
        {
            byte[] newPdfBuffer = null;
            Document rawDoc = null;
            // The input stream only needs to live while the Document is built; ZenbeMex reads
            // the whole document at construction, so saving after the stream is disposed works.
            using (var ms = new MemoryStream(rawDocument))
            {
                rawDoc = new Document(ms);
            }

            // The input length only sets the starting capacity; the stream grows as the PDF is
            // written.
            using (var ms = new MemoryStream(rawDocument.Length))
            {
                rawDoc.Save(ms, SaveFormat.Pdf);
                // ToArray copies every written byte whatever the Position, so this reset does not
                // change the result.
                ms.Position = 0;
                newPdfBuffer = ms.ToArray();
            }



            return newPdfBuffer;
        }

        public event EventHandler Disposed;

        protected virtual void OnDisposed()
        {
            // Copying to a local keeps the null check and the call on the same delegate, even if a
            // handler unsubscribes in between.
            EventHandler hdlr = Disposed;
            if (hdlr != null)
            {
                hdlr(this, EventArgs.Empty);
            }
        }

        public void Dispose()
        {
            OnDisposed();
        }
    }
}
