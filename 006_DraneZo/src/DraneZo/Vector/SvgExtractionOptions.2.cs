/*
 * Carries the settings SvgExtractor reads when choosing, bounding and grouping elements, plus an
 * internal extracting flag the extractor sets. Most members store values as given; only
 * GroupStrength changes its input.
 */
using System;

namespace DraneZo.Vector
{
    public class SvgExtractionOptions
    {
        private double groupStrength;
        private Predicate<XFormPlacement> unpackXFormPredicate;
        private bool unpackPageContentXForm;
        private bool extractEverySubPathToSvg;
        private Rectangle extractionAreaBound;
        private bool strictExtractionAreaBoundCheck;
        private bool autoGrouping;
        private double minStrokeWidth;
        private bool isExtracting;
        /// <summary>
        /// Defaults are: no one-SVG-per-sub-path, automatic grouping, stroke width 0.5,
        /// GroupStrength 0.8, a strict area check and a predicate accepting every XForm;
        /// UnpackPageContentXForm stays false and ExtractionAreaBound stays null, since neither is
        /// set here.
        /// </summary>
        public SvgExtractionOptions()
        {
            ExtractEverySubPathToSvg = false;
            AutoGrouping = true;
            MinStrokeWidth = 0.5;
            GroupStrength = 0.8;
            StrictExtractionAreaBoundCheck = true;
            UnpackXFormPredicate = UnpackXFormPredicateDefault;
            SetExtracting(false);
        }

        public Predicate<XFormPlacement> UnpackXFormPredicate
        {
            get { return unpackXFormPredicate; }
            set { unpackXFormPredicate = value; }
        }

        public bool UnpackPageContentXForm
        {
            get { return unpackPageContentXForm; }
            set { unpackPageContentXForm = value; }
        }

        public bool ExtractEverySubPathToSvg
        {
            get { return extractEverySubPathToSvg; }
            set { extractEverySubPathToSvg = value; }
        }

        public Rectangle ExtractionAreaBound
        {
            get { return extractionAreaBound; }
            set { extractionAreaBound = value; }
        }

        public bool StrictExtractionAreaBoundCheck
        {
            get { return strictExtractionAreaBoundCheck; }
            set { strictExtractionAreaBoundCheck = value; }
        }

        public double GroupStrength
        {
            get { return groupStrength; }
            // Values outside 0 to 1 are pinned to the nearest end, so 1.5 is stored as 1 and -0.2
            // as 0; NaN fails both comparisons in Clamp and is stored as is.
            set { groupStrength = Clamp(value, 0, 1); }
        }

        public bool AutoGrouping
        {
            get { return autoGrouping; }
            set { autoGrouping = value; }
        }

        public double MinStrokeWidth
        {
            get { return minStrokeWidth; }
            set { minStrokeWidth = value; }
        }

        internal bool GetIsExtracting()
        {
            return isExtracting;
        }

        internal void SetExtracting(bool value)
        {
            isExtracting = value;
        }

        private static bool UnpackXFormPredicateDefault(XFormPlacement xForm)
        {
            return true;
        }

        private static double Clamp(double value, double min, double max)
        {
            if (value < min)
                return min;
            if (value > max)
                return max;
            return value;
        }
    }
}
