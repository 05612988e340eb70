namespace DraneZo
{
    /// <summary>
    /// Helper class.
    /// </summary>
    public sealed class RenderingOptions
    {
        /// <summary>
        /// Plain settings holder: every setter stores its value as given, with no range or null
        /// checks, so a negative extra unit or cache size is kept as is. Unset fields keep the type
        /// defaults of false, 0 and a null DefaultFontName. _barcodeOptimization backs both
        /// BarcodeOptimization and OptimizeDimensions, so setting either one changes the other.
        /// </summary>
        private bool _barcodeOptimization;
        private bool _systemFontsNativeRendering = false;
        private bool _useNewImagingEngine;
        private float _widthExtraUnits = 0;
        private bool _convertFontsToUnicodeTTF;
        private bool _enableInterPolationHighQuality;
        private bool _internalFlagC;
        private bool _throwExceptionOnFontErrors;
        private int _maximalFontsCacheSize;
        private int _maximalSymbolsCacheSize;
        private string _defaultFontName;
        private bool _internalFlagA;
        private float _heightExtraUnits = 0;
        private bool _useFontHinting = false;
        private bool _scaleImagesToFitPageWidth = false;
        private bool _internalFlagB;
        private float _internalValue;

        /// <summary>
        /// Flags A and B and the float value can be reached only inside the assembly, through these
        /// methods rather than public properties.
        /// </summary>
        internal bool GetInternalFlagA()
        {
            return _internalFlagA;
        }

        internal void SetInternalFlagA(bool value)
        {
            _internalFlagA = value;
        }

        /// <summary>
        /// Gets or sets value indicating whether to optimize dimension
        /// to eliminate gaps between barcode bars.
        /// </summary>
        public bool BarcodeOptimization { get { return _barcodeOptimization; } set { _barcodeOptimization = value; } }

        /// <summary>
        /// Gets or sets value indicating whether to optimize dimension
        /// to eliminate gaps between barcode bars.
        /// </summary>
        public bool OptimizeDimensions { get { return _barcodeOptimization; } set { _barcodeOptimization = value; } }

        /// <summary>
        /// Gets or sets value indicating whether system fonts can be used when rendering document.
        /// </summary>
        public bool SystemFontsNativeRendering { get { return _systemFontsNativeRendering; } set { _systemFontsNativeRendering = value; } }

        /// <summary>
        /// Gets or sets a value indicating whether to use new imaging engine for rendering.
        /// </summary>
        [System.Obsolete("UseNewImagingEngine is deprecated")]
        public bool UseNewImagingEngine { get => _useNewImagingEngine; set => _useNewImagingEngine = value; }

        /// <summary>
        /// Gets or sets extra units added to the width of the resulting page.
        /// </summary>
        public float WidthExtraUnits { get { return _widthExtraUnits; } set { _widthExtraUnits = value; } }

        /// <summary>
        /// Gets or sets extra units added to the height of the resulting page.
        /// </summary>
        public float HeightExtraUnits
        {
            get => _heightExtraUnits;
            set => _heightExtraUnits = value;
        }

        /// <summary>
        /// Gets or sets a value indicating whether to convert fonts to Unicode TTF.
        /// </summary>
        public bool ConvertFontsToUnicodeTTF { get => _convertFontsToUnicodeTTF; set => _convertFontsToUnicodeTTF = value; }

        /// <summary>
        /// Gets or sets a value indicating whether to use font hinting on rendering. Use it if you wish to reduce blurring in rendered image for cost of reducing quality of option.
        /// </summary>
        public bool UseFontHinting { get => _useFontHinting; set => _useFontHinting = value; }
        /// <summary>
        /// Gets or sets a value indicating whether to use page width by default.
        /// </summary>
        [System.Obsolete("ScaleImagesToFitPageWidth is deprecated.")]
        public bool ScaleImagesToFitPageWidth { get => _scaleImagesToFitPageWidth; set => _scaleImagesToFitPageWidth = value; }

        /// <summary>
        /// Gets or sets a value indicating whether to use enhanced quality settings.
        /// </summary>
        public bool InterpolationHighQuality { get => _enableInterPolationHighQuality; set => _enableInterPolationHighQuality = value; }

        /// <summary>
        /// Gets or sets the maximal size of the fonts cache.
        /// </summary>
        public int MaxFontsCacheSize
        {
            get => _maximalFontsCacheSize;
            set => _maximalFontsCacheSize = value;
        }

        /// <summary>
        /// Gets or sets the maximal size of the symbols cache.
        /// </summary>
        public int MaxSymbolsCacheSize
        {
            get => _maximalSymbolsCacheSize;
            set => _maximalSymbolsCacheSize = value;
        }

        /// <summary>
        /// Gets or sets the name of the default font.
        /// </summary>
        public string DefaultFontName
        {
            get => _defaultFontName;
            set => _defaultFontName = value;
        }


        /// <summary>
        /// Gets or sets a value indicating whether to ignore font errors in resources during rendering.
        /// </summary>
        public
        bool
        IgnoreResourceFontErrors
        {
            // The field takes the property value unchanged: setting IgnoreResourceFontErrors to
            // true stores true.
            get => _throwExceptionOnFontErrors;
            set => _throwExceptionOnFontErrors = value;
        }

        internal bool GetInternalFlagB()
        {
            return _internalFlagB;
        }

        internal void SetInternalFlagB(bool value)
        {
            _internalFlagB = value;
        }

        internal float GetInternalValue()
        {
            return _internalValue;
        }

        internal void SetInternalValue(float value)
        {
            _internalValue = value;
        }
    }
}
