/*
 * Declares the e-book formats epub, mobi and azw3 as static EBookFileType instances with family
 * "EBook", along with their option factories.
 */
using System;
using GalnoRas.Conversion.Contracts;
using GalnoRas.Conversion.Options.Convert;
using GalnoRas.Conversion.Options.Load;

namespace GalnoRas.Conversion.FileTypes
{
    /// <summary>
    ///  Supported EBook File Type
    /// </summary>
    [Serializable]
    public sealed class EBookFileType : FileType
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="EBookFileType"/> class.
        /// </summary>
        public EBookFileType()
        {
        }

        private EBookFileType(string extension, string fileFormat) : base(extension, "EBook", fileFormat)
        {
        }

        #region ====== EBook ======

        public static readonly EBookFileType Epub = new EBookFileType("epub", "application/epub+zip");
        public static readonly EBookFileType Mobi = new EBookFileType("mobi", "application/x-mobipocket-ebook");
        public static readonly EBookFileType Azw3 = new EBookFileType("azw3", "application/vnd.amazon.ebook");

        /// <summary>
        /// This array is empty, so filtering with it keeps all three formats as targets. No
        /// source-exclusion array is declared here.
        /// </summary>
        internal static readonly FileType[] ExcludedTargetTypes = { };

        #endregion

        #region ====== internal ======

        /// <summary>
        /// Load options are created without Format, while the convert factory below sets it. Only
        /// the conversion options therefore record the chosen format.
        /// </summary>
        internal override LoadOptions CreateLoadOptions()
        {
            return new EBookLoadOptions();
        }

        internal override ConvertOptions CreateConvertOptions()
        {
            return new EBookConvertOptions { Format = this };
        }
        #endregion
    }
}
