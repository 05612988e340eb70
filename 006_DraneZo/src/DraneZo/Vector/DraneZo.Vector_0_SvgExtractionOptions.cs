using System;

namespace DraneZo.Vector
{
    /// <summary>
    ///     Represents the extraction options to SVG.
    /// </summary>
    public class SvgExtractionOptions
    {
        private double _groupStrength;

        private Predicate<XFormPlacement> _unpackXFormPredicate;

        /// <summary>
        /// False by default, so page-level XForms stay whole unless this is set.
        /// </summary>
        private bool _unpackPageContentXForm;

        private bool _extractEverySubPathToSvg;

        /// <summary>
        /// Null means no area filter; every element is accepted.
        /// </summary>
        private Rectangle _extractionAreaBound;

        /// <summary>
        /// When true, an element is kept only if its rectangle lies fully inside the area. When
        /// false, any overlap is enough.
        /// </summary>
        private bool _strictExtractionAreaBoundCheck;

        private bool _autoGrouping;

        private double _minStrokeWidth;

        /// <summary>
        /// Set by the element-based extraction calls and never cleared by them. Later page
        /// extractions that share this options object see it as true.
        /// </summary>
        private bool _isSvgExtraction;

        /// <summary>
        ///     Initializes new instance of the <see cref="SvgExtractionOptions" /> class.
        /// </summary>
        public SvgExtractionOptions()
        {
            ExtractEverySubPathToSvg = false;
            AutoGrouping = true;
            MinStrokeWidth = 0.5;
            GroupStrength = 0.8;
            StrictExtractionAreaBoundCheck = true;
            // The default predicate accepts every form. With UnpackPageContentXForm set, every
            // page-level XForm is then unpacked.
            UnpackXFormPredicate = AlwaysUnpack;
            SetSvgExtraction(false);
        }

        /// <summary>
        /// Gets or sets a predicate that specifies the conditions to unpack the XForm.
        /// </summary>
        public Predicate<XFormPlacement> UnpackXFormPredicate
        {
            get => _unpackXFormPredicate;
            set => _unpackXFormPredicate = value;
        }

        /// <summary>
        /// Gets or sets a value indicating whether to unpack the page content's XForm.
        /// </summary>
        public bool UnpackPageContentXForm
        {
            get => _unpackPageContentXForm;
            set => _unpackPageContentXForm = value;
        }

        /// <summary>
        ///     Gets or sets a value indicating whether to extract every sub-path to the SVG file.
        /// </summary>
        public bool ExtractEverySubPathToSvg
        {
            get => _extractEverySubPathToSvg;
            set => _extractEverySubPathToSvg = value;
        }

        /// <summary>
        ///     Gets or sets the extraction area bounds.
        /// </summary>
        public Rectangle ExtractionAreaBound
        {
            get => _extractionAreaBound;
            set => _extractionAreaBound = value;
        }

        /// <summary>
        ///     Gets or sets a value indicating whether strict check for extraction area bound.
        /// </summary>
        public bool StrictExtractionAreaBoundCheck
        {
            get => _strictExtractionAreaBoundCheck;
            set => _strictExtractionAreaBoundCheck = value;
        }

        /// <summary>
        ///     Gets or sets group strength value.
        /// </summary>
        /// <remarks>
        ///     In case this property value is 0 the every separate SubPath extracted to the separate SVG file.
        /// </remarks>
        public double GroupStrength
        {
            get => _groupStrength;
            // Values outside 0..1 are clamped, so 1.5 becomes 1.0 and -0.2 becomes 0.0. A value of
            // 0 splits sub-paths only when AutoGrouping is false.
            set => _groupStrength = Clamp(value, 0.0, 1.0);
        }

        /// <summary>
        ///     Gets or sets a value indicating whether to auto group the extracted sub-paths.
        /// </summary>
        public bool AutoGrouping
        {
            get => _autoGrouping;
            set => _autoGrouping = value;
        }

        /// <summary>
        ///     Gets or sets minimal stroke line width to extract.
        /// </summary>
        public double MinStrokeWidth
        {
            get => _minStrokeWidth;
            set => _minStrokeWidth = value;
        }

        internal bool IsSvgExtraction()
        {
            return _isSvgExtraction;
        }

        internal void SetSvgExtraction(bool value)
        {
            _isSvgExtraction = value;
        }

        private static bool AlwaysUnpack(XFormPlacement element)
        {
            return true;
        }

        private static double Clamp(double value, double min, double max)
        {
            if (value < min)
            {
                return min;
            }

            if (value > max)
            {
                return max;
            }

            return value;
        }
    }
}
