namespace DraneZo.Vector
{
    /// <summary>
    /// Represents the svg extraction options.
    /// Use <see cref="SvgExtractor.Extract(Page, string)"/> the method to export elements or use single method to work with objects
    /// <seealso cref="SvgExtractor"/>
    /// </summary>
    public class SvgExtractionOptions
    {
        /// <summary>
        /// The setter keeps this within 0..1: 1.5 is stored as 1 and -0.2 as 0.
        /// </summary>
        private double _groupStrength;
        private System.Predicate<XFormPlacement> _unpackXFormPredicate;
        private bool _unpackXFormOnPagePredicateSelected;
        private bool _extractEverySubPathToSvg;
        private Rectangle _extractionAreaBound;
        private bool _strictExtractionAreaBoundCheck;
        private bool _autoGrouping;
        private double _minStrokeWidth;
        /// <summary>
        /// Set true by the single-picture Extract overloads of SvgExtractor and never reset there.
        /// </summary>
        private bool _isExtracting;

        /// <summary>
        /// Default constructor
        /// </summary>
        public SvgExtractionOptions()
        {
            // Defaults: one group per connected set, strength 0.8, strict area check, no minimum
            // below 0.5.
            ExtractEverySubPathToSvg = false;
            AutoGrouping = true;
            MinStrokeWidth = 0.5;
            GroupStrength = 0.8;

            StrictExtractionAreaBoundCheck = true;

            // The default predicate accepts every placement, so page-level unpacking depends only
            // on UnpackPageContentXForm, which starts false.
            UnpackXFormPredicate = new System.Predicate<XFormPlacement>(DefaultUnpackXFormCheck);
            SetExtracting(false);
        }

        /// <summary>
        /// Determines whether to allow XForm unpacking
        /// </summary>
        public System.Predicate<XFormPlacement> UnpackXFormPredicate { get => _unpackXFormPredicate; set => _unpackXFormPredicate = value; }

        /// <summary>
        /// Defines whether to unpack a XForm objects that are placed directly on the page, if it is allowed
        /// by the <see cref="UnpackXFormPredicate"/>
        /// </summary>
        public bool UnpackPageContentXForm { get => _unpackXFormOnPagePredicateSelected; set => _unpackXFormOnPagePredicateSelected = value; }

        /// <summary>
        /// Determines whether to extract every subpath to a separate svg picture
        /// </summary>
        public bool ExtractEverySubPathToSvg { get => _extractEverySubPathToSvg; set => _extractEverySubPathToSvg = value; }

        /// <summary>
        /// Set bounding area for svg extractor
        /// </summary>
        public Rectangle ExtractionAreaBound { get => _extractionAreaBound; set => _extractionAreaBound = value; }

        /// <summary>
        /// Determines whether elements must lie completely inside the extraction area instead of only intersecting it
        /// </summary>
        public bool StrictExtractionAreaBoundCheck { get => _strictExtractionAreaBoundCheck; set => _strictExtractionAreaBoundCheck = value; }

        /// <summary>
        /// Sets group strength for the SubPath grouping
        /// Acceptable values from 0 to 1
        /// </summary>
        public double GroupStrength { get => _groupStrength; set => _groupStrength = ClampGroupStrength(value, 0d, 1d); }

        /// <summary>
        /// Sets auto grouping for sub-path groups
        /// </summary>
        public bool AutoGrouping { get => _autoGrouping; set => _autoGrouping = value; }

        /// <summary>
        /// Sets minimal stroke width for <see cref="DraneZo.Vector.SubPath"/> elements to prevent their disappearing during the conversion
        /// </summary>
        public double MinStrokeWidth { get => _minStrokeWidth; set => _minStrokeWidth = value; }

        internal bool IsExtracting()
        {
            return _isExtracting;
        }

        internal void SetExtracting(bool value)
        {
            _isExtracting = value;
        }

        private static bool DefaultUnpackXFormCheck(XFormPlacement placement)
        {
            return true;
        }

        /// <summary>
        /// NaN fails both comparisons and is returned unchanged.
        /// </summary>
        private static double ClampGroupStrength(double value, double min, double max)
        {
            if (value < min)
                return min;

            if (value > max)
                return max;

            return value;
        }
    }

}
