using System;
using System.Collections.Generic;
using System.IO;
using DraneZo.Operators;


namespace DraneZo.Vector
{
    /// <summary>
    /// Pairs a containing rectangle with the elements it covers; each group is written as one SVG.
    /// </summary>
    public class SubPathGroup
    {
        private readonly Rectangle _containingRectangle;
        private readonly List<PositionedElement> _elements;

        /// <summary>
        /// The caller's list is sorted in place and kept by reference, so the caller sees the new
        /// order and later changes to that list show up here.
        /// </summary>
        internal SubPathGroup(Rectangle containingRectangle, List<PositionedElement> elements)
        {
            _containingRectangle = containingRectangle;
            _elements = elements;
            _elements.Sort();
        }

        /// <summary>
        /// Bounds come from the element itself.
        /// </summary>
        internal SubPathGroup(PositionedElement singleElementInfo)
        {
            _containingRectangle = singleElementInfo.GetBounds();
            _elements = new List<PositionedElement>(1) { singleElementInfo };
        }

        /// <summary>
        /// The single element gets position 0.
        /// </summary>
        internal SubPathGroup(Rectangle containingRectangle, GraphicElement element)
        {
            _containingRectangle = containingRectangle;
            _elements = new List<PositionedElement>();
            _elements.Add(new PositionedElement(0, element));
        }

        internal Rectangle GetBounds() { return _containingRectangle; }
        internal List<PositionedElement> GetItems() { return _elements; }
    }

    /// <summary>
    /// Options which used to cotrol behavior of extraction PDF to SVG.
    /// </summary>
    public class SvgExtractionOptions
    {
        private double _participationStrength;
        private Predicate<XFormPlacement> _unpackXFormPredicate;
        private bool _unpackPageContentXForm;
        private bool _extractEverySubPathToSvg;
        private Rectangle _extractionAreaBound;
        private bool _strictExtractionAreaBoundCheck;
        private bool _autoGrouping;
        private double _minStrokeWidth;
        private bool _availableSetGroups;

        /// <summary>
        /// Initializes a new instance of the <see cref="SvgExtractionOptions"/> class.
        /// </summary>
        public SvgExtractionOptions()
        {
            ExtractEverySubPathToSvg = false;
            AutoGrouping = true;
            MinStrokeWidth = 0.5;
            GroupStrength = 0.8;
            StrictExtractionAreaBoundCheck = true;
            // The default predicate accepts every placement. Page-level forms are still unpacked
            // only when UnpackPageContentXForm is set, which is false by default.
            UnpackXFormPredicate = UnpackXForm;
            _availableSetGroups = false;
        }

        /// <summary>
        /// Define additional checks for each XFormPlacement.
        /// If some XFormPlacement will not match predicate requirements it will not be unpacked.
        /// By default it includes only UnpackXForm method.
        /// </summary>
        public Predicate<XFormPlacement> UnpackXFormPredicate
        {
            get { return _unpackXFormPredicate; }
            set { _unpackXFormPredicate = value; }
        }

        /// <summary>
        /// Specify to unpack or not unpack XFormPlacements on Page content.
        /// By default they will be not unpacked.
        /// </summary>
        public bool UnpackPageContentXForm
        {
            get { return _unpackPageContentXForm; }
            set { _unpackPageContentXForm = value; }
        }

        /// <summary>
        /// Specify to combine sub paths to by graphical elements or extract each sub path in separete SVG.
        /// By default each sub path will be combined.
        /// </summary>
        public bool ExtractEverySubPathToSvg
        {
            get { return _extractEverySubPathToSvg; }
            set { _extractEverySubPathToSvg = value; }
        }

        /// <summary>
        /// Specify bound of rectangle which will be used to extract all SubPaths inside or intersected with this rectangle.
        /// </summary>
        public Rectangle ExtractionAreaBound
        {
            get { return _extractionAreaBound; }
            set { _extractionAreaBound = value; }
        }
        /// <summary>
        /// Specify use to check SubPath entire in ExtractionAreaBound or just intersected.
        /// </summary>
        public bool StrictExtractionAreaBoundCheck
        {
            get { return _strictExtractionAreaBoundCheck; }
            set { _strictExtractionAreaBoundCheck = value; }
        }

        /// <summary>
        /// It is a value from 0 to 1. How strong graphical element should encompasse by another graphical element to become
        /// it's child in SVG. If the value is 0 it means that all elemenets mutually encompassed by each other and if one
        /// element encompassed by another then create grouping automatically. If the value is 1 then every graphical
        /// element will be at he same level in SVG DOM, therefore they will not encompasse each other.
        /// </summary>
        public double GroupStrength
        {
            get { return _participationStrength; }
            // Out-of-range values are clamped rather than rejected: 1.5 is stored as 1.0 and -0.2
            // as 0.0. NaN fails both comparisons and is stored unchanged.
            set { _participationStrength = Check(value, 0.0, 1.0); }
        }

        /// <summary>
        /// Specify where to use auto grouping or not.
        /// </summary>
        public bool AutoGrouping
        {
            get { return _autoGrouping; }
            set { _autoGrouping = value; }
        }

        /// <summary>
        /// Set this value in case if strokes become filled after SVG extraction.
        /// Because stroke width always positive, if inversed matrix apply to it then it
        /// will become negative and <see cref="System.Windows.Media.Geometry.Transform"/> will
        /// not invert it back.
        /// </summary>
        public double MinStrokeWidth
        {
            get { return _minStrokeWidth; }
            set { _minStrokeWidth = value; }
        }

        /// <summary>
        /// Set by the Extract overloads that take an absorber or an element list. The Page
        /// overloads leave it as it is, and nothing here resets it.
        /// </summary>
        internal bool IsExtracting()
        {
            return _availableSetGroups;
        }

        internal void SetExtracting(bool value)
        {
            _availableSetGroups = value;
        }

        private static bool UnpackXForm(XFormPlacement placement)
        {
            return true;
        }

        private static double Check(double value, double minValue, double maxValue)
        {
            if (value < minValue) return minValue;
            if (value > maxValue) return maxValue;
            return value;
        }
    }

    /// <summary>
    /// Converts the PDF to scalable vector graphics (SVG) format.
    /// </summary>
    public class SvgExtractor
    {
        private readonly SvgExtractionOptions _options;
        private readonly SubPathGrouper _grouper;
        /// <summary>
        /// Shared by all calls on this extractor and never reset, so ids from a second extraction
        /// continue where the first stopped.
        /// </summary>
        private readonly IdCounter _posInfoAllocator;

        /// <summary>
        /// Initializes a new instance of the <see cref="SvgExtractor"/> class.
        /// </summary>
        public SvgExtractor()
        {
            _posInfoAllocator = new IdCounter();
            _options = new SvgExtractionOptions();
            _grouper = new SubPathGrouper();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SvgExtractor"/> class.
        /// </summary>
        /// <param name="options">The options which control behavior of converting</param>
        public SvgExtractor(SvgExtractionOptions options)
        {
            _posInfoAllocator = new IdCounter();
            _options = options;
            _grouper = new SubPathGrouper();
        }

        /// <summary>
        /// Extracts <see cref="GraphicElement"/>s using <see cref="GraphicsAbsorber"/>,
        /// filter expression and <see cref="Page"/> as a source to create SVG.
        /// </summary>
        /// <param name="absorber">The graphics absorber.</param>
        /// <param name="filter">The filter.</param>
        /// <param name="page">The page from which to extract.</param>
        public string Extract(GraphicsAbsorber absorber, Predicate<GraphicElement> filter, Page page)
        {
            // The flag is set before the group is built and stays set after this call.
            _options.SetExtracting(true);
            return _DoExtract(_DoExtract(absorber, filter), page);
        }

        /// <summary>
        /// Extracts <see cref="GraphicElement"/>s using <see cref="GraphicsAbsorber"/>,
        /// filter expression and <see cref="Page"/> as a source to
        /// save output SVG to file.
        /// </summary>
        /// <param name="absorber">The graphics absorber.</param>
        /// <param name="filter">The filter.</param>
        /// <param name="page">The page from which to extract.</param>
        /// <param name="svgFilePath">The SVG output file.</param>
        public void Extract(GraphicsAbsorber absorber, Predicate<GraphicElement> filter, Page page, string svgFilePath)
        {
            _options.SetExtracting(true);
            _DoExtract(_DoExtract(absorber, filter), svgFilePath, page);
        }

        /// <summary>
        /// Extracts <see cref="GraphicElement"/>s using
        /// <see cref="System.Collections.Generic.IEnumerable{GraphicElement}"/>,
        /// filter expression and <see cref="Page"/> as a source to create SVG.
        /// </summary>
        /// <param name="elements">The elements.</param>
        /// <param name="page">The page from which to extract.</param>
        public string Extract(IEnumerable<GraphicElement> elements, Page page)
        {
            _options.SetExtracting(true);
            return _DoExtract(_DoExtract(elements), page);
        }

        /// <summary>
        /// Extracts <see cref="GraphicElement"/>s using
        /// <see cref="System.Collections.Generic.IEnumerable{GraphicElement}"/>,
        /// filter expression and <see cref="Page"/> as a source to
        /// save output SVG to file.
        /// </summary>
        /// <param name="elements">The elements.</param>
        /// <param name="page">The page from which to extract.</param>
        /// <param name="svgFilePath">The SVG output file.</param>
        public void Extract(IEnumerable<GraphicElement> elements, Page page, string svgFilePath)
        {
            _options.SetExtracting(true);
            _DoExtract(_DoExtract(elements), svgFilePath, page);
        }

        /// <summary>
        /// Extracts <see cref="Page"/> via <see cref="GraphicsAbsorber"/>.
        /// </summary>
        /// <param name="page">The page from which to extract.</param>
        /// <returns>List of string with SVG content.</returns>
        public List<string> Extract(Page page)
        {
            var groups = _DoExtract(page);
            return _DoExtract(groups, page);
        }

        internal List<string> ExtractWithGroups(Page page, out List<SubPathGroup> allGroups)
        {
            allGroups = _DoExtract(page);
            return _DoExtract(allGroups, page);
        }

        /// <summary>
        /// Extracts elements from <see cref="Page"/> via <see cref="GraphicsAbsorber"/>.
        /// Saves extracted elements in <see cref="string"/> directory.
        /// </summary>
        /// <param name="page">The page from which to extract.</param>
        /// <param name="directory">The directory in which to save <see cref="GraphicElement"/>s.</param>
        public void Extract(Page page, string directory)
        {
            var groups = _DoExtract(page);
            _DoExtract(groups, directory, page);
        }

        /// preps PDF graphic elements to be extracted into single SVG.
        private SubPathGroup _DoExtract(GraphicsAbsorber absorber, Predicate<GraphicElement> filter)
        {
            var matchedGraphicElements = new List<PositionedElement>();
            int virtualOrder = 0;
            foreach (GraphicElement element in absorber.Elements)
            {
                if (filter(element))
                    matchedGraphicElements.Add(new PositionedElement(virtualOrder++, element));
            }

            return new SubPathGroup(SubPathGrouper.GetBounds(matchedGraphicElements), matchedGraphicElements);
        }

        /// returns bounding rectangle of PDF graphic object depending on hierarchy.
        private Rectangle _CalculateFrameForGraphicElement(GraphicElement element)
        {
            // An element without a parent keeps its own Rectangle, untransformed.
            var curElement = element;
            Rectangle frameRect = curElement.Rectangle;
            Matrix parentMatrix = null;
            while (curElement.Parent != null) // figuring out elements parents and taking them into account when transforming into PDF
            {
                var parent = curElement.Parent;
                var m = parent.Matrix;

                // The nearest parent's matrix comes first and each further ancestor is multiplied
                // onto it, so the frame is mapped through every enclosing form in one step.
                if (parentMatrix == null)
                    parentMatrix = m;
                else
                    parentMatrix = parentMatrix.Multiply(m);
                curElement = parent;
            }

            if (parentMatrix != null)
                frameRect = parentMatrix.Transform(frameRect);
            return frameRect;
        }

        /// preps PDF graphic elements to be extracted into single SVG.
        private SubPathGroup _DoExtract(IEnumerable<GraphicElement> elements)
        {
            var matchedGraphicElements = new List<PositionedElement>();
            foreach (GraphicElement element in elements)
            {
                // Bounds here account for every enclosing form, not just the element's own
                // Rectangle.
                var frameRect = _CalculateFrameForGraphicElement(element);
                matchedGraphicElements.Add(new PositionedElement(_posInfoAllocator.NextId(), element, frameRect));
            }

            return new SubPathGroup(SubPathGrouper.GetBounds(matchedGraphicElements), matchedGraphicElements);
        }

        private bool _StrictCheckInExtractionAreaBound(GraphicElement element)
        {
            // No area set means every element passes.
            if (_options.ExtractionAreaBound == null)
                return true;
            // Strict mode requires full containment; otherwise any overlap is enough.
            if (_options.StrictExtractionAreaBoundCheck)
                return _options.ExtractionAreaBound.ContainsRotated(element.Rectangle, 0.0);
            return _options.ExtractionAreaBound.IsIntersect(element.Rectangle);
        }

        /// creates a collection of SVG elements.
        private List<SubPathGroup> _DoExtract(Page page)
        {
            var processingElements = new GraphicsAbsorber();
            processingElements.Visit(page);

            GraphicElementCollection originalElements = processingElements.Elements;
            var unpackedElements = new List<PositionedElement>();
            foreach (var pdfElement in originalElements)
            {
                // The type test runs before the casts, and the predicate is called only once
                // unpacking is enabled. An unpacked form is replaced by its own elements and is
                // not tested against the area itself.
                if ((pdfElement is XFormPlacement) 
                    && (_options.UnpackPageContentXForm) 
                    && (_options.UnpackXFormPredicate((XFormPlacement)pdfElement)))
                {
                    _UnpackXFormPlacement(unpackedElements, (XFormPlacement)pdfElement);
                    continue;
                }
                // A form that is not unpacked is kept as one element.
                if (_StrictCheckInExtractionAreaBound(pdfElement))
                    unpackedElements.Add(new PositionedElement(_posInfoAllocator.NextId(), pdfElement));
            }
            List<SubPathGroup> groups = null;
            // Branch order matters. One SVG per element wins over every other setting, and manual
            // grouping at strength 0 is handled the same way.
            if ((_options.ExtractEverySubPathToSvg) 
                || ((!_options.AutoGrouping) && PdfUtilities.AreDoublesEqual(_options.GroupStrength, 0.0)))
            {
                groups = new List<SubPathGroup>();
                foreach (var element in unpackedElements)
                    groups.Add(new SubPathGroup(element));
            }
            else if (_options.AutoGrouping)
            {
                // Automatic grouping ignores GroupStrength.
                groups = _grouper.GetSubPaths(unpackedElements);
            }
            else if (PdfUtilities.AreDoublesEqual(_options.GroupStrength, 1.0))
            {
                // Manual strength 1 puts every element into one group. With no elements this is a
                // single empty group, which the list and directory writers skip.
                groups = new List<SubPathGroup>() { new SubPathGroup(SubPathGrouper.GetBounds(unpackedElements), unpackedElements) };
            }
            else
            {
                groups = _grouper.GetSubPathsAtRatio(unpackedElements, _options.GroupStrength);
            }

           return groups;
        }

        /// <summary>
        /// Only the form's direct elements are added, each tested against the area. A nested
        /// XFormPlacement among them is added as a single element without being unpacked.
        /// </summary>
        private void _UnpackXFormPlacement(List<PositionedElement> recivingList, XFormPlacement form)
        {
            foreach(var element in form.Elements)
            {
                if ((!_StrictCheckInExtractionAreaBound(element)))
                    continue;

                var bbox = form.Matrix.Transform(element.Rectangle); // Here bbox is same as containingRectangle in SubPathGroup
                recivingList.Add(new PositionedElement(_posInfoAllocator.NextId(), element, bbox));
            }
        }

        /// performs SVG file saving.
        private void _DoExtract(SubPathGroup group, string svgPath, Page page)
        {
            IStreamSource3 writer = new SvgWriter(group, _options, page);
            writer.Load(svgPath);
        }

        /// performs saving SVG per SubPath
        /// Note: empty groups are skipped
        private void _DoExtract(List<SubPathGroup> groups, string directory, Page page)
        {
            SubPathGroup lastNotEmptyGroup = default;
            // Counts written files only, so numbering has no gaps: groups [A, empty, B] give files
            // numbered 1 and 2, each number formatted into the file name.
            int groupNumber = 1;
            for (int i = 0; i < groups.Count; ++i)
            {
                if (groups[i].GetItems().Count == 0)
                    continue;
                lastNotEmptyGroup = groups[i];
                string fullPath = Path.Combine(directory, string.Format(StringTable5.Lookup(-844173543), groupNumber));
                IStreamSource3 writer = new SvgWriter(lastNotEmptyGroup, _options, page);
                writer.Load(fullPath);
                ++groupNumber;
            }
        }

        /// performs list of svg string extraction
        private List<string> _DoExtract(List<SubPathGroup> groups, Page page)
        {
            SubPathGroup lastNotEmptyGroup = default;
            List<string> svgStringList = new List<string>();
            for (int i = 0; i < groups.Count; ++i)
            {
                // Empty groups produce no string, so the result can be shorter than groups and its
                // indexes need not match.
                if (groups[i].GetItems().Count == 0)
                    continue;
                lastNotEmptyGroup = groups[i];
                IStreamSource3 formatter = new SvgWriter(lastNotEmptyGroup, _options, page);
                svgStringList.Add(formatter.GetSourceName());
            }

            return svgStringList;
        }
        /// performs svg string extraxtion.
        private string _DoExtract(SubPathGroup group, Page page)
        {
            // Unlike the list overloads, this writes the group even when it has no items.
            IStreamSource3 writer = new SvgWriter(group, _options, page);
            return writer.GetSourceName();
        }

        /// <summary>
        /// Hands out increasing ids, starting at 0.
        /// </summary>
        private sealed class IdCounter
        {
            private int _current;

            public IdCounter()
            {
                // Starts below zero so the first NextId returns 0.
                _current = -1;
            }

            public int NextId()
            {
                _current++;
                return _current;
            }
        }
    }
}
