using System;
using GalnoRas.Conversion.Options.Convert;
using GalnoRas.Conversion.Options.Load;

namespace GalnoRas.Conversion.FileTypes
{
    /// <summary>
    /// Represents Image file formats.
    /// </summary>
    [Serializable]
    public sealed class ImageFileType : FileType
    {
        /// <summary>
        /// Parameterless constructor: IsRaster stays false, and extension, MIME type and family are
        /// left to whatever the base class's parameterless constructor sets.
        /// </summary>
        public ImageFileType() { }

        /// <summary>
        /// Every public entry below is built once in a static initialiser. Several entries share
        /// one MIME type: Tif with Tiff, Jpeg with Jpg, Dicom with Dcm, J2k and Jpc with J2c, Jpf
        /// and Jpm with Jpx. A MIME type alone therefore does not pick out a single entry here.
        /// </summary>
        private ImageFileType(string extension, string mimeType, bool isRaster) : base(extension, Resources.ImageFormatFamily, mimeType)
        {
            // IsRaster is false only for Wmf, Emf, Cdr, Cmx, Otg, Ai, Emz, Wmz and Fodg; every
            // other entry passes true.
            IsRaster = isRaster;
        }

        /// <summary>
        /// This overload passes a format name to a different base constructor in place of the image
        /// family resource. Only Psd and Psb use it, and they share the Psd MIME type.
        /// </summary>
        private ImageFileType(string extension, string mimeType, string formatName, bool isRaster) : base(extension, mimeType, formatName)
        {
            // IsRaster is set after the base constructor has run, and no later code changes it.
            IsRaster = isRaster;
        }

        /// <summary>
        /// Gets the information whether this file type is raster (bitmap) or not.
        /// </summary>
        public bool IsRaster { get; }

        /// <summary>
        /// TIFF ( Tagged Image File Format ) - the file extension for document images.
        /// </summary>
        public static readonly ImageFileType Tiff = new ImageFileType(Resources.Tiff_Extension, Resources.Tiff_MimeType, true);

        /// <summary>
        /// TIF ( Tagged Image File Format ) – this is another extension for document images.
        /// </summary>
        public static readonly ImageFileType Tif = new ImageFileType(Resources.Tif_Extension, Resources.Tiff_MimeType, true);

        /// <summary>
        /// JPG - the short version of Joint Photographic Experts Group.
        /// </summary>
        public static readonly ImageFileType Jpg = new ImageFileType(Resources.Jpg_Extension, Resources.Jpg_MimeType, true);

        /// <summary>
        /// JPEG - the extended version of Joint Photographic Experts Group.
        /// </summary>
        public static readonly ImageFileType Jpeg = new ImageFileType(Resources.Jpeg_Extension, Resources.Jpg_MimeType, true);

        /// <summary>
        /// PNG - the file extension for document images.
        /// </summary>
        public static readonly ImageFileType Png = new ImageFileType(Resources.Png_Extension, Resources.Png_MimeType, true);

        /// <summary>
        /// GIF - the file extension for document images.
        /// </summary>
        public static readonly ImageFileType Gif = new ImageFileType(Resources.Gif_Extension, Resources.Gif_MimeType, true);

        /// <summary>
        /// BMP - the file extension for document images.
        /// </summary>
        public static readonly ImageFileType Bmp = new ImageFileType(Resources.Bmp_Extension, Resources.Bmp_MimeType, true);

        /// <summary>
        /// ICO - the file extension for document images.
        /// </summary>
        public static readonly ImageFileType Ico = new ImageFileType(Resources.Ico_Extension, Resources.Ico_MimeType, true);

        /// <summary>
        /// PSD - the file extension for document images.
        /// </summary>
        public static readonly ImageFileType Psd = new ImageFileType(Resources.Psd_Extension, Resources.Psd_MimeType, Resources.Psd_FormatName, true);

        /// <summary>
        /// WMF - the file extension for document images.
        /// </summary>
        public static readonly ImageFileType Wmf = new ImageFileType(Resources.Wmf_Extension, Resources.Wmf_MimeType, false);

        /// <summary>
        /// EMF - the file extension for document images.
        /// </summary>
        public static readonly ImageFileType Emf = new ImageFileType(Resources.Emf_Extension, Resources.Emf_MimeType, false);

        /// <summary>
        /// DCM - the file extension for document images (DICOM format).
        /// </summary>
        public static readonly ImageFileType Dcm = new ImageFileType(Resources.Dcm_Extension, Resources.Dcm_MimeType, true);

        /// <summary>
        /// DICOM - the file extension for document images.
        /// </summary>
        public static readonly ImageFileType Dicom = new ImageFileType(Resources.Dicom_Extension, Resources.Dcm_MimeType, true);

        /// <summary>
        /// WEBP - the file extension for document images.
        /// </summary>
        public static readonly ImageFileType Webp = new ImageFileType(Resources.Webp_Extension, Resources.Webp_MimeType, true);

        /// <summary>
        /// DNG - the file extension for document images.
        /// </summary>
        public static readonly ImageFileType Dng = new ImageFileType(Resources.Dng_Extension, Resources.Dng_MimeType, true);

        /// <summary>
        /// JP2 - the file extension for document images.
        /// </summary>
        public static readonly ImageFileType Jp2 = new ImageFileType(Resources.Jp2_Extension, Resources.Jp2_MimeType, true);

        /// <summary>
        /// ODG - the file extension for document images.
        /// </summary>
        public static readonly ImageFileType Odg = new ImageFileType(Resources.Odg_Extension, Resources.Odg_MimeType, true);

        /// <summary>
        /// J2C - the file extension for document images.
        /// </summary>
        public static readonly ImageFileType J2c = new ImageFileType(Resources.J2c_Extension, Resources.J2c_MimeType, true);

        /// <summary>
        /// J2K - the file extension for document images.
        /// </summary>
        public static readonly ImageFileType J2k = new ImageFileType(Resources.J2k_Extension, Resources.J2c_MimeType, true);

        /// <summary>
        /// JPX - The file extension for document images.
        /// </summary>
        public static readonly ImageFileType Jpx = new ImageFileType(Resources.Jpx_Extension, Resources.Jpx_MimeType, true);

        /// <summary>
        /// JPF - The file extension for document images.
        /// </summary>
        public static readonly ImageFileType Jpf = new ImageFileType(Resources.Jpf_Extension, Resources.Jpx_MimeType, true);

        /// <summary>
        /// JPM - The file extension for document images.
        /// </summary>
        public static readonly ImageFileType Jpm = new ImageFileType(Resources.Jpm_Extension, Resources.Jpx_MimeType, true);

        /// <summary>
        /// CDR - the file extension for vector images.
        /// </summary>
        public static readonly ImageFileType Cdr = new ImageFileType(Resources.Cdr_Extension, Resources.Cdr_MimeType, false);

        /// <summary>
        /// CMX - the file extension for document images.
        /// </summary>
        public static readonly ImageFileType Cmx = new ImageFileType(Resources.Cmx_Extension, Resources.Cmx_MimeType, false);

        /// <summary>
        /// DIB - the file extension for document images.
        /// </summary>
        public static readonly ImageFileType Dib = new ImageFileType(Resources.Dib_Extension, Resources.Dib_MimeType, true);

        /// <summary>
        /// JPC - The file extension for document images.
        /// </summary>
        public static readonly ImageFileType Jpc = new ImageFileType(Resources.Jpc_Extension, Resources.J2c_MimeType, true);

        /// <summary>
        /// JLS - the file extension for document images.
        /// </summary>
        public static readonly ImageFileType Jls = new ImageFileType(Resources.Jls_Extension, Resources.Jls_MimeType, true);

        /// <summary>
        /// DJVU - the file extension for document images.
        /// </summary>
        public static readonly ImageFileType DjVu = new ImageFileType(Resources.DjVu_Extension, Resources.DjVu_MimeType, true);

        /// <summary>
        /// OTG - the file extension for document images.
        /// </summary>
        public static readonly ImageFileType Otg = new ImageFileType(Resources.Otg_Extension, Resources.Otg_MimeType, false);

        /// <summary>
        /// AI - the file extension for document images.
        /// </summary>
        public static readonly ImageFileType Ai = new ImageFileType(Resources.Ai_Extension, Resources.Ai_MimeType, false);

        /// <summary>
        /// EMZ - the file extension for document images.
        /// </summary>
        public static readonly ImageFileType Emz = new ImageFileType(Resources.Emz_Extension, Resources.Emz_MimeType, false);

        /// <summary>
        /// WMZ - the file extension for document images.
        /// </summary>
        public static readonly ImageFileType Wmz = new ImageFileType(Resources.Wmz_Extension, Resources.Wmz_MimeType, false);

        /// <summary>
        /// TGA - the file extension for document images.
        /// </summary>
        public static readonly ImageFileType Tga = new ImageFileType(Resources.Tga_Extension, Resources.Tga_MimeType, true);

        /// <summary>
        /// PSB - the file extension for document images.
        /// </summary>
        public static readonly ImageFileType Psb = new ImageFileType(Resources.Psb_Extension, Resources.Psd_MimeType, Resources.Psb_FormatName, true);

        /// <summary>
        /// FODG - the file extension for document images. This file extension is used for presentations.
        /// </summary>
        public static readonly ImageFileType Fodg = new ImageFileType(Resources.Fodg_Extension, Resources.Fodg_MimeType, false);

        /// <summary>
        /// JFIF - the short version of Joint Photographic Experts Group.
        /// </summary>
        public static readonly ImageFileType Jfif = new ImageFileType(Resources.Jfif_Extension, Resources.Jfif_MimeType, true);

        /// <summary>
        /// HEIC - the file extension for document images.
        /// </summary>
        public static readonly ImageFileType Heic = new ImageFileType(Resources.Heic_Extension, Resources.Heic_MimeType, true);

        /// <summary>
        /// AVIF - the file extension for image files.
        /// </summary>
        public static readonly ImageFileType Avif = new ImageFileType(Resources.Avif_Extension, Resources.Avif_MimeType, true);

        /// <summary>
        /// Represents the file types, which is not supported as source.
        /// </summary>
        internal static readonly FileType[] ExcludedSourceTypes = new[] { Jls };

        /// <summary>
        /// Represents the file types, which is not supported as target.
        /// </summary>
        internal static readonly FileType[] ExcludedTargetTypes = new[] { Avif, Ai, Cdr, Cmx, Dib, DjVu, Dng, Fodg, J2c, Jls, Jpc, Jpf, Jpm, Jpx, Odg, Otg, Heic };

        /// <summary>
        /// Gets load options based on the current file type.
        /// </summary>
        /// <returns>Load options.</returns>
        internal override LoadOptions CreateLoadOptions() => new ImageLoadOptions() { Format = this };

        /// <summary>
        /// Gets convert options based on the current file type.
        /// </summary>
        /// <returns>Convert options.</returns>
        internal override ConvertOptions CreateConvertOptions() => new ImageConvertOptions() { Format = this };
    }
}
