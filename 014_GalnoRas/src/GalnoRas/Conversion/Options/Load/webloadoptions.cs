using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Net;
using GalnoRas.Conversion;
using GalnoRas.Conversion.Contracts;
using GalnoRas.Conversion.Exceptions;
using GalnoRas.Conversion.FileTypes;
using GalnoRas.Conversion.Fluent;
using GalnoRas.Conversion.Integration;
using GalnoRas.Conversion.Internal;
using GalnoRas.Conversion.Options.Convert;
using GalnoRas.Conversion.Options.Load;
using GalnoRas.Conversion.Translation;
using static GalnoRas.Conversion.Contracts.Enumeration;

namespace GalnoRas.Conversion.Options.Load
{
    /// <summary>
    /// Options used to load Web documents and images.
    /// </summary>
    [Serializable]
    public class WebLoadOptions : LoadOptions, IResourceLoadingOptions, IPageNumberingLoadOptions
    {
        private bool _usePdf;
        /// <summary>
        /// UsePdf and HtmlRenderingMode keep each other consistent. Setting UsePdf to true forces
        /// AbsolutePositioning, and setting Flow forces UsePdf to false. The setters call each
        /// other but the chain ends after one step, because each call goes in the direction that
        /// does not call back. Whichever is assigned last wins.
        /// </summary>
        private HtmlRenderingModes _htmlRenderingMode = HtmlRenderingModes.AbsolutePositioning;

        /// <summary>
        /// A new instance of <see cref="WebLoadOptions"/> class with default settings.
        /// </summary>
        public WebLoadOptions()
        {
            // This default only matters when external resources are loaded.
            ResourceLoadingTimeout = TimeSpan.FromSeconds(20.0);
            // XmlLoadOptions runs this constructor first and then replaces Html with Xml. Every
            // other default set here is inherited unchanged.
            Format = WebFileType.Html;
            Zoom = 100;
            PageLayoutOptions = GalnoRas.Conversion.Options.Load.PageLayoutOptions.None;
            // The initial CSS is a fixed decoded string. Assigning a new value replaces it rather
            // than appending to it.
            CustomCssStyle = StringDecoder.Decode(1061103827);
        }

        /// <summary>
        /// The type of a web input document.
        /// </summary>
        public WebFileType Format { get => (WebFileType)base.Format; set => base.Format = value; }

        /// <summary>
        /// <see langword="true"/> if need to generate page numbering (the page numbering data will be added to Html document; exmaple: //*[@id=\"pgcontainer0\"]//body/img[@id=\"pgnimg0\"]/@src will be added);
        /// <see langword="false"/> otherwise.
        /// </summary>
        public bool PageNumbering { get; set; }

        /// <summary>
        /// Base path for temporaries when we load source from stream.
        /// </summary>
        public string BasePath { get; set; }

        /// <summary>
        /// Text encoding.
        /// </summary>
        public string Encoding { get; set; }

        /// <summary>
        /// Sets a timeout for loading resources. 
        /// Available only when resource rendering is enabled. 
        /// Default value is 20 seconds.
        /// </summary>
        public TimeSpan ResourceLoadingTimeout { get; set; }

        /// <summary>
        /// Whether resources (CSS, JavaScript, images, fonts, etc.) should be loaded at all. 
        /// Default value is \"false\".
        /// </summary>
        public bool SkipExternalResources { get; set; }

        /// <summary>
        /// Pass a list of URLs that should be loaded even when they refer to different domains. 
        /// Available for Html Load options.
        /// </summary>
        public IList<string> WhitelistedResources { get; set; }

        /// <summary>
        /// Defines whether GalnoRas.Conversion should use PDF format internally as an intermediate step for converting to or from Docx format.
        /// </summary>
        public bool UsePdf { get => _usePdf; set { _usePdf = value; if (_usePdf) { HtmlRenderingMode = HtmlRenderingModes.AbsolutePositioning; } } }

        /// <summary>
        /// Defines what method should be used to render HTML pages: Use stream mapping to render them accurately; 
        /// Or use a single dynamic analysis to step everything in a flow manner, which works with all modern web pages.
        /// </summary>
        public HtmlRenderingModes HtmlRenderingMode { get => _htmlRenderingMode; set { _htmlRenderingMode = value; if (_htmlRenderingMode == HtmlRenderingModes.Flow) UsePdf = false; } }

        /// <summary>
        /// A callback to configure HTTP headers before loading from a URL/URI.
        /// </summary>
        public Action<string, NameValueCollection> ConfigureHeaders { get; set; }

        /// <summary>
        /// Returns credentials for specified URI.
        /// </summary>
        public Func<string, ICredentials> CredentialsProvider { get; set; }

        /// <summary>
        /// The default value is 100,
        /// which corresponds to 96 dpi output.
        /// </summary>
        public int Zoom { get; set; }

        /// <summary>
        /// Page-related options, default value is PageLayoutOptions.None
        /// </summary>
        public PageLayoutOptions PageLayoutOptions { get; set; }

        /// <summary>
        /// Possibility to specify custom definitions to be used during parsing the document content.
        /// </summary>
        public string CustomCssStyle { get; set; }



        /// <inheritdoc/>
        protected override IEnumerable<object> GetEqualityComponents()
        {
            // The whitelist is joined into one prefixed string, so list contents are compared
            // rather than the list reference. A null list is treated as empty, so a null whitelist
            // and an empty one compare equal.
            return new object[] { Format, Resource(2142880166) + string.Join(Resource(2142880218), WhitelistedResources ?? new List<string>()), UsePdf, PageNumbering, ResourceLoadingTimeout, HtmlRenderingMode, SkipExternalResources };
        }
    }
}
