using GalnoRas.Conversion.Contracts;
using System;
using System.Diagnostics;

namespace GalnoRas.Conversion.Options.Convert
{
    /// <summary>
    /// Represents pdf format.
    /// </summary>
    /// <seealso cref="GalnoRas.Conversion.Contracts.Enumeration" />
    [Serializable]
    public sealed class PdfFormats : Enumeration
    {
        [DebuggerNonUserCode]
        public PdfFormats()
        {
        }

        private PdfFormats(string value, string description) : base(value, description)
        {
        }

        /// <summary>
        /// The default PDF version
        /// </summary>
        public static readonly PdfFormats Default = new PdfFormats("default", "");

        /// <summary>
        /// PDF/A-1a
        /// </summary>
        public static readonly PdfFormats PdfA_1A = new PdfFormats("pdfa_1a", "PDF/A-1a");

        /// <summary>
        /// PDF/A-1b
        /// </summary>
        public static readonly PdfFormats PdfA_1B = new PdfFormats("pdfa_1b", "PDF/A-1b");

        /// <summary>
        /// PDF/A-2a
        /// </summary>
        public static readonly PdfFormats PdfA_2A = new PdfFormats("pdfa_2a", "PDF/A-2a");

        /// <summary>
        /// PDF/A-3a
        /// </summary>
        public static readonly PdfFormats PdfA_3A = new PdfFormats("pdfa_3a", "PDF/A-3a");

        /// <summary>
        /// PDF/A-2b
        /// </summary>
        public static readonly PdfFormats PdfA_2B = new PdfFormats("pdfa_2b", "PDF/A-2b");

        /// <summary>
        /// PDF/A-2u
        /// </summary>
        public static readonly PdfFormats PdfA_2U = new PdfFormats("pdfa_2u", "PDF/A-2u");

        /// <summary>
        /// PDF/A-3b
        /// </summary>
        public static readonly PdfFormats PdfA_3B = new PdfFormats("pdfa_3b", "PDF/A-3b");

        /// <summary>
        /// PDF/A-3u
        /// </summary>
        public static readonly PdfFormats PdfA_3U = new PdfFormats("pdfa_3u", "PDF/A-3u");

        /// <summary>
        /// PDF 1.3
        /// </summary>
        public static readonly PdfFormats v1_3 = new PdfFormats("v1_3", "PDF/1.3");

        /// <summary>
        /// PDF 1.4
        /// </summary>
        public static readonly PdfFormats v1_4 = new PdfFormats("v1_4", "PDF/1.4");

        /// <summary>
        /// PDF 1.5
        /// </summary>
        public static readonly PdfFormats v1_5 = new PdfFormats("v1_5", "PDF/1.5");

        /// <summary>
        /// PDF 1.6
        /// </summary>
        public static readonly PdfFormats v1_6 = new PdfFormats("v1_6", "PDF/1.6");

        /// <summary>
        /// PDF 1.7
        /// </summary>
        public static readonly PdfFormats v1_7 = new PdfFormats("v1_7", "PDF/1.7");

        /// <summary>
        /// PDF/X-1a
        /// </summary>
        public static readonly PdfFormats PdfX_1A = new PdfFormats("pdfx_1a", "PDF/X-1a");

        /// <summary>
        /// PDF/X-3
        /// </summary>
        public static readonly PdfFormats PdfX_3 = new PdfFormats("pdfx_3", "PDF/X-3");

        /// <summary>
        /// PDF/UA-1
        /// </summary>
        public static readonly PdfFormats PdfUA_1 = new PdfFormats("pdfua", "PDF/UA-1");
    }
}
