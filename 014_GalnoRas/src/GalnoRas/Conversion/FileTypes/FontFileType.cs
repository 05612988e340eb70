/*
 * Defines the font formats as static FontFileType instances with family "Font", which FileType
 * discovers through reflection over the public static fields. ExcludedTargetTypes feeds
 * GetFromArray. Both option factories return options carrying this instance as Format.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using GalnoRas.Conversion.Contracts;
using GalnoRas.Conversion.Options.Convert;
using GalnoRas.Conversion.Options.Load;

namespace GalnoRas.Conversion.FileTypes
{
    /// <summary>
    ///  Supported Font File Type
    /// </summary>
    [Serializable]
    public sealed class FontFileType : FileType
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="FontFileType"/> class.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public FontFileType()
        {
        }

        private FontFileType(string extension, string fileFormat) : base(extension, "Font", fileFormat)
        {
        }

        #region ====== Font ======

        public static readonly FontFileType Ttf = new FontFileType("ttf", "application/font-sfnt");
        public static readonly FontFileType Eot = new FontFileType("eot", "application/vnd.ms-fontobject");
        public static readonly FontFileType Otf = new FontFileType("otf", "application/octet-stream");
        public static readonly FontFileType Cff = new FontFileType("cff", "application/font-cff");
        /// <summary>
        /// The field is named Type1 while the extension is "pfb". The dictionary key is "type1", so
        /// FromExtension("pfb") succeeds only through the fallback scan over Extension values.
        /// FromExtension("type1") also returns this instance.
        /// </summary>
        public static readonly FontFileType Type1 = new FontFileType("pfb", "application/font-type1");
        public static readonly FontFileType Woff = new FontFileType("woff", "application/font-woff");
        public static readonly FontFileType Woff2 = new FontFileType("woff2", "application/font-woff2");

        /// <summary>
        /// This array is empty, so all seven font formats pass source filtering.
        /// </summary>
        internal static readonly FileType[] ExcludedSourceTypes = { };
        /// <summary>
        /// Removing Cff, Otf, Type1 and Eot leaves Ttf, Woff and Woff2 as the only targets out of
        /// seven.
        /// </summary>
        internal static readonly FileType[] ExcludedTargetTypes = { Cff, Otf, Type1, Eot };

        #endregion

        #region ====== internal ======
        internal override LoadOptions CreateLoadOptions()
        {
            return new FontLoadOptions { Format = this };
        }

        internal override ConvertOptions CreateConvertOptions()
        {
            return new FontConvertOptions { Format = this };
        }
        #endregion
    }
}
