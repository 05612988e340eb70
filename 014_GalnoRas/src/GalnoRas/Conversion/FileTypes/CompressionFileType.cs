/*
 * Lists the compression and archive formats as static CompressionFileType instances with family
 * "Compression". Reflection in FileType picks up each public static field, so adding a format
 * means adding a field here. Lookups key on the lowercased field name and fall back to scanning
 * Extension values. Two internal arrays name formats to drop when GetFromArray or GetFromArrays
 * filters the list. The option factories pass this instance on as Format.
 */
using System;
using GalnoRas.Conversion.Contracts;
using GalnoRas.Conversion.Options.Convert;
using GalnoRas.Conversion.Options.Load;

namespace GalnoRas.Conversion.FileTypes
{
    /// <summary>
    ///  Supported Compression File Type
    /// </summary>
    public sealed class CompressionFileType : FileType
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CompressionFileType"/> class.
        /// </summary>
        public CompressionFileType()
        {
        }

        private CompressionFileType(string extension, string fileFormat) : base(extension, "Compression", fileFormat)
        {
        }

        #region ====== Compression ======

        public static readonly CompressionFileType Zip = new CompressionFileType("zip", "application/zip");
        public static readonly CompressionFileType Rar = new CompressionFileType("rar", "application/x-rar-compressed");
        /// <summary>
        /// The field name is SevenZ but the extension is "7z". FromExtension("7z") misses the
        /// dictionary key "sevenz" and finds this instance through the fallback scan over Extension
        /// values.
        /// </summary>
        public static readonly CompressionFileType SevenZ = new CompressionFileType("7z", "application/x-7z-compressed");
        public static readonly CompressionFileType Tar = new CompressionFileType("tar", "application/x-tar");
        /// <summary>
        /// Gz and Gzip are separate instances with different extensions. Each resolves on its own,
        /// and they never compare equal.
        /// </summary>
        public static readonly CompressionFileType Gz = new CompressionFileType("gz", "application/x-gzip");
        public static readonly CompressionFileType Gzip = new CompressionFileType("gzip", "application/gzip");
        public static readonly CompressionFileType Bz2 = new CompressionFileType("bz2", "application/x-bzip2");
        public static readonly CompressionFileType Lz = new CompressionFileType("lz", "application/x-lzip");
        public static readonly CompressionFileType Z = new CompressionFileType("z", "application/compress");
        public static readonly CompressionFileType Xz = new CompressionFileType("xz", "application/x-xz");
        public static readonly CompressionFileType Cpio = new CompressionFileType("cpio", "application/x-cpio");
        public static readonly CompressionFileType Cab = new CompressionFileType("cab", "application/vnd.ms-cab-compressed");
        public static readonly CompressionFileType Lzma = new CompressionFileType("lzma", "application/x-lzma");
        public static readonly CompressionFileType Zst = new CompressionFileType("zst", "application/zstd");
        public static readonly CompressionFileType Iso = new CompressionFileType("iso", "application/x-iso9660-image");
        public static readonly CompressionFileType Uue = new CompressionFileType("uue", "application/zip-x");
        public static readonly CompressionFileType Lha = new CompressionFileType("lha", "application/x-lha");

        /// <summary>
        /// This array is empty, so filtering source types with it keeps all seventeen formats.
        /// GetFromArrays still accepts it: CollectArray sums the lengths (0 + 3 with the array
        /// below) before copying.
        /// </summary>
        internal static readonly FileType[] ExcludedSourceTypes = { };
        /// <summary>
        /// Filtering with this array yields fourteen of the seventeen formats, leaving out Rar, Cab
        /// and Lha.
        /// </summary>
        internal static readonly FileType[] ExcludedTargetTypes = { Rar, Cab, Lha };


        #endregion

        #region ====== internal ======

        internal override LoadOptions CreateLoadOptions()
        {
            return new CompressionLoadOptions { Format = this };
        }

        internal override ConvertOptions CreateConvertOptions()
        {
            return new CompressionConvertOptions { Format = this };
        }
        #endregion
    }
}
