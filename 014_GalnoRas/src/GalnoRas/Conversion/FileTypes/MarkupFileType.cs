/*
 * Defines the HTML markup file types, and builds the convert options used when markup is the
 * target format.
 */
using System;
using System.Runtime.Versioning;
using GalnoRas.Conversion.Options.Convert;

namespace GalnoRas.Conversion.FileTypes
{
    [Serializable]
    public sealed class MarkupFileType : FileType
    {
        public MarkupFileType()
        {

        }

        MarkupFileType(string extension, string mime) : base(extension, mime)
        {
        }

        /// <summary>
        /// Html and Htm share the MIME type text/html and differ only by extension.
        /// </summary>
        public static readonly MarkupFileType Html = new MarkupFileType("html", "text/html");
        public static readonly MarkupFileType Htm = new MarkupFileType("htm", "text/html");

        /// <summary>
        /// Each instance builds MarkupConvertOptions with Format set to itself, so Htm yields
        /// options targeting Htm.
        /// </summary>
        internal override ConvertOptions CreateConvertOptions() =>  new MarkupConvertOptions { Format = this };
    }
}
