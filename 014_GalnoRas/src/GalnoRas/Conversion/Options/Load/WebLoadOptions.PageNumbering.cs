using System;
using System.Collections.Generic;

namespace GalnoRas.Conversion.Options.Load
{
    /// <summary>
    /// Represents options of Web document on load.
    /// </summary>
    [Serializable]
    public partial class WebLoadOptions : LoadOptions, IResourceLoadingOptions, IPageNumberingLoadOptions
    {
        /// <summary>
        /// Gets or sets the page numbering option. Default value is <see cref="LoadPageNumbering.StartWithUserValue"/>
        /// </summary>
        /// <value>The page numbering option.</value>
        public LoadPageNumbering PageNumbering { get; set; }

        /// <summary>
        /// Wraps the options into object the array, for use in presets
        /// </summary>
        [Obsolete("Use WrapMembers extension method instead")]
        public override IEnumerable<object> WrapInObjectArray()
        {
            // PageNumbering comes first, ahead of Format, unlike the other load options;
            // XmlLoadOptions reuses this whole sequence, so changing it also shifts the XML
            // preset.
            yield return PageNumbering;
            yield return Format;
            // Apart from PageNumbering, each value from here on is inherited and not declared in
            // this class.
            yield return BasePath;
            yield return Encoding;
            yield return ResourceLoadingTimeout;
            yield return SkipExternalResources;
            // The whitelist is yielded as the list object itself, so later edits to it show up in
            // a preset built from this sequence.
            yield return WhitelistedResources;
            yield return UsePdf;
            yield return HtmlRenderingMode;
            yield return Zoom;
            yield return PageLayoutOptions;
            yield return CustomCssStyle;
      }
    }
}
