using System;
using System.Drawing;
namespace DraneZo
{
    /// <summary>
    /// Used while rendering to file or converting to another format
    /// </summary>
    public sealed class RenderingOptions
    {
        /// <summary>
        /// This is a plain settings bag. No setter validates its value or checks it against the
        /// others.
        /// </summary>
        private bool barcodeOptimization = false;
        private bool systemFontsNativeRendering = false;
        private bool newImagingEngine = false;
        /// <summary>
        /// This defaults to 0, meaning nothing is added. Negative values are not rejected here.
        /// </summary>
        private float widthExtraUnits = 0;
        private bool convertFontsToUnicodeTTF = false;
        private bool interpolationHighQuality = false;
        /// <summary>
        /// This defaults to 10 fonts. Zero or negative values are stored as given.
        /// </summary>
        private int maxFontsCacheSize = 10;
        private int maxSymbolsCacheSize = 5000;
        /// <summary>
        /// This defaults to "Arial". A null value is stored as given.
        /// </summary>
        private string defaultFontName = "Arial";
        private bool ignoreResourceFontErrors = false;
        private bool newPainting;
        private float heightExtraUnits = 0;
        private bool fontHinting = false;
        private bool scaleImagesToFitPageWidth = false;
        private bool extraFlag = false;
        private bool analyzeFonts = false;
        /// <summary>
        /// This stays null until SetFontCache is called, so callers of GetFontCache must handle
        /// null.
        /// </summary>
        private Caching.CacheDictionary<string, Font> fontCache;

        internal bool GetExtraFlag()
        {
            return extraFlag;
        }

        internal void SetExtraFlag(bool value)
        {
            extraFlag = value;
        }

        /// <summary>
        /// Gets a value indicating whether barcode optimization.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if BarcodeOptimization enabled; otherwise, <c>false</c>.
        /// </value>
        public bool BarcodeOptimization
        {
            get { return barcodeOptimization; }
            set { barcodeOptimization = value; }
        }

        /// <summary>
        /// Gets a value indicating whether smart dimensions for tables.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if OptimizeDimensions enabled; otherwise, <c>false</c>.
        /// </value>
        /// <remarks>OptimizeDimensions has been renamed to BarcodeOptimization</remarks>
        public bool OptimizeDimensions
        {
            // This shares its backing field with BarcodeOptimization, so setting either property
            // changes both.
            get { return barcodeOptimization; }
            set { barcodeOptimization = value; }
        }

        /// <summary>
        /// Gets a value indicating whether system fonts native rendering
        /// </summary>
        /// <value>
        /// 	<c>true</c> if enabled; otherwise, <c>false</c>.
        /// </value>
        public bool SystemFontsNativeRendering
        {
            get { return systemFontsNativeRendering; }
            set { systemFontsNativeRendering = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether new imaging engine should be used.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if enabled; otherwise, <c>false</c>.
        /// </value>
        [Obsolete("UseNewImagingEngine is deprecated")]
        public bool UseNewImagingEngine
        {
            // This is marked obsolete, but the value is still stored and returned.
            get { return newImagingEngine; }
            set { newImagingEngine = value; }
        }

        /// <summary>
        /// Gets set a value indicating how many additional units should be added to the image width.
        /// </summary>
        /// <value>
        /// The width extra units.
        /// </value>
        public float WidthExtraUnits
        {
            get { return widthExtraUnits; }
            set { widthExtraUnits = value; }
        }

        /// <summary>
        /// Gets set a value indicating how many additional units should be added to the image height.
        /// </summary>
        /// <value>
        /// The height extra units.
        /// </value>
        public float HeightExtraUnits
        {
            get { return heightExtraUnits; }
            set { heightExtraUnits = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether fonts converting to unicode while exporting to svg
        /// </summary>
        /// <value>
        /// 	<c>true</c> if enabled; otherwise, <c>false</c>.
        /// </value>
        public bool ConvertFontsToUnicodeTTF
        {
            get { return convertFontsToUnicodeTTF; }
            set { convertFontsToUnicodeTTF = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether font hinting should be used.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if enabled; otherwise, <c>false</c>.
        /// </value>
        public bool UseFontHinting
        {
            // The backing field is named fontHinting, not useFontHinting.
            get { return fontHinting; }
            set { fontHinting = value; }
        }
        /// <summary>
        /// Gets or sets a value indicating whether to make highly smoothed images
        /// </summary>
        /// <value>
        /// 	<c>true</c> if InterpolationHighQuality enabled; otherwise, <c>false</c>.
        /// </value>
        public bool InterpolationHighQuality
        {
            get { return interpolationHighQuality; }
            set { interpolationHighQuality = value; }
        }
        /// <summary>
        /// Gets or sets a value indicating maximum allowed number of fonts in cache. Default value is 10 fonts.
        /// </summary>
        public int MaxFontsCacheSize
        {
            get { return maxFontsCacheSize; }
            set { maxFontsCacheSize = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating maximum allowed number of symbols of each font in cache.
        /// </summary>
        public int MaxSymbolsCacheSize
        {
            get { return maxSymbolsCacheSize; }
            set { maxSymbolsCacheSize = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating which font to use when the font writing into a document is absent in the operating system OC_TT or not recognized by our software. Default value is Arial.
        /// </summary>
        public String DefaultFontName
        {
            get { return defaultFontName; }
            set { defaultFontName = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating rendering or converting should be terminated or not in case of errors related with missing, corrupted resource fonts or another font issues. 
        /// <para>The default value is false.  </para>
        /// </summary>
        public bool IgnoreResourceFontErrors
        {
            get { return ignoreResourceFontErrors; }
            set { ignoreResourceFontErrors = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether to analyze fonts.
        /// <para>Analyzing fonts will result in improved rendering quality (i.e. the letters look more smooth), but will cost time and effort.</para>
        /// </summary>
        public bool AnalyzeFonts
        {
            get { return analyzeFonts; }
            set { analyzeFonts = value; }
        }

        /// <summary>
        /// Gets or sets whether images are scaled to fit the page width during rendering.
        /// </summary>
        [Obsolete("ScaleImagesToFitPageWidth is deprecated.")]
        public bool ScaleImagesToFitPageWidth
        {
            // This is marked obsolete, but the value is still stored and returned.
            get { return scaleImagesToFitPageWidth; }
            set { scaleImagesToFitPageWidth = value; }
        }

        internal Caching.CacheDictionary<string, Font> GetFontCache()
        {
            // This returns the stored instance itself, so changes made through it affect every
            // holder of these options.
            return fontCache;
        }

        internal void SetFontCache(Caching.CacheDictionary<string, Font> value)
        {
            // This replaces any earlier cache reference without clearing or disposing the old one.
            fontCache = value;
        }
    }
}
