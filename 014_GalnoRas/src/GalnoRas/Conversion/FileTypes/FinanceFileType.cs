/*
 * Declares three finance formats (xbrl, ixbrl, ofx) as static instances with family "Finance". It
 * also holds the exclusion arrays used by the filtering helpers and option factories that pass
 * this instance on as Format.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using GalnoRas.Conversion.Contracts;
using GalnoRas.Conversion.Options.Convert;
using GalnoRas.Conversion.Options.Load;

namespace GalnoRas.Conversion.FileTypes
{
    /// <summary>
    ///  Supported Finance File Type
    /// </summary>
    [Serializable]
    public sealed class FinanceFileType : FileType
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="FinanceFileType"/> class.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public FinanceFileType()
        {
        }

        private FinanceFileType(string extension, string fileFormat) : base(extension, "Finance", fileFormat)
        {
        }

        #region ====== Finance ======

        public static readonly FinanceFileType Xbrl = new FinanceFileType("xbrl", "application/xbrl");
        /// <summary>
        /// IXbrl uses the XHTML format string. Its lowercased field name and its extension are both
        /// "ixbrl", so the dictionary lookup finds it directly.
        /// </summary>
        public static readonly FinanceFileType IXbrl = new FinanceFileType("ixbrl", "application/xhtml+xml");
        public static readonly FinanceFileType Ofx = new FinanceFileType("ofx", "application/x-ofx");

        /// <summary>
        /// Ofx appears in both arrays, so filtering by either one leaves only Xbrl and IXbrl.
        /// FromExtension does not consult these arrays and still resolves "ofx".
        /// </summary>
        internal static readonly FileType[] ExcludedSourceTypes = { Ofx };
        internal static readonly FileType[] ExcludedTargetTypes = { Ofx };
        #endregion

        #region ====== internal ======
        internal override LoadOptions CreateLoadOptions()
        {
            return new FinanceLoadOptions { Format = this };
        }

        internal override ConvertOptions CreateConvertOptions()
        {
            return new FinanceConvertOptions { Format = this };
        }
        #endregion
    }
}
