using GalnoRas.Conversion.Contracts;
using GalnoRas.Conversion.Converters;
using GalnoRas.Conversion.Exceptions;
using GalnoRas.Conversion.FileTypes;
using System;

namespace GalnoRas.Conversion.Options.Load
{
    /// <summary>
    /// Set of options that are used in web documents loading.
    /// </summary>
    [System.Serializable(), ]
    public partial class WebLoadOptions : LoadOptions, IResourceLoadingOptions, IPageNumberingLoadOptions
    {
        /// <summary>
        /// Stores object data in serialized form
        /// </summary>
        public global::System.Collections.Generic.IEnumerable<object> GetObjectData()
        {
            // Here PageNumbering comes before Format, unlike the other options, and derived
            // XmlLoadOptions relies on this exact order as its prefix.
            yield return PageNumbering;
            yield return Format;
            yield return BasePath;
            yield return Encoding;
            yield return ResourceLoadingTimeout;
            yield return SkipExternalResources;
            // WhitelistedResources is yielded as a reference, so its equality follows that
            // collection type's own comparison.
            yield return WhitelistedResources;
            yield return UsePdf;
            yield return HtmlRenderingMode;
            yield return Zoom;
        }
    }
}
