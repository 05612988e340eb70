using System;
using GalnoRas.Conversion.Options.Convert;
using GalnoRas.Conversion.Options.Load;

namespace GalnoRas.Conversion.FileTypes
{
    /// <summary>
    /// Represents a web file format.
    /// </summary>
    [Serializable]
    public sealed class WebFileType : FileType
    {
        /// <summary>
        /// Default constructor.
        /// </summary>
        public WebFileType() { }

        /// <summary>
        /// Htm reuses the Html MIME type. Chm is the only entry excluded as a target.
        /// </summary>
        private WebFileType(string extension, string mimeType) : base(extension, Resources.WebFormatFamily, mimeType)
        {
        }

        /// <summary>
        /// XML - the Extensible Markup Language format.
        /// </summary>
        public static readonly WebFileType Xml = new WebFileType(Resources.Xml_Extension, Resources.Xml_MimeType);

        /// <summary>
        /// JSON - the JavaScript Object Notation format.
        /// </summary>
        public static readonly WebFileType Json = new WebFileType(Resources.Json_Extension, Resources.Json_MimeType);

        /// <summary>
        /// HTML - the HyperText Markup Language format.
        /// </summary>
        public static readonly WebFileType Html = new WebFileType(Resources.Html_Extension, Resources.Html_MimeType);

        /// <summary>
        /// HTM - the Hypertext Markup Language format as short version.
        /// </summary>
        public static readonly WebFileType Htm = new WebFileType(Resources.Htm_Extension, Resources.Html_MimeType);

        /// <summary>
        /// MHT - the MIME HTML format a.k.a MHTML.
        /// </summary>
        public static readonly WebFileType Mht = new WebFileType(Resources.Mht_Extension, Resources.Mht_MimeType);

        /// <summary>
        /// MHTML - the MIME HTML format.
        /// </summary>
        public static readonly WebFileType Mhtml = new WebFileType(Resources.Mhtml_Extension, Resources.Mhtml_MimeType);

        /// <summary>
        /// CHM - the Microsoft Compiled HTML format.
        /// </summary>
        public static readonly WebFileType Chm = new WebFileType(Resources.Chm_Extension, Resources.Chm_MimeType);

        /// <summary>
        /// Represents the file types, which is not supported as target.
        /// </summary>
        internal static readonly FileType[] ExcludedTargetTypes = new[] { Chm };

        /// <summary>
        /// Gets load options based on the current file type.
        /// </summary>
        /// <returns>Load options.</returns>
        internal override LoadOptions CreateLoadOptions()
        {
            // Xml is the only web entry with its own load options.
            if (this == Xml)
            {
                // XmlLoadOptions is returned without Format being set.
                return new XmlLoadOptions();
            }
            // Json, Html, Htm, Mht, Mhtml and Chm share the generic web load options with Format
            // set to this entry.
            return new WebLoadOptions() { Format = this };
        }

        /// <summary>
        /// Gets convert options based on the current file type.
        /// </summary>
        /// <returns>Convert options.</returns>
        internal override ConvertOptions CreateConvertOptions() => new WebConvertOptions() { Format = this };
    }
}
