namespace DraneZo.Vector
{
    /// <summary>
    /// Represents the Svg extractor based on patter finding, vector graphics grouping etc.
    /// <br/> 
    /// Enables to serialize from <see cref="DraneZo.Vector.GraphicElement"/> collection or from Page.
    /// Use the <see cref="DraneZo.Vector.SvgExtractionOptions"/> to manage serialization entries.
    /// SVG extraction isn't lossless nor guaranteed to recreate the elements' original appearance.
    /// </summary>
    public class SvgExtractor
    {
        private readonly SvgExtractionOptions _options;
        private readonly SubPathGrouper _checker;
        /// <summary>
        /// Ids keep counting across calls on the same extractor, so a second extraction starts
        /// where the first stopped.
        /// </summary>
        private readonly IdCounter _incrementCounter;

        /// <summary>
        /// Default constructor
        /// </summary>
        public SvgExtractor()
        {
            _incrementCounter = new IdCounter();
            _options = new SvgExtractionOptions();
            _checker = new SubPathGrouper();
        }

        /// <summary>
        /// Checker constructor
        /// </summary>
        /// <param name="options">SVG extraction options</param>
        public SvgExtractor(SvgExtractionOptions options)
        {
            _incrementCounter = new IdCounter();
            // The options object is kept by reference; SetExtracting writes into the caller's
            // instance.
            _options = options;
            _checker = new SubPathGrouper();
        }

        /// <summary>
        /// Extracts filtered <see cref="GraphicsAbsorber"/> graphicsg elements and serialize them to single SVG object
        /// </summary>
        /// <param name="absorber">Graphics absorber</param>
        /// <param name="filter">Filter (can be null)</param>
        /// <param name="page">Page to extract from (on which are placed vector graphics elements)</param>
        /// <returns>Ready SVG file</returns>
        public string Extract(GraphicsAbsorber absorber, System.Predicate<GraphicElement> filter, Page page)
        {
            // The flag stays true for this options object after the call, including for later page
            // extractions.
            _options.SetExtracting(true);
            var elements = GetSubPathGroup(absorber, filter);

            return CreateSvg(elements, page);
        }

        /// <summary>
        /// Extracts filtered <see cref="GraphicsAbsorber"/> graphicsg elements and serialize them to single SVG object
        /// </summary>
        /// <param name="absorber">Graphics absorber</param>
        /// <param name="filter">Filter (can be null)</param>
        /// <param name="page">Page to extract from (on which are placed vector graphics elements)</param>
        /// <param name="svgFilePath">SVG file path to export to</param>
        public void Extract(GraphicsAbsorber absorber, System.Predicate<GraphicElement> filter, Page page, string svgFilePath)
        {
            _options.SetExtracting(true);
            var elements = GetSubPathGroup(absorber, filter);

            CreateSvg(elements, svgFilePath, page);
        }

        /// <summary>
        /// Extracts collection of <see cref="GraphicElement"/> to a ready svg picture
        /// </summary>
        /// <param name="elements">Elements collection</param>
        /// <param name="page">Page</param>
        /// <returns>SVG picture</returns>
        public string Extract(System.Collections.Generic.IEnumerable<GraphicElement> elements, Page page)
        {
            _options.SetExtracting(true);
            var group = GetSubPathGroup(elements);

            return CreateSvg(group, page);
        }

        /// <summary>
        /// Extracts collection of <see cref="GraphicElement"/> to export to svg file
        /// </summary>
        /// <param name="elements">Collection of elements</param>
        /// <param name="page">Page</param>
        /// <param name="svgFilePath">Svg file path to export to</param>
        public void Extract(System.Collections.Generic.IEnumerable<GraphicElement> elements, Page page, string svgFilePath)
        {
            _options.SetExtracting(true);
            var group = GetSubPathGroup(elements);

            CreateSvg(group, svgFilePath, page);
        }

        /// <summary>
        /// Extracts objects into <see cref="string"/> values of svg pictures with the specified options
        /// </summary>
        /// <param name="page">Extract target</param>
        /// <returns>List of string</returns>
        public System.Collections.Generic.List<string> Extract(Page page)
        {
            var groups = GetSubPathGroups(page);

            return CreateSvg(groups, page);
        }

        /// <summary>
        /// The returned groups include empty ones, while the strings do not, so the two lists line
        /// up only when no group is empty.
        /// </summary>
        internal System.Collections.Generic.List<string> ExtractWithGroups(Page page, out System.Collections.Generic.List<SubPathGroup> groups)
        {
            groups = GetSubPathGroups(page);

            return CreateSvg(groups, page);
        }

        /// <summary>
        /// Extracts and exports svg pictures to the directory
        /// </summary>
        /// <param name="page">Page to extract from</param>
        /// <param name="directory">Directory path</param>
        public void Extract(Page page, string directory)
        {
            var groups = GetSubPathGroups(page);
            CreateSvg(groups, directory, page);
        }


        //--------------------------------------------
        //-- Internal methods  ---
        //--------------------------------------------

        private SubPathGroup GetSubPathGroup(GraphicsAbsorber absorber, System.Predicate<GraphicElement> filter)
        {
            var filteredSubPaths = new System.Collections.Generic.List<IndexedElement>();

            int counter = 0;
            foreach (var subPath in absorber.Elements)
            {
                if (filter == null || filter(subPath))
                    filteredSubPaths.Add(new IndexedElement(counter, subPath));

                counter++;
            }

            // The group bounds cover only the elements that passed the filter.
            return new SubPathGroup(SubPathGrouper.GetBoundingRectangle(filteredSubPaths), filteredSubPaths);
        }

        /// <summary>
        /// Maps an element's rectangle into page space. The nearest parent's matrix is taken first
        /// and each outer parent's matrix is multiplied onto it; an element without a parent keeps
        /// its own rectangle.
        /// </summary>
        private Rectangle GetStrictRectangle(GraphicElement element)
        {
            var parent = element;
            var rectangle = parent.Rectangle;
            Matrix resultMatrix = null;

            while (parent.Parent != null)
            {
                var matrix = parent.Parent.Matrix;
                if (resultMatrix == null)
                    resultMatrix = matrix;
                else
                    resultMatrix = resultMatrix.Multiply(matrix);

                parent = parent.Parent;
            }


            if (resultMatrix != null)
                rectangle = resultMatrix.Transform(rectangle);

            return rectangle;
        }

        private SubPathGroup GetSubPathGroup(System.Collections.Generic.IEnumerable<GraphicElement> elements)
        {
            var filteredSubPaths = new System.Collections.Generic.List<IndexedElement>();

            foreach (var subPath in elements)
            {
                var subPathRectangle = GetStrictRectangle(subPath);

                // The precomputed rectangle is stored so grouping uses the parent-transformed
                // bounds.
                filteredSubPaths.Add(new IndexedElement(_incrementCounter.NextId(), subPath, subPathRectangle));
            }


            return new SubPathGroup(SubPathGrouper.GetBoundingRectangle(filteredSubPaths), filteredSubPaths);
        }

        /// <summary>
        /// With no area set every element passes. The strict check needs the whole rectangle inside
        /// the area at zero rotation; otherwise any overlap is enough.
        /// </summary>
        private bool ExtractionAreaCheck(GraphicElement element)
        {
            if (_options.ExtractionAreaBound == null)
                return true;

            if (_options.StrictExtractionAreaBoundCheck)
                return _options.ExtractionAreaBound.IsRotatedInside(element.Rectangle, 0d);

            return _options.ExtractionAreaBound.IsIntersect(element.Rectangle);
        }

        private System.Collections.Generic.List<SubPathGroup> GetSubPathGroups(Page page)
        {
            var absorber = new GraphicsAbsorber();
            absorber.Visit(page);

            var elements = absorber.Elements;
            var list = new System.Collections.Generic.List<IndexedElement>();

            foreach (var subPath in elements)
            {
                // An unpacked placement is replaced by its children, each checked against the area
                // on its own; the placement itself is not added.
                if (subPath is XFormPlacement && _options.UnpackPageContentXForm && _options.UnpackXFormPredicate((XFormPlacement)subPath))
                {
                    UnpackSubPath(list, (XFormPlacement)subPath);
                    continue;
                }

                if (ExtractionAreaCheck(subPath))
                    list.Add(new IndexedElement(_incrementCounter.NextId(), subPath));
            }

            System.Collections.Generic.List<SubPathGroup> groups = null;
            // The order of these tests matters. ExtractEverySubPathToSvg overrides everything.
            // With auto grouping off and strength 0, each element also gets its own group. Auto
            // grouping ignores GroupStrength. Strength 1 puts everything into one group.
            if (_options.ExtractEverySubPathToSvg || (!_options.AutoGrouping && StreamUtil.AreEqual(_options.GroupStrength, 0d)))
            {
                // Set the Sequential grouping option
                groups = new System.Collections.Generic.List<SubPathGroup>();
                foreach (var subPath in list) // Create a list with a single SubPath objects
                {
                    groups.Add(new SubPathGroup(subPath));
                }
            }
            else if (_options.AutoGrouping) // Use the Auto-Grouping option
            {
                groups = _checker.GroupByConnection(list);
            }
            else if (StreamUtil.AreEqual(_options.GroupStrength, 1d)) // Use the option for complete grouping
            {
                groups = new System.Collections.Generic.List<SubPathGroup>()
                {
                    new SubPathGroup(SubPathGrouper.GetBoundingRectangle(list), list)
                };
            }
            else // Group by set strength
                groups = _checker.GroupByStrength(list, _options.GroupStrength);


            return groups;
        }

        private void UnpackSubPath(System.Collections.Generic.List<IndexedElement> list, XFormPlacement placement)
        {
            // Get each subpath and add to the list
            foreach (var subPath in placement.Elements)
            {
                if (!ExtractionAreaCheck(subPath))
                    continue;

                // Get the bounding area
                var boundingRect = placement.Matrix.Transform(subPath.Rectangle);

                list.Add(new IndexedElement(_incrementCounter.NextId(), subPath, boundingRect));
            }
        }

        private void CreateSvg(SubPathGroup group, string filePath, Page page)
        {
            ISvgExporter exporter = new SvgExporter(group, _options, page);
            exporter.SetPath(filePath);
        }

        /// <summary>
        /// Empty groups are skipped without using up a number, so file names run
        /// SubPathGroup_1.svg, SubPathGroup_2.svg and so on, with no gaps.
        /// </summary>
        private void CreateSvg(System.Collections.Generic.List<SubPathGroup> groups, string directory, Page page)
        {
            SubPathGroup subPathGroup = null;

            int counter = 1;
            foreach (var group in groups)
            {
                subPathGroup = group;
                if (subPathGroup.GetElements().Count == 0)
                    continue;

                string path = System.IO.Path.Combine(directory, string.Format("SubPathGroup_{0}.svg", counter));

                ISvgExporter worker = new SvgExporter(subPathGroup, _options, page);
                worker.SetPath(path);
                counter++;
            }
        }

        /// <summary>
        /// Empty groups produce no string, so the result can be shorter than groups and its indices
        /// can shift against them.
        /// </summary>
        private System.Collections.Generic.List<string> CreateSvg(System.Collections.Generic.List<SubPathGroup> groups, Page page)
        {
            SubPathGroup subPathGroup = null;

            System.Collections.Generic.List<string> result = new System.Collections.Generic.List<string>();
            foreach (var group in groups)
            {
                subPathGroup = group;
                if (subPathGroup.GetElements().Count == 0)
                    continue;

                ISvgExporter worker = new SvgExporter(subPathGroup, _options, page);
                result.Add(worker.GetResult());
            }

            return result;
        }

        private string CreateSvg(SubPathGroup group, Page page)
        {
            ISvgExporter worker = new SvgExporter(group, _options, page);
            return worker.GetResult();
        }

        /// <summary>
        /// Starts at -1 so the first id handed out is 0.
        /// </summary>
        private sealed class IdCounter
        {
            private int _current;

            public IdCounter()
            {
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
