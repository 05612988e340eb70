namespace DraneZo
{
    using System.Net;

    /// <summary>
    /// Specifies a load option for converting an HTML file to PDF format.
    /// </summary>
    public sealed class HtmlLoadOptions : LoadOptions
    {
        private bool isRenderToSinglePage;

        private bool isEmbedFonts;

        private HtmlPageLayoutOption pageLayoutOption;

        private HtmlMediaType htmlMediaType;

        private string inputEncoding;

        private bool autoFit;

        /// <summary>
        /// Specifies the custom file path.
        /// </summary>
        private readonly string basePath;

        /// <summary>
        /// Specifies whether page rule from css have priority over margins and page sizes.
        /// </summary>
        private bool isPriorityCssPageRule;

        /// <summary>
        /// Represents credentials for reading resources (images, stylesheets, and other), which are specified by external links in html code.
        /// </summary>
        public ICredentials ExternalResourcesCredentials;

        /// <summary>
        /// Represents method for obtaining data from outside sources.
        /// </summary>
        public ResourceLoadingStrategy CustomLoaderOfExternalResources;

        /// <summary>
        /// Specifies params of content
        /// </summary>
        private PageInfo pageInfo;

        /// <summary>
        /// Stylesheet will be created for the logical structure of PDF file.
        /// </summary>
        private bool isCreateLogicalStructure;

        /// <summary>
        /// Determine whether use of scripts should be disable while HTML document processing
        /// </summary>
        private bool isDisableUseOfScripts;

        /// <summary>
        /// Specifies whether or not to process external resources.
        /// </summary>
        private bool isWithoutExternalResources;

        /// <summary>
        /// HtmlFragment.RenderHtml assigns origin, bounds and margins before each layout, giving
        /// margins the same value as bounds.
        /// </summary>
        private LineSegment2 origin;

        private LineSegment2 bounds;

        private LineSegment2 margins;

        /// <summary>
        /// Initializes a new instance of the <see cref="HtmlLoadOptions"/> class.
        /// </summary>
        public HtmlLoadOptions()
        {
            // Defaults are HTML format, embedded fonts, auto-fit on and a new PageInfo. The
            // remaining flags start false, InputEncoding starts null, and basePath is set only by
            // the constructor that takes it.
            this.loadFormat = LoadFormat.HTML;
            // Embedding is on unless the caller clears IsEmbedFonts after construction.
            this.IsEmbedFonts = true;
            this.SetAutoFit(true);
            // Each instance gets its own PageInfo, so separately constructed options never share
            // page settings.
            this.PageInfo = new PageInfo();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="HtmlLoadOptions"/> class with a base path.
        /// </summary>
        public HtmlLoadOptions(string basePath) : this()
        {
            // The chained parameterless constructor runs first, so every default above still
            // applies. basePath is readonly and stays null when this overload isn't used.
            this.basePath = basePath;
        }

        /// <summary>
        /// Gets or sets a value indicating whether is render to single page.
        /// </summary>
        /// <value><c>true</c> if is render to single page; otherwise, <c>false</c>.</value>
        public bool IsRenderToSinglePage
        {
            get { return this.isRenderToSinglePage; }
            set { this.isRenderToSinglePage = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether fonts are embedded or not.
        /// </summary>
        /// <value><c>true</c> if fonts are embedded; otherwise, <c>false</c>.</value>
        public bool IsEmbedFonts
        {
            get { return this.isEmbedFonts; }
            set { this.isEmbedFonts = value; }
        }

        /// <summary>
        /// Gets or sets the HTML page layout option.
        /// </summary>
        public HtmlPageLayoutOption PageLayoutOption
        {
            get { return this.pageLayoutOption; }
            set { this.pageLayoutOption = value; }
        }

        /// <summary>
        /// Gets or sets the HTML media type.
        /// </summary>
        /// <value>The HTML media type.</value>
        public HtmlMediaType HtmlMediaType
        {
            get { return this.htmlMediaType; }
            set { this.htmlMediaType = value; }
        }

        /// <summary>
        /// Gets or sets the encoding.
        /// </summary>
        public string InputEncoding
        {
            get { return this.inputEncoding; }
            set { this.inputEncoding = value; }
        }

        /// <summary>
        /// AutoFit is reachable only internally and is enabled by the constructor.
        /// </summary>
        internal bool GetAutoFit()
        {
            return this.autoFit;
        }

        internal void SetAutoFit(bool value)
        {
            this.autoFit = value;
        }

        /// <summary>
        /// Gets path to custom file
        /// </summary>
        public string BasePath
        {
            // Fixed at construction; there is no setter.
            get { return this.basePath; }
        }

        /// <summary>
        /// Gets or sets value determining whether page rule from css have priority over margins and page sizes.
        /// </summary>
        public bool IsPriorityCssPageRule
        {
            get { return this.isPriorityCssPageRule; }
            set { this.isPriorityCssPageRule = value; }
        }

        /// <summary>
        /// Gets or sets an info about content.
        /// </summary>
        public PageInfo PageInfo
        {
            // The setter has no check, so assigning null replaces the PageInfo the constructor
            // created.
            get { return this.pageInfo; }
            set { this.pageInfo = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether CreateLogicalStructure is set or not.
        /// Stylesheet will be created for the logical structure of PDF file.
        /// </summary>
        public bool CreateLogicalStructure
        {
            get { return this.isCreateLogicalStructure; }
            set { this.isCreateLogicalStructure = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether disable using of scripts in html document
        /// </summary>
        public bool DisableUseOfScripts
        {
            get { return this.isDisableUseOfScripts; }
            set { this.isDisableUseOfScripts = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether data from external resources will be load or not.
        /// </summary>
        public bool WithoutExternalResources
        {
            get { return this.isWithoutExternalResources; }
            set { this.isWithoutExternalResources = value; }
        }

        internal LineSegment2 GetOrigin()
        {
            return this.origin;
        }

        internal void SetOrigin(LineSegment2 value)
        {
            this.origin = value;
        }

        internal LineSegment2 GetBounds()
        {
            return this.bounds;
        }

        internal void SetBounds(LineSegment2 value)
        {
            this.bounds = value;
        }

        internal LineSegment2 GetMargins()
        {
            return this.margins;
        }

        internal void SetMargins(LineSegment2 value)
        {
            this.margins = value;
        }
    }
}
