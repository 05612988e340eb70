using System;

namespace DraneZo.Vector
{
    /// <summary>
    /// Options of SVG extraction
    /// </summary>
    public class SvgExtractionOptions
    {
        private double _groupStrength;
        private Predicate<XFormPlacement> _unpackXFormPredicate;
        private bool _unpackItemsOfPageContentXForm;
        private bool _extractEverySubPath;
        private Rectangle _extractionAreaBound;
        private bool _strictExtractionAreaBound;
        private bool _autoGrouping;
        private double _minStrokeWidth;
        private bool _hasContentToTransform;


        /// <summary>
        /// Initialize new instance of <see cref="SvgExtractionOptions"/> class
        /// </summary>
        public SvgExtractionOptions()
        {
            ExtractEverySubPathToSvg = false;
            AutoGrouping = true;
            MinStrokeWidth = 0.5;
            GroupStrength = 0.8;
            StrictExtractionAreaBoundCheck = true;
            UnpackXFormPredicate = (_) => true;

            // Extraction is off until an Extract call switches it on.
            SetExtracting(false);
        }

        /// <summary>
        /// Gets or sets predicate which will be applied to every <see cref="XFormPlacement"/>. 
        /// If predicate is true, then we will unpack page content XForms elements.
        /// Use only if <see cref="UnpackPageContentXForm"/> is true.
        /// </summary>
        public Predicate<XFormPlacement> UnpackXFormPredicate
        {
            get
            {
                return _unpackXFormPredicate;
            }
            set
            {
                _unpackXFormPredicate = value;
            }
        }

        /// <summary>
        /// Gets or sets how page content elements should be unpacked. If <see cref="UnpackPageContentXForm"/> is true
        /// then elements from PageContent will be absorbed instead of XForm element.
        /// </summary>
        public bool UnpackPageContentXForm
        {
            get
            {
                return _unpackItemsOfPageContentXForm;
            }
            set
            {
                _unpackItemsOfPageContentXForm = value;
            }
        }

        /// <summary>
        /// Gets or sets strategy of SVG extraction. If <see cref="ExtractEverySubPathToSvg"/> is true
        /// every subpath will be placed in separate SVG file. It usually leads to more compact SVG code.
        /// Otherwise subpathes will be placed to one file, they will be located there as page content operator queue.
        /// </summary>
        public bool ExtractEverySubPathToSvg
        {
            get
            {
                return _extractEverySubPath;
            }
            set
            {
                _extractEverySubPath = value;
            }
        }

        /// <summary>
        /// Gets or sets bounding rectangle of extraction area. If rectangle is valid, then only subpathes that are
        /// within this rectangle will be extracted.
        /// </summary>
        public Rectangle ExtractionAreaBound
        {
            get
            {
                return _extractionAreaBound;
            }
            set
            {
                _extractionAreaBound = value;
            }
        }

        /// <summary>
        /// Gets or sets strict interpretation of bound area. If true, every element that intersects edge of <see cref="ExtractionAreaBound"/>
        /// will be skipped. Otherwise, elements that intersect the bound rectangle will be extracted.
        /// </summary>
        public bool StrictExtractionAreaBoundCheck
        {
            get
            {
                return _strictExtractionAreaBound;
            }
            set
            {
                _strictExtractionAreaBound = value;
            }
        }

        /// <summary>
        /// Gets or sets the distance between subpaths that will be consider as near.
        /// Recommended values is 0...1.
        /// Low values of group strength leads to have many svg files, values more than 1
        /// usually leads to absorbing paths that are far from each other.
        ///
        /// 0.8 is default value.
        /// </summary>
        public double GroupStrength
        {
            get
            {
                return _groupStrength;
            }
            // Values outside 0 to 1 are clamped, so setting 1.5 stores 1 and setting -0.2 stores
            // 0.
            set
            {
                _groupStrength = Clamp(value, 0.0, 1.0); ;
            }
        }

        /// <summary>
        /// Gets or sets grouping strategy. If true - we will divide paths into n vertical groups via n - 1 cluttering,
        /// where n is group count. This greatly reduces the computation time and the obtained images remain fairly
        /// accurate, preserve color and contrast, but there may be some inaccuracies in the continuity of line colors.
        ///
        /// Otherwise we will use old algo, which can be better for some cases, but wastes a lot of computing resources.
        /// The grouping strategy is also affected by distance between subpaths. So, for using this option and improving
        /// performance we recommend to reduce <see cref="GroupStrength"/> value to 0.4.
        /// </summary>
        public bool AutoGrouping
        {
            get
            {
                return _autoGrouping;
            }
            set
            {
                _autoGrouping = value;
            }
        }

        /// <summary>
        /// There may be elements without stroke, but with a very low linewidth.
        /// They may be significant, so to enable extraction of such elements, we introduced this parameter.
        /// Should be in range 0.0001 - 1.
        ///
        /// If element has lesser size than defined here, this parameter will be changed to this value.
        /// 
        /// </summary>
        public double MinStrokeWidth
        {
            get
            {
                return _minStrokeWidth;
            }
            set
            {
                _minStrokeWidth = value;
            }
        }

        /// <summary>
        /// Set true by each Extract overload that takes an absorber or an element list; extraction
        /// of a whole page leaves it as it was.
        /// </summary>
        internal bool IsExtracting()
        {
            return _hasContentToTransform;
        }

        internal void SetExtracting(bool value)
        {
            _hasContentToTransform = value;
        }

        /// <summary>
        /// A NaN fails both comparisons and is returned unchanged.
        /// </summary>
        private static double Clamp(double val, double min, double max)
        {
            double result = val;

            if (result < min)
                return min;

            return result > max ? max : result;
        }
    }
}
