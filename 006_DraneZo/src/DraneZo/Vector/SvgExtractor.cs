using System;
using System.Collections.Generic;
using System.IO;

namespace DraneZo.Vector
{
    /// <summary>
    /// Provides methods to export PDF graphic elements into SVG files
    /// 
    /// </summary>
    public class SvgExtractor
    {

        private readonly SvgExtractionOptions _options;
        private readonly SubPathSplitter _groupClusterizer;
        /// <summary>
        /// Counts across every call on this extractor, so indexes keep rising between extractions
        /// and are never reset.
        /// </summary>
        readonly SequenceCounter _indexer;

        /// <summary>
        /// Initialize new instance of <see cref="SvgExtractor"/> class with <see cref="SvgExtractionOptions"/>
        /// set by default.
        /// </summary>
        public SvgExtractor()
        {
            _indexer = new SequenceCounter();
            _options = new SvgExtractionOptions();
            _groupClusterizer = new SubPathSplitter();
        }

        /// <summary>
        /// Initialize new instance of <see cref="SvgExtractor"/> class with defined <see cref="SvgExtractionOptions"/>.
        /// </summary>
        /// <param name="options">Options of extraction</param>
        public SvgExtractor(SvgExtractionOptions options)
        {
            _indexer = new SequenceCounter();
            _options = options;
            _groupClusterizer = new SubPathSplitter();
        }

        /// <summary>
        /// Extract single <see cref="GraphicElement"/>, which is in <see cref="GraphicsAbsorber"/> node tree and is suits for
        /// the predicate <paramref name="filter"/> to SVG.
        /// </summary>
        /// <param name="absorber">Object holding graphics</param>
        /// <param name="filter">Filter predicate for elements</param>
        /// <param name="page">Current page</param>
        public string Extract(GraphicsAbsorber absorber, Predicate<GraphicElement> filter, Page page)
        {
            _options.SetExtracting(true);

            // Elements from the absorber are filtered and joined into a single group before
            // export.
            string extracted = Extract(CreateGroupFromGraphicsAbsorber(absorber, filter), page);

            return extracted;
        }

        /// <summary>
        /// Extract single <see cref="GraphicElement"/>, which is in <see cref="GraphicsAbsorber"/> node tree and is suites for
        /// the predicate <paramref name="filter"/> to SVG by writing it in file.
        /// </summary>
        /// <param name="absorber">Object holding graphics</param>
        /// <param name="filter">Filter predicate for elements</param>
        /// <param name="page">Current page</param>
        /// <param name="svgFilePath">Path to file, where SVG will be written.</param>
        public void Extract(GraphicsAbsorber absorber, Predicate<GraphicElement> filter, Page page, string svgFilePath)
        {
            _options.SetExtracting(true);
            Extract(CreateGroupFromGraphicsAbsorber(absorber, filter), svgFilePath, page);
        }

        /// <summary>
        /// Extract single <see cref="GraphicElement"/>, which is holded by <paramref name="elements"/>
        /// </summary>
        /// <param name="elements">Elements to extract</param>
        /// <param name="page">Current page</param>
        public string Extract(IEnumerable<GraphicElement> elements, Page page)
        {
            _options.SetExtracting(true);

            string extracted = Extract(CreateGroupFromGraphicsEnumerable(elements), page);

            return extracted;
        }

        /// <summary>
        /// Extract single <see cref="GraphicElement"/>, which is holded by <paramref name="elements"/>
        /// by writing it in file.
        /// </summary>
        /// <param name="elements">Elements to extract</param>
        /// <param name="page">Current page</param>
        /// <param name="svgFilePath">Path to file, where SVG will be written.</param>
        public void Extract(IEnumerable<GraphicElement> elements, Page page, string svgFilePath)
        {
            _options.SetExtracting(true);

            Extract(CreateGroupFromGraphicsEnumerable(elements), svgFilePath, page);
        }

        /// <summary>
        /// Extract every path from page to svg via <see cref="SvgExtractionOptions"/> provided to constructor.
        /// </summary>
        /// <param name="page">Page of the PDF document.</param>
        public List<string> Extract(Page page)
        {
            List<SubPathGroup> pathesAsElements = CreateGroupFromPage(page);

            return Extract(pathesAsElements, page);
        }

        /// <summary>
        /// Like the page overload, but also returns the groups so callers can match each SVG text
        /// to its group.
        /// </summary>
        internal List<string> ExtractWithGroups(Page page, out List<SubPathGroup> pathesAsElements)
        {
            pathesAsElements = CreateGroupFromPage(page);

            return Extract(pathesAsElements, page);
        }

        /// <summary>
        /// Extract every path from page and writes it into specified directory. 
        /// </summary>
        /// <param name="page">Page of the PDF document</param>
        /// <param name="directory">Directory, where to write extracted svg.</param>
        public void Extract(Page page, string directory)
        {
            List<SubPathGroup> pathesAsElements = CreateGroupFromPage(page);

            Extract(pathesAsElements, directory, page);
        }

        /// <summary>
        /// Matching elements are numbered in absorber order, so sorting keeps that order.
        /// </summary>
        private SubPathGroup CreateGroupFromGraphicsAbsorber(GraphicsAbsorber absorber, Predicate<GraphicElement> filter)
        {
            var elements = new List<OrderedElement>();
            int index = 0;
            foreach (var element in absorber.Elements)
            {
                if (filter.Invoke(element))
                {
                    elements.Add(new OrderedElement(index++, element));
                }
            }

            return new SubPathGroup(SubPathSplitter.GetBounds(elements), elements);
        }

        /// <summary>
        /// Parent matrices are multiplied from the nearest parent outward, so a nested element's
        /// rectangle ends up in page space.
        /// </summary>
        private Rectangle GetRectWithRotateInfo(GraphicElement elem)
        {
            GraphicElement currentElem = elem;

            Rectangle rect = currentElem.Rectangle;

            Matrix matrix = null;
            while (currentElem.Parent != null)
            {
                var transformation = currentElem.Parent.Matrix;
                if (matrix == null)
                {
                    matrix = transformation;
                }
                else
                {
                    matrix = matrix.Multiply(transformation);
                }
                currentElem = currentElem.Parent;
            }

            if (matrix != null)
            {
                rect = matrix.Transform(rect);
            }

            return rect;
        }

        /// <summary>
        /// Elements are indexed in the order given, and each rectangle is moved into page space
        /// before grouping.
        /// </summary>
        private SubPathGroup CreateGroupFromGraphicsEnumerable(IEnumerable<GraphicElement> elements)
        {
            GraphicElement tempGraphicElement = null;
            var coloredElements = new List<OrderedElement>();

            foreach (GraphicElement element in elements)
            {
                tempGraphicElement = element;
                Rectangle tempRectangle = GetRectWithRotateInfo(tempGraphicElement);
                coloredElements.Add(new OrderedElement(_indexer.Next(), tempGraphicElement, tempRectangle));
            }
            return new SubPathGroup(SubPathSplitter.GetBounds(coloredElements), coloredElements);
        }

        /// <summary>
        /// Uses the element's own rectangle, so for a form child this is its rectangle before the
        /// form matrix is applied.
        /// </summary>
        private bool CheckLimits(GraphicElement element)
        {
            if (_options.ExtractionAreaBound == null)
                return true;

            if (_options.StrictExtractionAreaBoundCheck)
                return _options.ExtractionAreaBound.IsContain(element.Rectangle, 0.0);
            else
            {
                return _options.ExtractionAreaBound.IsIntersect(element.Rectangle);
            }
        }

        private List<SubPathGroup> CreateGroupFromPage(Page page)
        {
            var absorber = new GraphicsAbsorber();
            absorber.Visit(page);

            GraphicElementCollection elements = absorber.Elements;

            List<OrderedElement> visited = new List<OrderedElement>();
            foreach (GraphicElement element in elements)
            {
                // A form placement is replaced by its children only when unpacking is on and the
                // predicate accepts it; otherwise it is checked and kept whole.
                if (element is XFormPlacement && _options.UnpackPageContentXForm && _options.UnpackXFormPredicate((XFormPlacement)element))
                {
                    FillVisitedWithXFormChildren(visited, (XFormPlacement)element);
                }
                else
                {
                    if (CheckLimits(element))
                        visited.Add(new OrderedElement(_indexer.Next(), element));
                }
            }

            List<SubPathGroup> groups = null;
            // Order matters: one file per element wins over every other option, auto grouping
            // comes next, and strength 1 is tested only with auto grouping off.
            if (_options.ExtractEverySubPathToSvg || (!_options.AutoGrouping && CommonHelpers.IsWithinEpsilon(_options.GroupStrength, 0)))
            {
                groups = new List<SubPathGroup>();
                foreach (var item in visited)
                {
                    groups.Add(new SubPathGroup(item));
                }
            }
            else if (_options.AutoGrouping)
            {
                groups = _groupClusterizer.GetPrimaryGroups(visited);

            }
            else if (CommonHelpers.IsWithinEpsilon(_options.GroupStrength, 1))
            {
                List<SubPathGroup> subpathes = new List<SubPathGroup>();
                subpathes.Add(new SubPathGroup(SubPathSplitter.GetBounds(visited), visited));
                // One group with every element; its bounds cover them all.
                return subpathes;
            }
            else
            {
                groups = _groupClusterizer.SplitAtRatio(visited, _options.GroupStrength);
            }

            return groups;
        }

        /// <summary>
        /// Only direct children are added, moved into page space with this form's matrix; forms
        /// nested inside it stay packed.
        /// </summary>
        private void FillVisitedWithXFormChildren(List<OrderedElement> visited, XFormPlacement xform)
        {
            foreach (GraphicElement element in xform.Elements)
            {
                if (!CheckLimits(element))
                    continue;
                Rectangle transformedRect = xform.Matrix.Transform(element.Rectangle);
                visited.Add(new OrderedElement(_indexer.Next(), element, transformedRect));
            }
        }

        private void Extract(SubPathGroup pathGroup, string svgFilePath, Page page)
        {
            ((IPayloadSource2)new VectorPageExporter(pathGroup, _options, page)).LoadText(svgFilePath);
        }

        /// <summary>
        /// Files are named 1.svg, 2.svg and so on; empty groups are skipped without using a number,
        /// so the names have no gaps.
        /// </summary>
        private void Extract(List<SubPathGroup> pathesAsElements, string directory, Page page)
        {
            int index = 1;
            foreach (var pathGroup in pathesAsElements)
            {
                if (pathGroup.GetElements().Count == 0)
                    continue;
                string nextSvgPath = Path.Combine(directory, string.Format("{0}.svg", index));
                ((IPayloadSource2)new VectorPageExporter(pathGroup, _options, page)).LoadText(nextSvgPath);
                index++;
            }
        }

        /// <summary>
        /// Empty groups produce no text, so the list can be shorter than the group list.
        /// </summary>
        private List<string> Extract(List<SubPathGroup> pathesAsElements, Page page)
        {
            List<string> svgColection = new List<string>();
            foreach (SubPathGroup pathGroup in pathesAsElements)
            {
                if (pathGroup.GetElements().Count == 0)
                    continue;
                IPayloadSource2 builder = new VectorPageExporter(pathGroup, _options, page);
                svgColection.Add(builder.GetText());
            }

            return svgColection;
        }

        private string Extract(SubPathGroup pathGroup, Page page)
        {
            string svgText = ((IPayloadSource2)new VectorPageExporter(pathGroup, _options, page)).GetText();

            return svgText;
        }

        private sealed class SequenceCounter
        {
            private int _current;
            public SequenceCounter()
            {
                // Starts at -1 so the first Next returns 0.
                _current = -1;
            }
            public int Next()
            {
                ++_current;
                return _current;
            }
        }
    }
}
