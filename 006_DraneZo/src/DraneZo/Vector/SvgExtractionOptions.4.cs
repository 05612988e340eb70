using System;

namespace DraneZo.Vector
{
    /// <summary>
    /// Contains SVG extraction options.
    /// </summary>
    public class SvgExtractionOptions
    {
        private double _groupStrength;
        /// <summary>
        /// Predicate that determine if page content XForm object should be unpacked. Used only if UnpackPageContentXForm set to true.
        /// </summary>
        private Predicate<XFormPlacement> _unpackXFormPredicate;
        /// <summary>
        /// Indicates whether PageContentXForm objects should be unpacked into offsaved elements to be processed as all other graphics objects.
        /// </summary>
        private bool _unpackPageContentXForm;
        /// <summary>
        /// Indicates whether each subpath (sequence of vector operators beginning with moveTo) should be saved in the separate file.
        /// </summary>
        private bool _extractEverySubPathToSvg;
        /// <summary>
        /// Only path in this rectangle will be processed. Set to null to check all.
        /// </summary>
        private Rectangle _extractionAreaBound;
        /// <summary>
        /// If set to true StrictBoundCheck will be applied to ExtractionAreaBound.
        /// </summary>
        private bool _strictExtractionAreaBoundCheck;
        /// <summary>
        /// When this is true, SvgExtractor groups automatically and ignores GroupStrength.
        /// </summary>
        private bool _autoGrouping;
        private double _minStrokeWidth;
        private bool _xformError;

        /// <summary>
        /// Initializes a new instance of the SvgExtractionOptions class.
        /// </summary>
        public SvgExtractionOptions()
        {
            ExtractEverySubPathToSvg = false;
            // With these defaults, automatic grouping is used, so the 0.8 strength only matters
            // once AutoGrouping is turned off.
            AutoGrouping = true;
            MinStrokeWidth = 0.5;
            GroupStrength = 0.8;
            StrictExtractionAreaBoundCheck = true;
            // The default accepts every XForm, so turning on UnpackPageContentXForm alone unpacks
            // all of them.
            UnpackXFormPredicate = (a) => true;

            // Starts false. Only SvgExtractor's Extract overloads that take explicit elements or
            // an absorber set it, and nothing shown resets it.
            SetExtracting(false);
        }

        /// <summary>
        /// Predicate that determine if page content XForm object should be unpacked. Used only if UnpackPageContentXForm set to true.
        /// </summary>
        public Predicate<XFormPlacement> UnpackXFormPredicate
        {
            get { return _unpackXFormPredicate; }
            set { _unpackXFormPredicate = value; }
        }

        /// <summary>
        /// Indicates whether PageContentXForm objects should be unpacked into offsaved elements to be processed as all other graphics objects.
        /// </summary>
        public bool UnpackPageContentXForm
        {
            get { return _unpackPageContentXForm; }
            set { _unpackPageContentXForm = value; }
        }

        /// <summary>
        /// Indicates whether each subpath (sequence of vector operators beginning with moveTo) should be saved in the separate file.
        /// </summary>
        public bool ExtractEverySubPathToSvg
        {
            get { return _extractEverySubPathToSvg; }
            set { _extractEverySubPathToSvg = value; }
        }

        /// <summary>
        /// Only path in this rectangle will be processed. Set to null to check all.
        /// </summary>
        public Rectangle ExtractionAreaBound
        {
            get { return _extractionAreaBound; }
            set { _extractionAreaBound = value; }
        }

        /// <summary>
        /// If set to true StrictBoundCheck will be applied to ExtractionAreaBound.
        /// </summary>
        public bool StrictExtractionAreaBoundCheck
        {
            get { return _strictExtractionAreaBoundCheck; }
            set { _strictExtractionAreaBoundCheck = value; }
        }

        /// <summary>
        /// from 0 to 1, 1 - full combine
        /// </summary>
        public double GroupStrength
        {
            get { return _groupStrength; }
            // Values outside the range are clamped, not rejected: 1.5 is stored as 1.0 and -0.2 as
            // 0.0.
            set { _groupStrength = Clamp(value, 0.0, 1.0); }
        }

        /// <summary>
        /// Automatic sub path grouping.
        /// </summary>
        public bool AutoGrouping
        {
            get { return _autoGrouping; }
            set { _autoGrouping = value; }
        }

        /// <summary>
        /// Minimal stroke width
        /// </summary>
        public double MinStrokeWidth
        {
            get { return _minStrokeWidth; }
            set { _minStrokeWidth = value; }
        }

        #region internal
        internal bool IsExtracting()
        {
            return _xformError;
        }

        internal void SetExtracting(bool value) 
        {
            _xformError = value;
        }
        #endregion

        private static double Clamp(double value, double start, double end)
        {
            if (value < start) { return start; }
            if (value > end) { return end; }
            return value;
        }
    }
}
