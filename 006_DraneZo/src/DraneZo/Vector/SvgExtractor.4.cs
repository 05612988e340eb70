/*
 * Turns graphic elements into SVG text or files by packing them into SubPathGroup instances and
 * handing each group, with the options and page, to SvgDocumentWriter. The overloads that take
 * elements build one group from those elements, either filtered from an absorber or with
 * rectangles mapped through parent placements, and set the options' extracting flag first. The
 * page overloads absorb the page, unpack chosen XForm placements, keep elements inside the
 * extraction area, and split them into groups according to the grouping options. One IdCounter
 * numbers entries across every call on the same extractor.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace DraneZo.Vector
{
    /// <summary>
    /// Extract graphic elements to SVG format.
    /// </summary>
    public class SvgExtractor
    {
        private readonly SvgExtractionOptions _options;
        private readonly SubPathGrouper _svgGrouping;

        /// <summary>
        /// The counter starts at -1, so the first Next returns 0.
        /// </summary>
        private sealed class IdCounter
        {
            private int _counter;

            public IdCounter()
            {
                _counter = -1;
            }

            public int Next()
            {
                _counter++;
                return _counter;
            }
        }

        /// <summary>
        /// This counter is never reset, so entry indices keep rising across successive calls on the
        /// same extractor.
        /// </summary>
        private readonly IdCounter _firstPoint;

        /// <summary>
        /// Default SVG exporter.
        /// </summary>
        public SvgExtractor()
        {
            _firstPoint = new IdCounter();
            _options = new SvgExtractionOptions();
            _svgGrouping = new SubPathGrouper();
        }

        /// <summary>
        /// SVG exporter with provided options.
        /// </summary>
        /// <param name="options">SVG extraction options.</param>
        public SvgExtractor(SvgExtractionOptions options)
        {
            _firstPoint = new IdCounter();
            _options = options;
            _svgGrouping = new SubPathGrouper();
        }

        /// <summary>
        /// Extracts paths to SVG.
        /// </summary>
        /// <param name="absorber">GraphicsAbsorber.</param>
        /// <param name="filter">Paths filter.</param>
        /// <param name="page">Target page.</param>
        /// <returns>SVG string.</returns>
        public string Extract(GraphicsAbsorber absorber, Predicate<GraphicElement> filter, Page page)
        {
            // The flag is set on the options object, which may be the caller's own, and stays set
            // after the call; the page-wide overloads never set it.
            _options.SetExtracting(true);
            return Extract(CreateGroup(absorber, filter), page);
        }

        /// <summary>
        /// Extracts paths to SVG and saves it to file.
        /// </summary>
        /// <param name="absorber">GraphicsAbsorber.</param>
        /// <param name="filter">Paths filter.</param>
        /// <param name="page">Target page.</param>
        /// <param name="svgFilePath">SVG output file path.</param>
        public void Extract(GraphicsAbsorber absorber, Predicate<GraphicElement> filter, Page page, string svgFilePath)
        {
            _options.SetExtracting(true);
            SaveGroup(CreateGroup(absorber, filter), svgFilePath, page);
        }

        /// <summary>
        /// Extracts paths to SVG.
        /// </summary>
        /// <param name="elements">Graphics elements to extract.</param>
        /// <param name="page">Target page.</param>
        /// <returns>SVG string.</returns>
        public string Extract(IEnumerable<GraphicElement> elements, Page page)
        {
            _options.SetExtracting(true);
            return Extract(CreateGroup(elements), page);
        }

        /// <summary>
        /// Extracts paths to SVG and saves it to file.
        /// </summary>
        /// <param name="elements">Graphics elements to extract.</param>
        /// <param name="page">Target page.</param>
        /// <param name="svgFilePath">SVG output file path.</param>
        public void Extract(IEnumerable<GraphicElement> elements, Page page, string svgFilePath)
        {
            _options.SetExtracting(true);
            SaveGroup(CreateGroup(elements), svgFilePath, page);
        }

        /// <summary>
        /// Extracts vector graphics from page to list of SVG strings.
        /// </summary>
        /// <param name="page">Page.</param>
        /// <returns>List of SVG images.</returns>
        public List<string> Extract(Page page)
        {
            var paths = CollectGroups(page);
            return ToSvgStrings(paths, page);
        }

        /// <summary>
        /// Extracts vector graphics from page to list of SVG strings and creates list of SubPaths.
        /// </summary>
        /// <param name="page">Page.</param>
        /// <param name="paths">List of SubPaths.</param>
        /// <returns>List of SVG images.</returns>
        internal List<string> ExtractWithGroups(Page page, out List<SubPathGroup> paths)
        {
            paths = CollectGroups(page);
            return ToSvgStrings(paths, page);
        }

        /// <summary>
        /// Extracts vector graphics from page to SVG files.
        /// </summary>
        /// <param name="page">Page.</param>
        /// <param name="directory">Output directory.</param>
        public void Extract(Page page, string directory)
        {
            var paths = CollectGroups(page);
            SaveGroups(paths, directory, page);
        }

        /// <summary>
        /// Only elements that pass the filter are kept, and they are numbered from 0 on each call
        /// rather than from the shared counter.
        /// </summary>
        private SubPathGroup CreateGroup(GraphicsAbsorber absorber, Predicate<GraphicElement> filter)
        {
            var collection = new List<SubPathGroup.ElementEntry>();
            int idx = 0;
            foreach (var element in absorber.Elements) 
            {
                if (filter(element)) 
                {
                    collection.Add(new SubPathGroup.ElementEntry(idx++, element));
                }
            }

            return new SubPathGroup(SubPathGrouper.CalculateBounds(collection), collection);
        }

        /// <summary>
        /// Multiplies the matrices of the parent chain from the innermost placement outward and
        /// then transforms the rectangle once. For an element in P1 nested inside P2 the matrix is
        /// P1.Multiply(P2); an element with no parent keeps its own rectangle.
        /// </summary>
        private Rectangle GetTransformedRectangle(GraphicElement element) 
        {
            var parent = element.Parent;

            var rect = element.Rectangle;
            Matrix aggregatedGifmageMatrix = null;

            while (parent != null) {
                var xform = parent.Matrix;

                if (aggregatedGifmageMatrix == null)
                {
                    // The first placement's matrix is used as it is, so no identity matrix is
                    // needed as a starting value.
                    aggregatedGifmageMatrix = xform;
                }
                else
                {
                    aggregatedGifmageMatrix = aggregatedGifmageMatrix.Multiply(xform);
                }

                parent = parent.Parent;
            }

            if (aggregatedGifmageMatrix != null)
            {
                rect = aggregatedGifmageMatrix.Transform(rect);
            }

            return rect;
        }

        private SubPathGroup CreateGroup(IEnumerable<GraphicElement> absorber)
        {
            var collection = new List<SubPathGroup.ElementEntry>();
            foreach (var e in absorber) {
                var rect = GetTransformedRectangle(e);
                collection.Add(new SubPathGroup.ElementEntry(_firstPoint.Next(), e, rect));
            }

            return new SubPathGroup(SubPathGrouper.CalculateBounds(collection), collection);
        }


        /// <summary>
        /// A null bound accepts every element; strict checking requires full containment via
        /// ContainsRotated with 0, and otherwise any intersection is enough.
        /// </summary>
        private bool IsInExtractionArea(GraphicElement element)
        {
            if (_options.ExtractionAreaBound == null)
            {
                return true;
            }

            if (_options.StrictExtractionAreaBoundCheck)
            {
                return _options.ExtractionAreaBound.ContainsRotated(element.Rectangle, 0);
            }

            return _options.ExtractionAreaBound.IsIntersect(element.Rectangle);
        }

        private List<SubPathGroup> CollectGroups(Page page)
        {
            var absorber = new GraphicsAbsorber();
            absorber.Visit(page);

            var col = absorber.Elements;
            var lstInPath = new List<SubPathGroup.ElementEntry>();
            foreach (var element in col)
            {
                // Unpacking requires all three conditions; a placement that is unpacked is not
                // added itself, and each of its child elements goes through the area check
                // instead.
                if (element is XFormPlacement && _options.UnpackPageContentXForm && _options.UnpackXFormPredicate((XFormPlacement)element))
                {
                    AddXFormElements(lstInPath, (XFormPlacement)element);
                    continue;
                }

                if (IsInExtractionArea(element))
                {
                    lstInPath.Add(new SubPathGroup.ElementEntry(_firstPoint.Next(), element));
                }
            }

            List<SubPathGroup> result = null;
            // Each entry gets its own group when every subpath is to be split out, or when
            // auto-grouping is off and strength is 0. Otherwise auto-grouping wins, then strength
            // 1 puts all entries in one group, and any other strength, such as 0.8 with
            // auto-grouping off, is passed to the grouper.
            if (_options.ExtractEverySubPathToSvg || (!_options.AutoGrouping && DoubleComparer.IsEquals(_options.GroupStrength, 0.0)))
            {
                result = new List<SubPathGroup>();
                foreach (var entry in lstInPath)
                {
                    result.Add(new SubPathGroup(entry));
                }
            }
            else if (_options.AutoGrouping)
            {
                result = _svgGrouping.Group(lstInPath);
            }
            else if (DoubleComparer.IsEquals(_options.GroupStrength, 1.0)) 
            {
                result = new List<SubPathGroup>() { new SubPathGroup(SubPathGrouper.CalculateBounds(lstInPath), lstInPath) };
            }
            else
            {
                result = _svgGrouping.Group(lstInPath, _options.GroupStrength);
            }

            return result;
        }

        private void AddXFormElements(List<SubPathGroup.ElementEntry> lstInPath, XFormPlacement xForm)
        {
            foreach (var element in xForm.Elements)
            {
                if (!IsInExtractionArea(element))
                    continue;

                // A child's rectangle is mapped through this placement's matrix only, not through
                // any further parents.
                var rect = xForm.Matrix.Transform(element.Rectangle);
                lstInPath.Add(new SubPathGroup.ElementEntry(_firstPoint.Next(), element, rect));
            }
        }

        private void SaveGroup(SubPathGroup group, string path, Page page)
        {
            ((IContentLoader)new SvgDocumentWriter(group, _options, page)).Load(path);
        }

        private void SaveGroups(List<SubPathGroup> paths, string directory, Page page)
        {
            // Numbering starts at 1 and advances only for groups that are written, so groups of
            // sizes 3, 0 and 2 become page_1.svg and page_2.svg.
            int i = 1;
            foreach (var prv in paths)
            {
                if (prv.GetElements().Count == 0)
                    continue;

                var path = Path.Combine(directory, string.Format("page_{0}.svg", i));
                ((IContentLoader)new SvgDocumentWriter(prv, _options, page)).Load(path);
                i++;
            }
        }

        private List<string> ToSvgStrings(List<SubPathGroup> paths, Page page)
        {
            SubPathGroup lastGroup;

            var result = new List<string>();
            foreach (var group in paths)
            {
                // Empty groups produce no string, so the result can be shorter than the group list
                // that ExtractWithGroups returns, and their indices need not line up.
                if (group.GetElements().Count == 0)
                    continue;

                lastGroup = group;
                IContentLoader svg = new SvgDocumentWriter(lastGroup, _options, page);

                result.Add(svg.GetText());
            }

            return result;
        }

        /// <summary>
        /// Renders one group to SVG text without writing a file.
        /// </summary>
        private string Extract(SubPathGroup group, Page page)
        {
            return ((IContentLoader)new SvgDocumentWriter(group, _options, page)).GetText();
        }
    }
}
