namespace Galnoras.Web.UI
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Globalization;
    using System.IO;
    using System.Net;
    using System.Text;
    using System.Text.RegularExpressions;
    using System.Resources;
    using Galnoras.Engine.Documents;
    using Galnoras.Engine.Documents.Enums;
    using Galnoras.Engine.Viewing;
    using Galnoras.Threading;
    using System.Web;

    /// <summary>
    /// Helps to build viewer's client script.
    /// All properties are optional.
    /// </summary>
    public class ClientHelper: IHtmlString
    {
        /// <summary>
        /// Defaults here are what the browser receives when a setter is never called. Numeric
        /// fields left at zero (width, height, thumbnailsContainerWidth, minimumImageWidth) are
        /// sent as 0.
        /// </summary>
        private bool enableRightClickMenu = true;
        private string targetElementSelector;
        /// <summary>
        /// ToString overwrites filePath whenever a URL, a stream, a stream creator or a stream list
        /// is set, so FilePath only takes effect when none of those is used.
        /// </summary>
        private string filePath, url;
        private Stream stream;
        private string fileNameWithExtension;
        private string fileExtension;
        private bool useCachedStreamContentsIfPossible;
        private Func<Stream> streamCreator;
        private int quality = 100;
        private bool showThumbnails = true;
        private bool openThumbnails = true;
        private int zoom = 100;
        private bool zoomToFitWidth;
        private bool zoomToFitHeight;
        private bool onlyShrinkLargePages;
        private int width;
        private int height;
        private string backgroundColor;
        private bool showFolderBrowser = true;
        private bool showPrint = true;
        private bool showDownload = true;
        private bool showZoom = true;
        private bool showPaging = true;
        private bool showViewerStyleControl = true;
        private bool showSearch = true;
        /// <summary>
        /// Null is sent to the browser as the JavaScript literal null.
        /// </summary>
        private int? preloadPagesCount;
        private bool loadPagesOnBrowserSide;
        private bool convertWordDocumentsCompletely;
        private ViewerMode viewerStyle = ViewerMode.ScrollView;
        private bool supportTextSelection = true;
        /// <summary>
        /// The two Locale overloads keep these fields in step. ToString turns whichever one was set
        /// last into the locale that is sent.
        /// </summary>
        private string locale = ClientConfig.DEFAULT_LOCALE;
        private SupportedLocales supportedLocale = default(SupportedLocales);
        private bool usePdfPrinting;
        private string toolbarButtonsBoxShadowStyle;
        private string toolbarButtonsBoxShadowHoverStyle;
        private string thumbnailsContainerBackgroundColor;
        private string thumbnailsContainerBorderRightColor;
        private string toolbarBorderBottomColor;
        private string toolbarInputFieldBorderColor;
        private string toolbarButtonBorderColor, toolbarButtonBorderHoverColor;
        private int thumbnailsContainerWidth;
        private bool showDownloadErrorsInPopup;
        private bool showImageWidth;
        private IEnumerable<StreamDefinition> streams;
        private bool showHeader = true;
        private int minimumImageWidth;
        private bool enableStandardErrorHandling = true;
        private bool useHtmlBasedEngine;
        private bool usePngImagesForHtmlBasedEngine;
        private string fileDisplayName;
        private bool downloadPdfFile;
        private bool supportMagnifier = true;
        private bool searchForSeparateWords;
        private bool treatPhrasesInDoubleQuotesAsExactPhrases;
        private bool preventTouchEventsBubbling;
        private bool useInnerThumbnails;
        private WatermarkPosition watermarkPosition;
        private float watermarkWidthInPercents;
        private string watermarkText;
        private Color? watermarkColor;
        private bool printWithWatermark;
        private bool supportPageReordering;
        private string searchHighlightColor, currentSearchHighlightColor;
        private bool showOnePageInRow;
        private bool loadAllPagesOnSearch;
        private bool textareaIsNotUsedForTextSelection;
        private bool ignoreDocumentAbsence;
        private bool supportPageRotation;

        private readonly IViewingService viewingService;
        private readonly string rootStoragePath;
        private readonly string viewerCachePath;
        private readonly string storagePathForDownloadedFiles;
        private readonly IHelper helper;
        private readonly ILocalizationManager localizationManager;

        /// <summary>
        /// Initializes a new instance of the <see cref="ClientHelper"/> class.
        /// </summary>
        public ClientHelper()
        {
            // Collaborators are created here, so each instance resolves the storage and cache
            // roots once, at construction.
            this.helper = new Helper();
            this.localizationManager = new LocalizationManager();

            IRootPathFinder rootPathFinder = new RootPathFinder();
            this.rootStoragePath = rootPathFinder.GetRootStoragePath();
            // Files fetched from a URL and temporary files made from streams go under this folder
            // inside the root storage path.
            this.storagePathForDownloadedFiles = Path.Combine(this.rootStoragePath, Constants.STORAGE_PATH_FOR_DOWNLOADED_FILES);
            this.viewerCachePath = rootPathFinder.GetCachePath();
            this.viewingService = new ViewingService(this.rootStoragePath, this.viewerCachePath);
        }

        /// <summary>
        /// Enables right click menu.
        /// Default value is <c>true</c>.
        /// </summary>
        /// <returns>The ReferenceEquals(this, clientHelperObject). Allows calls to be chained.</returns>
        public ClientHelper EnableRightClickMenu(bool enable = true)
        {
            this.enableRightClickMenu = enable;
            return this;
        }

        /// <summary>
        /// Sets the target element selector (e.g. jQuery-style selector '#myDiv') to create viewer inside.
        /// Default is document.Body.
        /// </summary>
        /// <param name="targetElementSelector">The target element ID.</param>
        /// <returns>The ReferenceEquals(this, clientHelperObject). Allows calls to be chained.</returns>
        public ClientHelper TargetElementSelector(string targetElementSelector)
        {
            this.targetElementSelector = targetElementSelector;
            return this;
        }

        /// <summary>
        /// Sets the file path.
        /// </summary>
        /// <param name="filePath">Local path to the file</param>
        /// <returns>The ReferenceEquals(this, clientHelperObject). Allows calls to be chained.</returns>
        public ClientHelper FilePath(string filePath)
        {
            // Backslashes become forward slashes so the path can be sent to the browser as
            // documentPath. A null argument throws NullReferenceException here.
            this.filePath = filePath.Replace(Constants.BACKWARD_SLASH, Constants.FORWARD_SLASH);
            return this;
        }

        /// <summary>
        /// Sets the URL.
        /// </summary>
        /// <param name="url">URL pointing to a file</param>
        /// <returns>The ReferenceEquals(this, clientHelperObject). Allows calls to be chained.</returns>
        public ClientHelper Url(string url)
        {
            // Only stored here. ToString requests the URL every time it runs.
            this.url = url;
            return this;
        }

        /// <summary>
        /// Sets the stream.
        /// </summary>
        /// <param name="stream">Stream containing file contents, it has to have valid position and will be left opened</param>
        /// <param name="fileName">
        /// Name of the file, if <paramref name="stream"/> is passed.
        /// NOTE: it must have valid extension. If it is not known at viewer rendering time, you can use <paramref name="streamCreator"/>.
        /// </param>
        /// <param name="fileExtension">
        /// Extension of the file, if <paramref name="stream"/> is passed and <paramref name="fileName"/> cannot be used.
        /// To take advantage of that, it is necessary to pass file name extension in the form of <c>".pdf"</c> (including the dot).
        /// </param>
        /// <param name="fileDisplayName">Display name of the file</param>
        /// <param name="useCachedStreamContentsIfPossible">If this parameter is set to <c>true</c> and there is already a physical file for the file found in the cache folder, then the existing file will be used, else new file will be created.</param>
        /// <param name="streamCreator">Function that returns new file contents stream, which will have it position advanced to zero and which will be left opened.  Please see also notes about the remaining arguments, which are used just like in case of specifying <paramref name="stream"/> directly.  The function can return <b>null</b>, in case of which the <paramref name="fileName"/> and/or <paramref name="fileExtension"/> <b>must</b> be passed (in particular, for previewing the document, thumbnails and for user downloading the file).</param>
        /// <returns>The ReferenceEquals(this, clientHelperObject). Allows calls to be chained.</returns>
        public ClientHelper Stream(Stream stream, string fileName = null, string fileExtension = null, string fileDisplayName = null, bool useCachedStreamContentsIfPossible = false, Func<Stream> streamCreator = null)
        {
            // Nothing is read from the stream here. ToString saves it, or the result of
            // streamCreator, when the script is built, so the stream must still be open and
            // correctly positioned at that point.
            this.stream = stream;
            this.fileNameWithExtension = fileName;
            this.fileExtension = fileExtension;
            this.fileDisplayName = fileDisplayName;
            this.useCachedStreamContentsIfPossible = useCachedStreamContentsIfPossible;
            this.streamCreator = streamCreator;
            return this;
        }

        /// <summary>
        /// Sets the streams.
        /// </summary>
        /// <param name="streams">Streams with file contents, they will all be merged into one PDF file.  In this case there is no file display name, and it is necessary to point the list of streams to the browser side via Streams(streams).</param>
        /// <returns>The ReferenceEquals(this, clientHelperObject). Allows calls to be chained.</returns>
        public ClientHelper Streams(IEnumerable<StreamDefinition> streams)
        {
            // Each element is converted to PDF and the results are merged when ToString runs. The
            // sequence is enumerated once per ToString call.
            this.streams = streams;
            return this;
        }

        /// <summary>
        /// Sets quality parameter - positive number.
        /// Default is <c>100</c>.
        /// </summary>
        /// <returns>The ReferenceEquals(this, clientHelperObject). Allows calls to be chained.</returns>
        public ClientHelper Quality(int quality)
        {
            this.quality = quality;
            return this;
        }

        /// <summary>
        /// Determines whether to show thumbnails when viewer opens.
        /// Default is <c>true</c>.
        /// </summary>
        /// <returns>The ReferenceEquals(this, clientHelperObject). Allows calls to be chained.</returns>
        public ClientHelper ShowThumbnails(bool showThumbnails = true)
        {
            this.showThumbnails = showThumbnails;
            return this;
        }

        /// <summary>
        /// Determines whether to show thumbnails automatically once the document is loaded.
        /// Default is <c>true</c>.
        /// </summary>
        /// <returns>The ReferenceEquals(this, clientHelperObject). Allows calls to be chained.</returns>
        public ClientHelper OpenThumbnails(bool openThumbnails = true)
        {
            this.openThumbnails = openThumbnails;
            return this;
        }

        /// <summary>
        /// Sets initial zoom percent
        /// It adjusts the page width or height so that it fills the page container completely.
        /// Default value is <c>100%</c>.
        /// </summary>
        /// <returns>The ReferenceEquals(this, clientHelperObject). Allows calls to be chained.</returns>
        public ClientHelper Zoom(int zoom)
        {
            this.zoom = zoom;
            return this;
        }

        /// <summary>
        /// Sets a boolean value to automatically zoom page so that page width fits the viewer width or no. Boolean value is <c>true</c> by default.
        /// It adjusts the page width or height so that it fills the page container completely.
        /// </summary>
        /// <param name="zoomToFitWidth">
        /// Determines whether to zoom page width to fit the viewer.
        /// </param>
        /// <param name="onlyShrinkLargePages">
        /// Determines whether to only shrink large pages to fit their container and leave small pages unaffected.
        /// </param>
        /// <returns>The ReferenceEquals(this, clientHelperObject). Allows calls to be chained.</returns>
        public ClientHelper ZoomToFitWidth(bool zoomToFitWidth = true, bool onlyShrinkLargePages = false)
        {
            this.zoomToFitWidth = zoomToFitWidth;
            this.onlyShrinkLargePages = onlyShrinkLargePages;
            return this;
        }

        /// <summary>
        /// Determines whether to zoom page height so that it fits the viewer height or no.
        /// Default value is <c>false</c>.
        /// It adjusts the page width or height so that it fills the page container completely.
        /// </summary>
        /// <returns>The ReferenceEquals(this, clientHelperObject). Allows calls to be chained.</returns>
        public ClientHelper ZoomToFitHeight(bool zoomToFitHeight = true)
        {
            this.zoomToFitHeight = zoomToFitHeight;
            return this;
        }

        /// <summary>
        /// Sets Width of viewer (px).
        /// Default is <see cref="ClientConfig.DEFAULT_WIDTH" />.
        /// </summary>
        /// <returns>The ReferenceEquals(this, clientHelperObject). Allows calls to be chained.</returns>
        public ClientHelper Width(int width)
        {
            this.width = width;
            return this;
        }

        /// <summary>
        /// Sets the height of viewer (px).
        /// Default is <see cref="ClientConfig.DEFAULT_HEIGHT" />.
        /// </summary>
        /// <returns>The ReferenceEquals(this, clientHelperObject). Allows calls to be chained.</returns>
        public ClientHelper Height(int height)
        {
            this.height = height;
            return this;
        }

        /// <summary>
        /// Sets the background color of the viewer's image area. Use html style colors, e.g. "#aabbcc".
        /// Default value is <c>"#C0C0C0"</c>, i.e. gray.
        /// </summary>
        /// <returns>The ReferenceEquals(this, clientHelperObject). Allows calls to be chained.</returns>
        public ClientHelper BackgroundColor(string color)
        {
#pragma warning disable CA1806 // Do not ignore method results
            // The parsed color is discarded. The call is made only for its exception, so a
            // malformed color fails here at configuration time instead of reaching the browser.
            ColorTranslator.FromHtml(color); // check that color value has the correct format
#pragma warning restore CA1806 // Do not ignore method results
            this.backgroundColor = color;
            return this;
        }

        /// <summary>
        /// Sets the folder browsing popup's visibility.
        /// Default is <c>true</c>.
        /// </summary>
        /// <returns>The ReferenceEquals(this, clientHelperObject). Allows calls to be chained.</returns>
        public ClientHelper ShowFolderBrowser(bool show = true)
        {
            this.showFolderBrowser = show;
            return this;
        }

        /// <summary>
        /// Sets the printing button's visibility.
        /// PrintPage method must be implemented in your controller.
        /// Default is <c>true</c>.
        /// </summary>
        /// <returns>The ReferenceEquals(this, clientHelperObject). Allows calls to be chained.</returns>
        public ClientHelper ShowPrint(bool show = true)
        {
            this.showPrint = show;
            return this;
        }

        /// <summary>
        /// Sets the downloading button's visibility.
        /// DownloadFile method must be implemented in your controller.
        /// Default is <c>true</c>.
        /// </summary>
        /// <returns>The ReferenceEquals(this, clientHelperObject). Allows calls to be chained.</returns>
        public ClientHelper ShowDownload(bool show = true)
        {
            this.showDownload = show;
            return this;
        }

        /// <summary>
        /// Sets the zoom widget's visibility.
        /// Default is <c>true</c>.
        /// </summary>
        /// <returns>The ReferenceEquals(this, clientHelperObject). Allows calls to be chained.</returns>
        public ClientHelper ShowZoom(bool show = true)
        {
            this.showZoom = show;
            return this;
        }

        /// <summary>
        /// Sets toolbar buttons box shadow style. Use style name, e.g.  "rgba(0,0,0,0.5) 0 0 6px 0".
        /// </summary>
        /// <param name="toolbarButtonsBoxShadowStyle">Box shadow style for the element</param>
        /// <param name="toolbarButtonsBoxShadowHoverStyle">Box shadow style for the element in the state when mouse pointer is over it</param>
        /// <returns>The ReferenceEquals(this, clientHelperObject). Allows calls to be chained.</returns>
        public ClientHelper ToolbarButtonsBoxShadowStyle(string toolbarButtonsBoxShadowStyle, string toolbarButtonsBoxShadowHoverStyle = null)
        {
            this.toolbarButtonsBoxShadowStyle = toolbarButtonsBoxShadowStyle;
            this.toolbarButtonsBoxShadowHoverStyle = toolbarButtonsBoxShadowHoverStyle;
            return this;
        }


        /// <summary>
        /// Determines whether to show pagenum widget or no;
        /// Default is <c>true</c>.
        /// </summary>
        public ClientHelper ShowPaging(bool show = true)
        {
            this.showPaging = show;
            return this;
        }

        /// <summary>
        /// Sets the visibility of style type widget.
        /// Default is <c>true</c>.
        /// </summary>
        /// <returns>The ReferenceEquals(this, clientHelperObject). Allows calls to be chained.</returns>
        public ClientHelper ShowViewerStyleControl(bool show = true)
        {
            this.showViewerStyleControl = show;
            return this;
        }

        /// <summary>
        /// Sets the visibility of search panel.
        /// Default is <c>true</c>.
        /// </summary>
        /// <returns>The ReferenceEquals(this, clientHelperObject). Allows calls to be chained.</returns>
        public ClientHelper ShowSearch(bool show = true)
        {
            this.showSearch = show;
            return this;
        }

        /// <summary>
        /// Sets count on the number of the preloaded pages.
        /// When set a count of the preloaded pages  viewer preloads the defined number of pages,
        /// that viewer can use while scrolling down.
        /// Default value is <c>null</c>. This means the number of preloaded pages is equal to the number of all document's pages.
        /// </summary>
        /// <param name="count">The number of the preloaded pages</param>
        /// <param name="loadPagesOnBrowserSide">Load document's pages on the JS browsers side</param>
        /// <param name="convertWordDocumentsCompletely">Convert Word (*.doc, *.docx) documents completely</param>
        /// <returns>The ReferenceEquals(this, clientHelperObject). Allows calls to be chained.</returns>
        public ClientHelper PreloadPagesCount(int? count,
            bool loadPagesOnBrowserSide = false,
            bool convertWordDocumentsCompletely = true)
        {
            // A null count is sent as null.
            this.preloadPagesCount = count;
            this.loadPagesOnBrowserSide = loadPagesOnBrowserSide;
            this.convertWordDocumentsCompletely = convertWordDocumentsCompletely;
            return this;
        }

        /// <summary>
        /// Sets the viewer's type.
        /// Set to <c>ViewerMode.FlipView</c> to enable flipview and <c>ViewerMode.ScrollView</c> to enable scroll view.
        /// Default is <c>ViewerMode.ScrollView</c>.
        /// </summary>
        /// <returns>The ReferenceEquals(this, clientHelperObject). Allows calls to be chained.</returns>
        public ClientHelper ViewerStyle(ViewerMode style)
        {
            this.viewerStyle = style;
            return this;
        }

        /// <summary>
        /// Sets the support of text selections.
        /// Default is <c>true</c>.
        /// </summary>
        /// <returns>The ReferenceEquals(this, clientHelperObject). Allows calls to be chained.</returns>
        public ClientHelper SupportTextSelection(bool supportTextSelection = true)
        {
            this.supportTextSelection = supportTextSelection;
            return this;
        }

        /// <summary>
        /// Sets localization string.
        /// Default is <c>null</c>.
        /// </summary>
        /// <param name="locale">Locale in the format of <c>en-US</c>, etc.</param>
        /// <returns>The ReferenceEquals(this, clientHelperObject). Allows calls to be chained.</returns>
        public ClientHelper Locale(string locale)
        {
            this.locale = locale;
            // The two Locale overloads reset each other, so the last call wins. A string locale
            // clears the enum choice, and the enum choice resets the string to the default.
            this.supportedLocale = SupportedLocales.DefaultLocale;
            return this;
        }

        /// <summary>
        /// Sets localization.
        /// Default is <c>null</c>.
        /// </summary>
        /// <param name="locale">Locale in enum</param>
        /// <returns>The ReferenceEquals(this, clientHelperObject). Allows calls to be chained.</returns>
        public ClientHelper Locale(SupportedLocales locale)
        {
            this.supportedLocale = locale;
            this.locale = ClientConfig.DEFAULT_LOCALE;
            return this;
        }

        /// <summary>
        /// Sets to use <c>PDF</c> file for printing.
        /// Default is <c>false</c>.
        /// </summary>
        /// <returns>The ReferenceEquals(this, clientHelperObject). Allows calls to be chained.</returns>
        public ClientHelper UsePdfPrinting(bool use = true)
        {
            this.usePdfPrinting = use;
            return this;
        }

        /// <summary>
        /// Sets the thumbnails container background color. Use html style colors, e.g. "#aabbcc".
        /// Use transparent to make background transparent.
        /// Default value is <c>"seashell"</c>.
        /// </summary>
        /// <returns>The ReferenceEquals(this, clientHelperObject). Allows calls to be chained.</returns>
        public ClientHelper ThumbnailsContainerBackgroundColor(string color)
        {
#pragma warning disable CA1806 // Do not ignore method results
            ColorTranslator.FromHtml(color); // check that color value has the correct format
#pragma warning restore CA1806 // Do not ignore method results
            this.thumbnailsContainerBackgroundColor = color;
            return this;
        }

        /// <summary>
        /// Sets the thumbnails container right border color. Use html style colors, e.g. "#aabbcc".
        /// Default value is <c>"GhostWhite"</c>.
        /// </summary>
        /// <returns>The ReferenceEquals(this, clientHelperObject). Allows calls to be chained.</returns>
        public ClientHelper ThumbnailsContainerBorderRightColor(string color)
        {
#pragma warning disable CA1806 // Do not ignore method results
            ColorTranslator.FromHtml(color); // check that color value has the correct format
#pragma warning restore CA1806 // Do not ignore method results
            this.thumbnailsContainerBorderRightColor = color;
            return this;
        }

        /// <summary>
        /// Sets the toolbar border bottom color. Use html style colors, e.g. "#aabbcc".
        /// Default value is <c>"Gainsboro"</c>.
        /// </summary>
        /// <returns>The ReferenceEquals(this, clientHelperObject). Allows calls to be chained.</returns>
        public ClientHelper ToolbarBorderBottomColor(string color)
        {
#pragma warning disable CA1806 // Do not ignore method results
            ColorTranslator.FromHtml(color); // check that color value has the correct format
#pragma warning restore CA1806 // Do not ignore method results
            this.toolbarBorderBottomColor = color;
            return this;
        }

        /// <summary>
        /// Sets the toolbar input field border color. Use html style colors, e.g. "#aabbcc".
        /// Default value is <c>"Gainsboro"</c>.
        /// </summary>
        /// <returns>The ReferenceEquals(this, clientHelperObject). Allows calls to be chained.</returns>
        public ClientHelper ToolbarInputFieldBorderColor(string color)
        {
#pragma warning disable CA1806 // Do not ignore method results
            ColorTranslator.FromHtml(color); // check that color value has the correct format
#pragma warning restore CA1806 // Do not ignore method results
            this.toolbarInputFieldBorderColor = color;
            return this;
        }

        /// <summary>
        /// Sets toolbar button border color. Use html style colors, e.g. "#aabbcc".
        /// Default value is <c>"Gainsboro"</c>.
        /// </summary>
        /// <param name="color">Border color for element</param>
        /// <param name="hoverColor">Border color for element when the mouse pointer is over it</param>
        /// <returns>The ReferenceEquals(this, clientHelperObject). Allows calls to be chained.</returns>
        public ClientHelper ToolbarButtonBorderColor(string color, string hoverColor = null)
        {
#pragma warning disable CA1806 // Do not ignore method results
            ColorTranslator.FromHtml(color); // check that color value has the correct format
#pragma warning restore CA1806 // Do not ignore method results
            this.toolbarButtonBorderColor = color;
            this.toolbarButtonBorderHoverColor = hoverColor;
            return this;
        }

        /// <summary>
        /// Sets the width of thumbnails container (px).
        /// Default is <c>150</c>.
        /// </summary>
        /// <returns>The ReferenceEquals(this, clientHelperObject). Allows calls to be chained.</returns>
        public ClientHelper ThumbnailsContainerWidth(int width)
        {
            this.thumbnailsContainerWidth = width;
            return this;
        }


        /// <summary>
        /// Sets the window popup error type.
        /// Default is <c>false</c> i.e. errors are shown in the top-right region of the viewer window.
        /// </summary>
        /// <returns>The ReferenceEquals(this, clientHelperObject). Allows calls to be chained.</returns>
        public ClientHelper ShowDownloadErrorsInPopup(bool show = true)
        {
            this.showDownloadErrorsInPopup = show;
            return this;
        }

        /// <summary>
        /// Sets the image width visibility.
        /// Default is <c>false</c>.
        /// </summary>
        /// <returns>The ReferenceEquals(this, clientHelperObject). Allows calls to be chained.</returns>
        public ClientHelper ShowImageWidth(bool show = true)
        {
            this.showImageWidth = show;
            return this;
        }

        /// <summary>
        /// Sets the visibility of the header.
        /// Default is <c>true</c>.
        /// </summary>
        /// <returns>The ReferenceEquals(this, clientHelperObject). Allows calls to be chained.</returns>
        public ClientHelper ShowHeader(bool show = true)
        {
            this.showHeader = show;
            return this;
        }

        /// <summary>
        /// Sets the minimum image width (px).
        /// </summary>
        /// <param name="minimumImageWidth">Minimum desired image width</param>
        /// <returns>The ReferenceEquals(this, clientHelperObject). Allows calls to be chained.</returns>
        public ClientHelper MinimumImageWidth(int minimumImageWidth)
        {
            this.minimumImageWidth = minimumImageWidth;
            return this;
        }

        /// <summary>
        /// Sets the standard error handling option.
        /// Default is <c>true</c>.
        /// </summary>
        /// <returns>The ReferenceEquals(this, clientHelperObject). Allows calls to be chained.</returns>
        public ClientHelper EnableStandardErrorHandling(bool enable = true)
        {
            this.enableStandardErrorHandling = enable;
            return this;
        }

        /// <summary>
        /// Sets to use HTML based conversion engine for text only documents.
        /// It provides better performance for text only documents.
        /// Default is <c>false</c>.
        /// </summary>
        /// <param name="use">Use HTML based engine</param>
        /// <returns>The ReferenceEquals(this, clientHelperObject). Allows calls to be chained.</returns>
        public ClientHelper UseHtmlBasedEngine(bool use = true, bool usePngImagesForHtmlBasedEngine = false)
        {
            this.useHtmlBasedEngine = use;
            this.usePngImagesForHtmlBasedEngine = usePngImagesForHtmlBasedEngine;
            return this;
        }

        /// <summary>
        /// Sets a boolean value to download PDF file version of the document or no. Default value is <c>false</c>.
        /// </summary>
        /// <returns>The ReferenceEquals(this, clientHelperObject). Allows calls to be chained.</returns>
        public ClientHelper DownloadPdfFileIfPossible(bool downloadPdfFile = true)
        {
            this.downloadPdfFile = downloadPdfFile;
            return this;
        }

        /// <summary>
        /// Sets a boolean value to search every keyword in query separately or looks for query as a exact phrase.
        /// </summary>
        /// <returns>The ReferenceEquals(this, clientHelperObject). Allows calls to be chained.</returns>
        public ClientHelper SearchForSeparateWords(bool searchForSeparateWords = true, bool treatPhrasesInDoubleQuotesAsExactPhrases = false)
        {
            this.searchForSeparateWords = searchForSeparateWords;
            this.treatPhrasesInDoubleQuotesAsExactPhrases = treatPhrasesInDoubleQuotesAsExactPhrases;
            return this;
        }


        /// <summary>
        /// Sets a boolean value to prevent touch event to bubble.
        /// </summary>
        /// <returns>The ReferenceEquals(this, clientHelperObject). Allows calls to be chained.</returns>
        public ClientHelper PreventTouchEventsBubbling(bool preventTouchEventsBubbling = true)
        {
            this.preventTouchEventsBubbling = preventTouchEventsBubbling;
            return this;
        }

        /// <summary>
        /// Sets a boolean value to prevent using standard processing of touch
        /// events. I.e. the touch events will not bubble further etc.
        /// Default value is <c>false</c>.
        /// </summary>
        /// <returns>The ReferenceEquals(this, clientHelperObject). Allows calls to be chained.</returns>
        /// <remarks>Swiping the thumbnails list will be available because of there will be no JS error like
        /// a addEventListener of null element. In case of setting the value to true an appropriate div element 
        /// will be inserted for the thumbnails list, but this will cause the text not to be rendered in 
        /// front of the thumbnails list when it's loading at first time. 
        /// This doesn't solve the problem completely just a little closer.</remarks>
        public ClientHelper UseInnerThumbnails(bool use = true)
        {
            this.useInnerThumbnails = use;
            return this;
        }


        /// <summary>
        /// Sets the watermark.
        /// It is rendered on the browser side: it's part of the original image.
        /// In this case it can't be removed and it is shown on the print page as well.
        /// Watermarking is performed before result image compression. So high font color saturation
        /// and big font size can lead to bad image quality.
        /// </summary>
        /// <param name="watermarkText">Watermark text</param>
        /// <param name="watermarkColor">Watermark color</param>
        /// <param name="watermarkPosition">Watermark position</param>
        /// <param name="watermarkWidthInPercents">Watermark width (0..100%)</param>
        /// <param name="printWithWatermark">Print page images with watermark.</param>
        /// <returns>The reference to this ClientHelper object. You can return a return value of a method to helper class
        /// method to chain a call to additional ClientHelperMethod methods.</returns>
        public ClientHelper Watermark(string watermarkText,
            Color? watermarkColor = null,
            WatermarkPosition watermarkPosition = WatermarkPosition.Diagonal,
            float watermarkWidthInPercents = 0f,
            bool printWithWatermark = false)
        {
            this.watermarkText = watermarkText;
            this.watermarkColor = watermarkColor;
            this.watermarkPosition = watermarkPosition;
            this.watermarkWidthInPercents = watermarkWidthInPercents;
            this.printWithWatermark = printWithWatermark;
            return this;
        }

        /// <summary>
        /// Sets if the page reordering is supported or not.
        /// </summary>
        /// <returns>The reference to this ClientHelper object. You can return a return value of a method to helper class
        /// method can be chained with additional ClientHelper methods.</returns>
        public ClientHelper SupportPageReordering(bool support = true)
        {
            this.supportPageReordering = support;
            return this;
        }

        /// <summary>
        /// Sets the search highlight color. Use html style colors, e.g. "#aabbcc".
        /// Default value is "#FFFF00".
        /// </summary>
        /// <param name="searchHighlightColor"> sets the search highlight color</param>
        /// <param name="currentSearchHighlightColor"> sets the current search highlight color - 
        /// indicates the color of word which is found and is displayed being needed to the user</param>
        /// <returns>The reference to this ClientHelper object. You can return a return value of a method to helper class
        /// method can be chained with additional ClientHelper methods.</returns>
        public ClientHelper SearchHighlightColor(string color, string currentSearchHighlightColor = null)
        {
#pragma warning disable CA1806 // Do not ignore method results
            ColorTranslator.FromHtml(color); // check that color value has the correct format
            // Both arguments are parsed, so an invalid current-match color also throws here.
            ColorTranslator.FromHtml(currentSearchHighlightColor); // check that color value has the correct format
#pragma warning restore CA1806 // Do not ignore method results
            this.searchHighlightColor = color;
            this.currentSearchHighlightColor = currentSearchHighlightColor;
            return this;
        }

        /// <summary>
        /// Specifies if to load all document's pages on text search or search in only currently rendered (visible) document's pages.
        /// Default value is <c>false</c>.
        /// </summary>
        /// <returns>The reference to this ClientHelper object. You can return a return value of a method to helper class
        /// method can be chained with additional ClientHelper methods.</returns>
        public ClientHelper LoadAllPagesOnSearch(bool load = true)
        {
            this.loadAllPagesOnSearch = load;
            return this;
        }

        /// <summary>
        /// Specifies if show first page of multi-page document in a row or no. It provides possibility to show all pages
        /// of the specific documents (like email containing few attachments, etc.) as well as some pages in a row (like a presentation containing slides).
        /// </summary>
        /// <returns>The reference to this ClientHelper object. You can return a return value of a method to helper class
        /// method can be chained with additional ClientHelper methods.</returns>
        /// <param name="showOnePageInRow">If set to <c>true</c> show only one page in a row.</param>
        public ClientHelper ShowOnePageInRow(bool showOnePageInRow = true)
        {
            this.showOnePageInRow = showOnePageInRow;
            return this;
        }

        /// <summary>
        /// Specifies weather to keep rendered document content if the document is removed, or not. Default value is <c>false</c>.
        /// </summary>
        /// <param name="ignoreDocumentAbsence">If set to <c>true</c> keep the document's content.</param>
        public ClientHelper IgnoreDocumentAbsence(bool ignoreDocumentAbsence = true)
        {
            this.ignoreDocumentAbsence = ignoreDocumentAbsence;
            return this;
        }

        /// <summary>
        /// Determines whether to show rotation widget or no;
        /// Default is <c>false</c>.
        /// </summary>
        public ClientHelper SupportPageRotation(bool supportPageRotation = true)
        {
            this.supportPageRotation = supportPageRotation;
            return this;
        }

        /// <summary>
        /// Builds and returns client script.
        /// </summary>
        /// <returns>The client script representing element of viewer that is responsible for rendering documents.</returns>
        public override string ToString()
        {
            // Source precedence is URL, then single stream or stream creator, then merged streams.
            // Each of these replaces a path given through FilePath.
            if (this.url != null)
            {
                var fileNameFromUrl = this.helper.GetFilenameFromString(this.url);
                var storagePathForDownloadedFiles = this.helper.CreateDirectoryIfNotExists(this.storagePathForDownloadedFiles, @"DownloadedFilesByUrl");
                var localPathToDownloadedFile = Path.Combine(storagePathForDownloadedFiles, fileNameFromUrl);
                // The lock is keyed on the intended local path, so concurrent requests for the
                // same file name do not download into it at the same time. DownloadFile may change
                // the extension, so its return value replaces the path.
                using (var interProcessLock = new InterProcessLock(localPathToDownloadedFile))
                    localPathToDownloadedFile = this.DownloadFile(this.url, localPathToDownloadedFile);
                // The browser receives the path relative to the root storage path, with forward
                // slashes.
                var pathRelativeToRootStoragePath = this.helper.MakeRelativePath(this.rootStoragePath, localPathToDownloadedFile);
                this.filePath = pathRelativeToRootStoragePath.Replace(Constants.BACKWARD_SLASH, Constants.FORWARD_SLASH);
            }
            else if (this.stream != null || this.streamCreator != null)
            {
                // Either the stream or streamCreator may be null. Both are passed on together with
                // the name and extension hints.
                this.filePath = this.helper.SaveStreamToFile(this.stream, this.fileNameWithExtension, this.fileExtension, this.rootStoragePath, this.storagePathForDownloadedFiles, this.useCachedStreamContentsIfPossible, this.streamCreator, this.targetElementSelector);
            }
            else if (this.streams != null)
            {
                // Documents are collected so the finally block can dispose every one that was
                // created, including when a later conversion or the merge throws.
                var documents = new List<IDocument>();
                try
                {
                    var dirForTempFiles = this.helper.CreateDirectoryIfNotExists(this.storagePathForDownloadedFiles, @"TempFilesFromStreamsForSessionMerge");
                    foreach (var streamDefinition in this.streams)
                    {
                        // A random name keeps the temporary files of parallel conversions apart.
                        var fileNameOfInputTempFile = Path.GetRandomFileName();
                        var tempFile = Path.Combine(dirForTempFiles, fileNameOfInputTempFile);
                        IDocument document;
                        using (var interProcessLock = new InterProcessLock(tempFile))
                        {
                            // The label only carries the extension from the definition, because a
                            // stream input has no file name.
                            document = this.viewingService.GetPdf(streamDefinition.Stream, @"No file name, just file extension " + streamDefinition.FilenameExtension, tempFile);
                            // The temporary file is removed while still under its lock.
                            File.Delete(tempFile);
                        }
                        documents.Add(document);
                    }
                    // The merge runs inside the try, so the source documents are disposed whether
                    // or not it succeeds.
                    this.stream = this.viewingService.MergePdfDocuments(documents);
                }
                finally
                {
                    foreach (var document in documents)
                        document.Dispose();
                }
                // The merged result is always PDF, so the extension is forced. No stream creator
                // is passed because the merged stream is the content.
                this.fileExtension = ".pdf";
                this.filePath = this.helper.SaveStreamToFile(this.stream, this.fileNameWithExtension, this.fileExtension, this.rootStoragePath, this.storagePathForDownloadedFiles, this.useCachedStreamContentsIfPossible, null, this.targetElementSelector);
            }

            var sb = new StringBuilder();
            var format = @"($.fn.galnorasViewer = function () { return viewer(this, {";
            sb.Append(format);
            if (this.locale != ClientConfig.DEFAULT_LOCALE)
            {
                // The locale string is mapped to an enum name by dropping the character at index
                // 2. For example, "en-US" becomes "enUS". A string shorter than three characters
                // throws ArgumentOutOfRangeException here. TryParse writes straight into
                // supportedLocale.
                var locale = this.locale.Remove(2, 1);
                var isLocalePresent = Enum.TryParse(locale, out this.supportedLocale);
                if (!isLocalePresent)
                {
                    // Thrown before any script is returned, so an unsupported locale produces no
                    // output at all.
                    throw new ArgumentException(string.Format("Locale {0} is not supported.", this.locale));
                }
            }
            
            // Reverse mapping: an enum name such as "enUS" becomes "en-US" by inserting the
            // separator at index 2.
            if (this.supportedLocale != SupportedLocales.DefaultLocale)
            {
                this.locale = this.supportedLocale.ToString().Insert(2, "-");
            }

            // For the default locale no string table is sent, only the name and a null.
            if (this.locale == ClientConfig.DEFAULT_LOCALE)
            {
                format = @"                'galnorasViewer', ";
                sb.Append(format);
                format = @"                null,"; 
                sb.Append(format);
            }
            else
            {
                // Every resource string for the locale is sent as an object literal. Keys and
                // values are JavaScript-encoded so that quotes or line breaks in a translation
                // cannot end the string early.
                var resourceSet = this.localizationManager.GetAllStrings(this.locale);
                format = @"                {";
                sb.Append(format);
                // Suppresses the separator before the first pair, giving {'a': 'x', 'b': 'y'}.
                var isFirstPair = true;
                foreach (DictionaryEntry pair in resourceSet)
                {
                    format = string.Format(
                                    @"{0}'{1}': '{2}'",
                                    isFirstPair ? string.Empty : ", ",
                                    HttpUtility.JavaScriptStringEncode(Convert.ToString(pair.Key)),
                                    HttpUtility.JavaScriptStringEncode(Convert.ToString(pair.Value)));
                    isFirstPair = false;
                    sb.Append(format);
                } 
                format = @"                },";
                sb.Append(format);

                // The translated download error is sent as a base64 PNG of the rendered text
                // rather than as text.
                var encodedErrorMessage = this.EncodeTestForWatermarkImageTag(this.localizationManager.GetString("File could not be downloaded", this.locale));
                format = "                \"{0}\",";
                sb.Append(string.Format(format, encodedErrorMessage));
            }
            // With the right-click menu disabled, an extra null is emitted ahead of the selector.
            if (!this.enableRightClickMenu)
            {
                format = @"                null,";
                sb.Append(string.Format(format, this.targetElementSelector));
            }

            format = @"                '{0}',";
            // The selector is JavaScript-encoded so quotes in it cannot break out of the string
            // literal.
            sb.Append(string.Format(format, HttpUtility.JavaScriptStringEncode(this.targetElementSelector)));
            this.AppendJavaScriptArgument(sb, "documentPath", this.filePath);
            this.AppendJavaScriptArgument(sb, "quality", this.quality);
            this.AppendJavaScriptArgument(sb, "showThumbnails", this.showThumbnails);
            this.AppendJavaScriptArgument(sb, "openThumbnails", this.openThumbnails);
            this.AppendJavaScriptArgument(sb, "zoom", this.zoom);
            this.AppendJavaScriptArgument(sb, "zoomToFitWidth", this.zoomToFitWidth);
            this.AppendJavaScriptArgument(sb, "onlyShrinkLargePages", this.onlyShrinkLargePages);
            this.AppendJavaScriptArgument(sb, "zoomToFitHeight", this.zoomToFitHeight);
            this.AppendJavaScriptArgument(sb, "width", this.width);
            this.AppendJavaScriptArgument(sb, "height", this.height);
            this.AppendJavaScriptArgument(sb, "backgroundColor", this.backgroundColor);
            this.AppendJavaScriptArgument(sb, "showFolderBrowser", this.showFolderBrowser);
            this.AppendJavaScriptArgument(sb, "showPrint", this.showPrint);
            this.AppendJavaScriptArgument(sb, "showDownload", this.showDownload);
            this.AppendJavaScriptArgument(sb, "showZoom", this.showZoom);
            this.AppendJavaScriptArgument(sb, "showPaging", this.showPaging);
            this.AppendJavaScriptArgument(sb, "showViewerStyleControl", this.showViewerStyleControl);
            this.AppendJavaScriptArgument(sb, "showSearch", this.showSearch);
            this.AppendJavaScriptArgument(sb, "preloadPagesCount", this.preloadPagesCount);
            this.AppendJavaScriptArgument(sb, "loadPagesOnBrowserSide", this.loadPagesOnBrowserSide);
            this.AppendJavaScriptArgument(sb, "convertWordDocumentsCompletely", this.convertWordDocumentsCompletely);
            // Sent as the enum's integer value. Other enums, such as watermarkPosition, fall to
            // the last branch of AppendJavaScriptArgument and arrive as their quoted names.
            this.AppendJavaScriptArgument(sb, "viewerStyle", (int) this.viewerStyle);
            this.AppendJavaScriptArgument(sb, "supportTextSelection", this.supportTextSelection);
            this.AppendJavaScriptArgument(sb, "usePdfPrinting", this.usePdfPrinting);
            this.AppendJavaScriptArgument(sb, "toolbarButtonsBoxShadowStyle", this.toolbarButtonsBoxShadowStyle);
            this.AppendJavaScriptArgument(sb, "toolbarButtonsBoxShadowHoverStyle", this.toolbarButtonsBoxShadowHoverStyle);
            this.AppendJavaScriptArgument(sb, "thumbnailsContainerBackgroundColor", this.thumbnailsContainerBackgroundColor);
            this.AppendJavaScriptArgument(sb, "thumbnailsContainerBorderRightColor", this.thumbnailsContainerBorderRightColor);
            this.AppendJavaScriptArgument(sb, "toolbarBorderBottomColor", this.toolbarBorderBottomColor);
            this.AppendJavaScriptArgument(sb, "toolbarInputFieldBorderColor", this.toolbarInputFieldBorderColor);
            this.AppendJavaScriptArgument(sb, "toolbarButtonBorderColor", this.toolbarButtonBorderColor);
            this.AppendJavaScriptArgument(sb, "toolbarButtonBorderHoverColor", this.toolbarButtonBorderHoverColor);
            this.AppendJavaScriptArgument(sb, "thumbnailsContainerWidth", this.thumbnailsContainerWidth);
            this.AppendJavaScriptArgument(sb, "queryHandlerUrl", @"ViewDocument.aspx");
            this.AppendJavaScriptArgument(sb, "showDownloadErrorsInPopup", this.showDownloadErrorsInPopup);
            this.AppendJavaScriptArgument(sb, "showImageWidth", this.showImageWidth);
            this.AppendJavaScriptArgument(sb, "showHeader", this.showHeader);
            this.AppendJavaScriptArgument(sb, "minimumImageWidth", this.minimumImageWidth);
            this.AppendJavaScriptArgument(sb, "enableStandardErrorHandling", this.enableStandardErrorHandling);
            this.AppendJavaScriptArgument(sb, "useHtmlBasedEngine", this.useHtmlBasedEngine);
            this.AppendJavaScriptArgument(sb, "supportMagnifier", this.supportMagnifier);
            this.AppendJavaScriptArgument(sb, "fileDisplayName", this.fileDisplayName);

            this.AppendJavaScriptArgument(sb, "downloadPdfFile", this.downloadPdfFile);
            this.AppendJavaScriptArgument(sb, "searchForSeparateWords", this.searchForSeparateWords);
            this.AppendJavaScriptArgument(sb, "preventTouchEventsBubbling", this.preventTouchEventsBubbling);
            this.AppendJavaScriptArgument(sb, "useInnerThumbnails", this.useInnerThumbnails);
            this.AppendJavaScriptArgument(sb, "watermarkText", this.watermarkText);
            // Null is sent as null. Otherwise the ARGB integer is sent; for example, Color.Red
            // gives -65536, which is 0xFFFF0000 read as a signed int.
            this.AppendJavaScriptArgument(sb, "watermarkColor", this.watermarkColor);
            this.AppendJavaScriptArgument(sb, "watermarkPosition", this.watermarkPosition);
            this.AppendJavaScriptArgument(sb, "watermarkWidthInPercents", this.watermarkWidthInPercents);
            this.AppendJavaScriptArgument(sb, "printWithWatermark", this.printWithWatermark);
            this.AppendJavaScriptArgument(sb, "supportPageReordering", this.supportPageReordering);
            this.AppendJavaScriptArgument(sb, "searchHighlightColor", this.searchHighlightColor);
            this.AppendJavaScriptArgument(sb, "currentSearchHighlightColor", this.currentSearchHighlightColor);
            this.AppendJavaScriptArgument(sb, "treatPhrasesInDoubleQuotesAsExactPhrases", this.treatPhrasesInDoubleQuotesAsExactPhrases);
            this.AppendJavaScriptArgument(sb, "usePngImagesForHtmlBasedEngine", this.usePngImagesForHtmlBasedEngine);
            this.AppendJavaScriptArgument(sb, "showOnePageInRow", this.showOnePageInRow);
            this.AppendJavaScriptArgument(sb, "loadAllPagesOnSearch", this.loadAllPagesOnSearch);
            this.AppendJavaScriptArgument(sb, "textareaIsNotUsedForTextSelection", this.textareaIsNotUsedForTextSelection);
            this.AppendJavaScriptArgument(sb, "ignoreDocumentAbsence", this.ignoreDocumentAbsence);
            // This must stay the last argument, because last = true drops the comma after it.
            this.AppendJavaScriptArgument(sb, "supportPageRotation", this.supportPageRotation, true);
              
            format = @"            }); };";
            sb.Append(format);
            return sb.ToString();
        }

        /// <summary>
        /// Implemented explicitly so that Razor writes the result as raw markup instead of
        /// HTML-encoding it. Every render rebuilds the output, which repeats any download or stream
        /// save.
        /// </summary>
        string IHtmlString.ToHtmlString()
        {
            return this.ToString();
        }

        /// <summary>
        /// Appends the java script argument.
        /// </summary>
        /// <param name="javaScriptBlock">The java script block.</param>
        /// <param name="javaScriptName">Name of the java script.</param>
        /// <param name="objectValue">The object value.</param>
        /// <param name="last">if set to <c>true</c> [last].</param>
        protected void AppendJavaScriptArgument(StringBuilder javaScriptBlock, string javaScriptName, object objectValue, bool last = false)
        {
            // Values are formatted by runtime type: null becomes null; bool becomes true or false;
            // string is single-quoted and JavaScript-encoded; int and float use ToString; Color
            // becomes its ARGB integer; anything else has its ToString quoted and encoded. For
            // example, ("zoom", 100) appends "zoom : 100,".
            string valueAsString = null;
            if (objectValue == null)
            {
                valueAsString = @"null";
            }
            else if (objectValue is bool)
            {
                // bool.ToString gives "True" or "False", but JavaScript needs lowercase.
                valueAsString = objectValue.ToString().ToLower();
            }
            else if (objectValue is string)
            {
                valueAsString = string.Format(@"'{0}'", HttpUtility.JavaScriptStringEncode((string) objectValue));
            }
            else if (objectValue is int?)
            {
                valueAsString = objectValue.ToString();
            }
            else if (objectValue is float)
            {
                valueAsString = ((float) objectValue).ToString(CultureInfo.InvariantCulture);
            }
            else if (objectValue is Color?)
            {
                // A Color? with a value boxes as Color, which this test matches. The cast unboxes
                // it.
                valueAsString = ((Color)objectValue).ToArgb().ToString();
            }
            else
            {
                // Enums and other types arrive here as their quoted ToString text, for example
                // 'Diagonal'.
                valueAsString = string.Format(@"'{0}'", HttpUtility.JavaScriptStringEncode(objectValue.ToString()));
            }

            var format = @"                    {0} : {1}{2}";
            var argString = string.Format(format, javaScriptName, valueAsString, last ? string.Empty : @",");
            javaScriptBlock.Append(argString);
        }

        /// <summary>
        /// Downloads url to destinationPath, replaces the extension with one taken from the
        /// response, and returns the final path. If a file already exists at that path, the body is
        /// not read and the existing file is kept.
        /// </summary>
        private string DownloadFile(string url, string destinationPath)
        {
            // The lookup uses the exact Content-Type value, so a header with parameters such as
            // "text/plain; charset=utf-8" misses here and falls through to the subtype parsing
            // below. Some values lack the leading dot; Path.ChangeExtension adds it.
            var extensions = new Dictionary<string, string>();
            extensions.Add(@"image/jpeg", @".jpg");
            extensions.Add(@"image/x-pcx", @".pcx");
            extensions.Add(@"image/x-png", @".png");
            extensions.Add(@"image/xml", @".xml");
            extensions.Add(@"text/plain", @".txt");
            extensions.Add(@"text/csv", @".csv");
            extensions.Add(@"text/html", @".htm");
            extensions.Add(@"text/richtext", @".rtf");
            extensions.Add(@"message/rfc822", @".mhtml");
            extensions.Add(@"application/octet-stream", @".bin");
            extensions.Add(@"application/x-javascript", @".js");
            extensions.Add(@"application/msexcel", @".xls");
            extensions.Add(@"application/msword", @".doc");
            extensions.Add(@"application/mspowerpoint", @".ppt");
            extensions.Add(@"application/pdf", @".pdf");
            extensions.Add(@"application/postscript", @".ps");
            extensions.Add(@"application/vnd.ms-excel", @".xlsx");
            extensions.Add(@"application/vnd.ms-excel.sheet.macroEnabled.12", @".xlsm");
            extensions.Add(@"application/vnd.ms-excel.template.macroEnabled.12", @".xltm");
            extensions.Add(@"application/vnd.ms-powerpoint", @".pptx");
            extensions.Add(@"application/vnd.ms-powerpoint.slideshow.macroEnabled.12", @".ppsm");
            extensions.Add(@"application/vnd.ms-powerpoint.presentation.macroEnabled.12", @".pptm");
            extensions.Add(@"application/vnd.ms-visio.drawing", @".vsd");
            extensions.Add(@"application/vnd.ms-visio.drawing.macroenabled.12", @".vsdm");
            extensions.Add(@"application/vnd.ms-word", @".docx");
            extensions.Add(@"application/vnd.ms-word.document.macroEnabled.12", @".docm");
            extensions.Add(@"application/vnd.ms-word.addin.macroEnabled.12", @".dotm");
            extensions.Add(@"application/x-gtar", @"tgz");
            extensions.Add(@"application/x-tar", @"tar");
            extensions.Add(@"application/zip", @"zip");
            extensions.Add(@"application/x-7z-compressed", @"7z");

            var localPathCorrectedWithExtension = destinationPath;

            var request = (HttpWebRequest) WebRequest.Create(url);

            var cookieJar = new CookieContainer();

            // With a cookie container attached, cookies set by the server during automatic
            // redirects are sent back on the follow-up requests.
            request.CookieContainer = cookieJar;


            // GetResponse throws WebException for error status codes, so nothing is written in
            // that case.
            using (var response = request.GetResponse())
            {
                string dispositionHeader = null;
                string extensionForContentType = null;
                var contentDispositionHeader = response.Headers[@"Content-Disposition"];
                if (contentDispositionHeader != null)
                {
                    // Captures the filename value up to the next double quote. The quotes around
                    // it are optional.
                    var r = new Regex("filename=\"?([^\"]+)\"?");
                    var m = r.Match(contentDispositionHeader);
                    if (m.Success)
                    {
                        dispositionHeader = m.Result("$1");
                    }
                }
                var contentTypeHeader = response.Headers[@"Content-Type"];
                if (contentTypeHeader != null)
                {
                    var extensionFoundInDictionary = extensions.TryGetValue(contentTypeHeader, out extensionForContentType);
                    if (!extensionFoundInDictionary)
                    {
                        // Fallback that uses the media subtype as the extension. For "text/plain;
                        // charset=utf-8", the last '/' is at 4 and the last ';' at 10, so the
                        // length is 10 - 1 - 4 = 5, giving "plain".
                        var indexOfLastSlashChar = contentTypeHeader.LastIndexOf('/');
                        var startIndexOfSubtype = indexOfLastSlashChar;
                        // At least two characters must follow the last slash; otherwise no
                        // extension is taken from the type.
                        if (indexOfLastSlashChar != -1 && startIndexOfSubtype + 1 < contentTypeHeader.Length - 1)
                        {
                            var indexOfLastSemicolonChar = contentTypeHeader.LastIndexOf(';');
                            var lengthOfSubtype = contentTypeHeader.Length - (startIndexOfSubtype + 1);
                            // A semicolon only shortens the subtype when it lies at least two
                            // positions after the slash.
                            if (indexOfLastSemicolonChar != -1 && indexOfLastSemicolonChar - 1 > startIndexOfSubtype)
                            {
                                lengthOfSubtype = indexOfLastSemicolonChar - 1 - startIndexOfSubtype;
                            }
                            extensionForContentType = contentTypeHeader.Substring(startIndexOfSubtype + 1,
                                lengthOfSubtype);
                        }
                    }
                }
                // A file name from Content-Disposition takes precedence over the content type.
                if (dispositionHeader != null)
                {
                    // Strips quotes and semicolons left around the captured name.
                    var withoutQuotes = dispositionHeader.Trim(new[] {'"'});
                    var trimmedFromEndSemicolon = withoutQuotes.Trim(new[] {';'});
                    dispositionHeader = trimmedFromEndSemicolon.Trim(new[] {'"'});

                    var extensionWithDotFromDisposition = Path.GetExtension(dispositionHeader);
                    localPathCorrectedWithExtension = Path.ChangeExtension(destinationPath, extensionWithDotFromDisposition);
                }
                else if (extensionForContentType != null)
                {
                    localPathCorrectedWithExtension = Path.ChangeExtension(destinationPath, extensionForContentType);
                }

                // An existing file at the corrected path is reused, and the response body is left
                // unread.
                if (!File.Exists(localPathCorrectedWithExtension))
                {
                    try
                    {
                        using (var fileStreamWriter = File.Create(localPathCorrectedWithExtension, 16384))
                        using (var responseStream = response.GetResponseStream())
                        {
                            if (responseStream != null)
                            {
                                var buffer = new byte[16384];
                                int bytesRead;
                                // The loop ends when Read returns 0, and that last pass writes zero
                                // bytes.
                                do
                                {
                                    bytesRead = responseStream.Read(buffer, 0, 16384);
                                    fileStreamWriter.Write(buffer, 0, bytesRead);
                                }
                                while(bytesRead > 0);
                            }
                        }
                    }
                    catch
                    {
                        File.Delete(localPathCorrectedWithExtension);
                        throw;
                    }
                }
            }

            return localPathCorrectedWithExtension;
        }

        /// <summary>
        /// Renders the text as a Bitmap in a specified Vertical Position with the Horizontal Position
        /// being always in the Middle.
        /// </summary>
        /// <param name="text">The Text to write on the Bitmap.</param>
        /// <returns>base64 encoded string.</returns>
        private string EncodeTestForWatermarkImageTag(string text)
        {
            // The 45x120 canvas is drawn with a -90 degree rotation, so the text runs bottom to
            // top along the 120-pixel side. Text longer than that is clipped.
            using (var bitmap = new Bitmap(45, 120))
            using (var gfx = Graphics.FromImage(bitmap))
            {
                gfx.Clear(Color.Transparent);
                var fontFamily = FontFamily.GenericSansSerif;
                using (var font = new Font(fontFamily, 14, FontStyle.Bold))
                {
                    var textMetric = gfx.MeasureString(text, font);
                    // These are coordinates in the rotated frame, where negative x moves down the
                    // image. For a 60x20 text box, x = -60 - 30 = -90 and y = 12.5, so the text
                    // covers image rows 30 to 90 and columns 12.5 to 32.5, centered on both axes.
                    var point = new PointF(-textMetric.Width - (120 - textMetric.Width) / 2, (45 - textMetric.Height) / 2);
                    // White, fully opaque text on a transparent background.
                    using (var brush = new SolidBrush(Color.FromArgb(255, Color.White)))
                    {
                        gfx.RotateTransform(-90);
                        gfx.DrawString(text, font, brush, point);
                    }
                }

                using(var ms = new MemoryStream())
                {
                    bitmap.Save(ms, System.Drawing.Imaging.ImageFormat.Png);
                    ms.Position = 0;
                    var bytes = ms.ToArray();
                    // Returns the raw base64 of the PNG bytes, with no data-URI prefix.
                    return Convert.ToBase64String(bytes);
                }
            }
        }
    }
}
