using System;
using GalnoRas.Conversion.Options.Convert;
using GalnoRas.Conversion.Options.Load;

namespace GalnoRas.Conversion.FileTypes
{
#pragma warning disable CS0618 // Type or member is obsolete
    /// <summary>
    /// Represents Page Description formats.
    /// </summary>
    [Serializable]
    public sealed class PageDescriptionLanguageFileType : FileType
    {
        /// <summary>
        /// Default constructor.
        /// </summary>
        public PageDescriptionLanguageFileType() { }

        /// <summary>
        /// Static fields initialise in the order they are written. The exclusion arrays further
        /// down read the entries above them, so moving those arrays above the entries would fill
        /// them with nulls. Oxps reuses the Xps MIME type.
        /// </summary>
        private PageDescriptionLanguageFileType(string extension, string mimeType) : base(extension, Resources.PageDescriptionLanguageFormatFamily, mimeType)
        {
        }

        /// <summary>
        /// SVG ( Scalable Vector Graphics ) - an XML based vector image format for two-dimensional graphics with support for interactivity and animation.
        /// </summary>
        public static readonly PageDescriptionLanguageFileType Svg = new PageDescriptionLanguageFileType(Resources.Svg_Extension, Resources.Svg_MimeType);

        /// <summary>
        /// SVGZ - file extension is supported as the target format as compressed version of SVG.
        /// </summary>
        public static readonly PageDescriptionLanguageFileType Svgz = new PageDescriptionLanguageFileType(Resources.Svgz_Extension, Resources.Svgz_MimeType);

        /// <summary>
        /// EPS - the Encapsulated Postscript ( EPS) format is a file format used to describe images.
        /// </summary>
        public static readonly PageDescriptionLanguageFileType Eps = new PageDescriptionLanguageFileType(Resources.Eps_Extension, Resources.Eps_MimeType);

        /// <summary>
        /// CGM - the Computer Graphics Metafile (CGM) is a 2D vector format for image files.
        /// </summary>
        public static readonly PageDescriptionLanguageFileType Cgm = new PageDescriptionLanguageFileType(Resources.Cgm_Extension, Resources.Cgm_MimeType);

        /// <summary>
        /// XPS - Open XML document format based on a subset of Microsoft's Windows Presentation Foundation.
        /// </summary>
        public static readonly PageDescriptionLanguageFileType Xps = new PageDescriptionLanguageFileType(Resources.Xps_Extension, Resources.Xps_MimeType);

        /// <summary>
        /// TEX - the file extension for TeX input files.
        /// </summary>
        public static readonly PageDescriptionLanguageFileType Tex = new PageDescriptionLanguageFileType(Resources.Tex_Extension, Resources.Tex_MimeType);

        /// <summary>
        /// PS - the PostScript format.
        /// </summary>
        public static readonly PageDescriptionLanguageFileType Ps = new PageDescriptionLanguageFileType(Resources.Ps_Extension, Resources.Ps_MimeType);

        /// <summary>
        /// PCL - (Printer Command Language) represents a family of page description languages.
        /// </summary>
        public static readonly PageDescriptionLanguageFileType Pcl = new PageDescriptionLanguageFileType(Resources.Pcl_Extension, Resources.Pcl_MimeType);

        /// <summary>
        /// OXPS - the file type on the basis of XML for presentation of electronic documents in the XPS format.
        /// </summary>
        public static readonly PageDescriptionLanguageFileType Oxps = new PageDescriptionLanguageFileType(Resources.Oxps_Extension, Resources.Xps_MimeType);
#pragma warning restore CS0618 // Type or member is obsolete

        /// <summary>
        /// Represents the file types, which is not supported as source.
        /// </summary>
        internal static readonly FileType[] ExcludedSourceTypes = Array.Empty<FileType>();

        /// <summary>
        /// Represents the file types, which is not supported as target.
        /// </summary>
        internal static readonly FileType[] ExcludedTargetTypes = new[] { Oxps, Cgm };

        /// <summary>
        /// Gets load options based on the current file type.
        /// </summary>
        /// <returns>Load options.</returns>
#pragma warning disable CS0618 // Type or member is obsolete
        internal override LoadOptions CreateLoadOptions() => new PageDescriptionLanguageLoadOptions() { Format = this };

        /// <summary>
        /// Gets convert options based on the current file type.
        /// </summary>
        /// <returns>Convert options.</returns>
        internal override ConvertOptions CreateConvertOptions() => new PageDescriptionLanguageConvertOptions() { Format = this };
#pragma warning restore CS0618 // Type or member is obsolete
    }
}
