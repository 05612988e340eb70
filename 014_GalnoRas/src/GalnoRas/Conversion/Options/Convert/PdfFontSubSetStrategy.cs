using GalnoRas.Conversion.Contracts;
using System;
using System.Diagnostics;

namespace GalnoRas.Conversion.Options.Convert
{
    /// <summary>
    /// Represent PDF font subset strategy.
    /// </summary>
    /// <seealso cref="GalnoRas.Conversion.Contracts.Enumeration" />
    [Serializable]
    public sealed class PdfFontSubsetStrategy : Enumeration
    {
        [DebuggerNonUserCode]
        public PdfFontSubsetStrategy()
        {
        }

        private PdfFontSubsetStrategy(string value, string description) : base(value, description)
        {
        }

        /// <summary>
        /// No character subset.
        /// </summary>
        public static PdfFontSubsetStrategy None = new PdfFontSubsetStrategy("none", "No subset");

        /// <summary>
        /// Character subset applied to all document fonts.
        /// </summary>
        public static PdfFontSubsetStrategy SubsetAllFonts = new PdfFontSubsetStrategy("subsetAll", "Subset all fonts");

        /// <summary>
        /// Character subset applied to embedded document fonts only.
        /// </summary>
        public static PdfFontSubsetStrategy SubsetEmbeddedFontsOnly = new PdfFontSubsetStrategy("embeddedOnly", "Subset embedded fonts only");
    }
}
