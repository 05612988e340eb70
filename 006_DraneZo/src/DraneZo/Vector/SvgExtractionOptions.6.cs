/*
 * Holds the settings that SvgExtractor reads to decide which elements are taken from a page and
 * how they are grouped into SVG outputs. The constructor sets defaults: no per-element split, auto
 * grouping on, minimum stroke width 0.5, group strength 0.8, strict area checks, and every XForm
 * accepted by the predicate. ExtractionAreaBound and UnpackPageContentXForm are left at their type
 * defaults, so there is no area limit and XForms are not unpacked. SvgExtractor sets the internal
 * extracting flag to true in its absorber and element-list Extract overloads.
 */
using System;

namespace DraneZo.Vector
{
    public class SvgExtractionOptions
    {
        private double _groupStrength;
        private Predicate<XFormPlacement> _unpackXFormPredicate;
        private bool _unpackPageContentXForm;
        private bool _extractEverySubPathToSvg;
        private Rectangle _extractionAreaBound;
        private bool _strictExtractionAreaBoundCheck;
        private bool _autoGrouping;
        private double _minStrokeWidth;
        private bool _isSingleSubPathExtractByPath;

        public SvgExtractionOptions()
        {
            ExtractEverySubPathToSvg = false;
            AutoGrouping = true;
            MinStrokeWidth = 0.5;
            GroupStrength = 0.8;
            StrictExtractionAreaBoundCheck = true;
            // The predicate only takes effect when UnpackPageContentXForm is also true, because
            // SvgExtractor checks both.
            UnpackXFormPredicate = delegate { return true; };
            SetExtracting(false);
        }

        public Predicate<XFormPlacement> UnpackXFormPredicate
        {
            set { _unpackXFormPredicate = value; }
            get { return _unpackXFormPredicate; }
        }

        /// <summary>
        /// Defaults to false, which means XForm placements on the page are kept as single elements
        /// rather than split into their children.
        /// </summary>
        public bool UnpackPageContentXForm
        {
            set { _unpackPageContentXForm = value; }
            get { return _unpackPageContentXForm; }
        }

        public bool ExtractEverySubPathToSvg
        {
            get { return _extractEverySubPathToSvg; }
            set { _extractEverySubPathToSvg = value; }
        }

        /// <summary>
        /// SvgExtractor treats null as no limit. Otherwise StrictExtractionAreaBoundCheck decides
        /// between a containment test and an intersection test.
        /// </summary>
        public Rectangle ExtractionAreaBound
        {
            get { return _extractionAreaBound; }
            set { _extractionAreaBound = value; }
        }

        public bool StrictExtractionAreaBoundCheck
        {
            get { return _strictExtractionAreaBoundCheck; }
            set { _strictExtractionAreaBoundCheck = value; }
        }

        public double GroupStrength
        {
            get { return _groupStrength; }
            // Values outside the range are clamped rather than rejected. For example, 1.3 is
            // stored as 1.0 and -0.2 as 0.0.
            set { _groupStrength = Clamp(value, 0.0, 1.0); }
        }

        public bool AutoGrouping
        {
            get { return _autoGrouping; }
            set { _autoGrouping = value; }
        }

        public double MinStrokeWidth
        {
            get { return _minStrokeWidth; }
            set { _minStrokeWidth = value; }
        }

        /// <summary>
        /// The page-based Extract overloads do not change this flag. Only the absorber and
        /// element-list overloads set it to true.
        /// </summary>
        internal bool GetIsExtracting()
        {
            return _isSingleSubPathExtractByPath;
        }

        internal void SetExtracting(bool value)
        {
            _isSingleSubPathExtractByPath = value;
        }

        private static double Clamp(double x, double minBound, double maxBound)
        {
            if (x < minBound)
                return minBound;
            if (x > maxBound)
                return maxBound;
            return x;
        }
    }
}
