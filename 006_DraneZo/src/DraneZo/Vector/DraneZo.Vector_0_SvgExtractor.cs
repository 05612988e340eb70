using System;
using System.Collections.Generic;
using System.IO;

namespace DraneZo.Vector
{
    /// <summary>
    ///     Represents the SVG extractor.
    /// </summary>
    public class SvgExtractor
    {
        /// <summary>
        /// This options object may be shared. The element-based Extract overloads switch its SVG
        /// extraction flag on and leave it on.
        /// </summary>
        private readonly SvgExtractionOptions _options;

        private readonly SubPathGrouper _grouper;

        /// <summary>
        /// The counter lives as long as the extractor, so ids keep rising across calls instead of
        /// restarting at 0.
        /// </summary>
        private readonly IdCounter _idCounter;

        /// <summary>
        ///     Initializes the new instance of <see cref="SvgExtractor" /> class.
        /// </summary>
        public SvgExtractor()
            : this(new SvgExtractionOptions())
        {
        }

        /// <summary>
        ///     Initializes the new instance of <see cref="SvgExtractor" /> class.
        /// </summary>
        public SvgExtractor(SvgExtractionOptions options)
        {
            _idCounter = new IdCounter();
            _options = options;
            _grouper = new SubPathGrouper();
        }

        /// <summary>
        ///     Extracts the graphics elements in the <see cref="Page" /> using <see cref="GraphicsAbsorber" /> to the SVG string.
        /// </summary>
        /// <remarks>
        ///     That method filters graphics element we got from graphics elements absorber using a specialized predicate.
        /// </remarks>
        /// <param name="absorber">
        ///     The graphics absorber.
        /// </param>
        /// <param name="filter">
        ///     The predicate to filter elements.
        /// </param>
        /// <param name="page">
        ///     The document page.
        /// </param>
        /// <returns>
        ///     The SVG content to string.
        /// </returns>
        public string Extract(GraphicsAbsorber absorber, Predicate<GraphicElement> filter, Page page)
        {
            _options.SetSvgExtraction(true);
            return GetSvgContent(CreateGroup(absorber, filter), page);
        }

        /// <summary>
        ///     Extracts the graphics elements in the <see cref="Page" /> using <see cref="GraphicsAbsorber" /> to the SVG
        ///     file(s).
        /// </summary>
        /// <remarks>
        ///     That method filters graphics element we got from graphics elements absorber using a specialized predicate.
        /// </remarks>
        /// <param name="absorber">
        ///     The graphics absorber.
        /// </param>
        /// <param name="filter">
        ///     The predicate to filter elements.
        /// </param>
        /// <param name="page">
        ///     The document page.
        /// </param>
        /// <param name="svgFilePath">The SVG file path.</param>
        public void Extract(GraphicsAbsorber absorber, Predicate<GraphicElement> filter, Page page, string svgFilePath)
        {
            _options.SetSvgExtraction(true);
            SaveToFile(CreateGroup(absorber, filter), svgFilePath, page);
        }

        /// <summary>
        ///     Extracts a collection of elements to an SVG string.
        /// </summary>
        /// <param name="elements">A collection of elements to extract.</param>
        /// <param name="page">A page which collection belong to.</param>
        /// <returns>The SVG content.</returns>
        public string Extract(IEnumerable<GraphicElement> elements, Page page)
        {
            _options.SetSvgExtraction(true);
            return GetSvgContent(CreateGroup(elements), page);
        }

        /// <summary>
        ///     Extracts a collection of elements to an SVG file.
        /// </summary>
        /// <param name="elements">A collection of elements to extract.</param>
        /// <param name="page">A page which collection belong to.</param>
        /// <param name="svgFilePath">An SVG file path.</param>
        public void Extract(IEnumerable<GraphicElement> elements, Page page, string svgFilePath)
        {
            _options.SetSvgExtraction(true);
            SaveToFile(CreateGroup(elements), svgFilePath, page);
        }

        /// <summary>
        ///     Extracts a page to SVG strings.
        /// </summary>
        /// <param name="page">The document page.</param>
        /// <returns>A list of extracted SVG contents.</returns>
        public List<string> Extract(Page page)
        {
            List<SubPathGroup> subPathGroups = GroupPageElements(page);
            return GetSvgContents(subPathGroups, page);
        }

        internal List<string> ExtractWithGroups(Page page, out List<SubPathGroup> paths)
        {
            paths = GroupPageElements(page);
            return GetSvgContents(paths, page);
        }

        /// <summary>
        ///     Extracts a page to an SVG files.
        /// </summary>
        /// <param name="page">The document page.</param>
        /// <param name="directory">The directory to save results to.</param>
        public void Extract(Page page, string directory)
        {
            List<SubPathGroup> subPathGroups = GroupPageElements(page);
            SaveToDirectory(subPathGroups, directory, page);
        }

        /// <summary>
        /// Elements keep their own rectangles. Unlike the enumerable overload, no parent matrices
        /// are applied here.
        /// </summary>
        private SubPathGroup CreateGroup(GraphicsAbsorber absorber, Predicate<GraphicElement> predicate)
        {
            List<IndexedElement> list = new List<IndexedElement>();
            int num = 0;
            foreach (GraphicElement element in absorber.Elements)
            {
                if (predicate(element))
                {
                    list.Add(new IndexedElement(num++, element));
                }
            }

            return new SubPathGroup(SubPathGrouper.GetBounds(list), list);
        }

        /// <summary>
        /// Multiplies the matrices of all enclosing placements, starting from the nearest, and maps
        /// the element's rectangle through the result. An element without a parent is returned with
        /// its rectangle unchanged.
        /// </summary>
        private Rectangle GetTransformedRectangle(GraphicElement element)
        {
            GraphicElement parent = element;
            Rectangle rect = parent.Rectangle;
            Matrix matrix = null;
            for (; parent.Parent != null; parent = parent.Parent)
            {
                Matrix matrix2 = parent.Parent.Matrix;
                if (matrix == null)
                {
                    matrix = matrix2;
                }
                else
                {
                    matrix = matrix.Multiply(matrix2);
                }
            }

            if (matrix != null)
            {
                rect = matrix.Transform(rect);
            }

            return rect;
        }

        /// <summary>
        /// Each element gets a fresh id and a rectangle expressed in the coordinates of its
        /// outermost placement.
        /// </summary>
        private SubPathGroup CreateGroup(IEnumerable<GraphicElement> elements)
        {
            List<IndexedElement> list = new List<IndexedElement>();
            foreach (GraphicElement element in elements)
            {
                Rectangle rectangle = GetTransformedRectangle(element);
                list.Add(new IndexedElement(_idCounter.Next(), element, rectangle));
            }

            return new SubPathGroup(SubPathGrouper.GetBounds(list), list);
        }

        private bool IsInExtractionArea(GraphicElement element)
        {
            if (_options.ExtractionAreaBound == null)
            {
                return true;
            }

            // Strict mode checks containment with zero tolerance, so an edge lying outside the
            // area by any amount excludes the element.
            if (_options.StrictExtractionAreaBoundCheck)
            {
                return _options.ExtractionAreaBound.ContainsRectangle(element.Rectangle, 0.0);
            }

            return _options.ExtractionAreaBound.IsIntersect(element.Rectangle);
        }

        private List<SubPathGroup> GroupPageElements(Page page)
        {
            List<IndexedElement> list = new List<IndexedElement>();
            GraphicsAbsorber graphicsAbsorber = new GraphicsAbsorber();
            graphicsAbsorber.Visit(page);
            GraphicElementCollection elements = graphicsAbsorber.Elements;
            foreach (GraphicElement item in elements)
            {
                // A form is unpacked only when both the option and the predicate agree. In that
                // case its inner elements are filtered one by one, and the form's own rectangle is
                // not checked.
                if (item is XFormPlacement && _options.UnpackPageContentXForm && _options.UnpackXFormPredicate((XFormPlacement)item))
                {
                    UnpackXForm(list, (XFormPlacement)item);
                }
                else if (IsInExtractionArea(item))
                {
                    list.Add(new IndexedElement(_idCounter.Next(), item));
                }
            }

            List<SubPathGroup> list2 = null;
            // Precedence is fixed: per-element output wins, then automatic grouping, then strength
            // 1 as a single group, then strength-based grouping. Strength 0 with AutoGrouping on
            // still goes to automatic grouping.
            if (_options.ExtractEverySubPathToSvg || (!_options.AutoGrouping && StreamUtility.AreEqual(_options.GroupStrength, 0.0)))
            {
                list2 = new List<SubPathGroup>();
                foreach (IndexedElement item2 in list)
                {
                    list2.Add(new SubPathGroup(item2));
                }
            }
            else if (_options.AutoGrouping)
            {
                list2 = _grouper.GroupAutomatically(list);
            }
            else if (StreamUtility.AreEqual(_options.GroupStrength, 1.0))
            {
                // A strength of 1 puts every collected element into one group, bounded by their
                // combined rectangle.
                list2 = new List<SubPathGroup> { new SubPathGroup(SubPathGrouper.GetBounds(list), list) };
            }
            else
            {
                list2 = _grouper.Group(list, _options.GroupStrength);
            }

            return list2;
        }

        private void UnpackXForm(List<IndexedElement> elements, XFormPlacement xform)
        {
            foreach (GraphicElement element in xform.Elements)
            {
                if (!IsInExtractionArea(element))
                {
                    continue;
                }

                // Inner rectangles are mapped through the form's matrix, so they share coordinates
                // with the elements taken directly from the page.
                Rectangle rect = xform.Matrix.Transform(element.Rectangle);
                elements.Add(new IndexedElement(_idCounter.Next(), element, rect));
            }
        }

        private void SaveToFile(SubPathGroup elements, string path, Page page)
        {
            ITextSource3 writer = new SvgWriter(elements, _options, page);
            writer.SetContent(path);
        }

        private void SaveToDirectory(List<SubPathGroup> elements, string directory, Page page)
        {
            // File numbers start at 1 and advance only when a file is written, so skipped empty
            // groups leave no gaps in the numbering.
            int num = 1;
            foreach (SubPathGroup element in elements)
            {
                if (element.GetElements().Count == 0)
                {
                    continue;
                }

                string text = Path.Combine(directory, string.Format(StringTable.Get(-292746389), num));
                ITextSource3 writer = new SvgWriter(element, _options, page);
                writer.SetContent(text);
                num++;
            }
        }

        private List<string> GetSvgContents(List<SubPathGroup> subPathGroups, Page page)
        {
            List<string> list = new List<string>();
            foreach (SubPathGroup subPathGroup in subPathGroups)
            {
                // Empty groups yield no string, so the returned list can be shorter than the group
                // list.
                if (subPathGroup.GetElements().Count == 0)
                {
                    continue;
                }

                ITextSource3 writer = new SvgWriter(subPathGroup, _options, page);
                list.Add(writer.GetContent());
            }

            return list;
        }

        private string GetSvgContent(SubPathGroup subPathGroup, Page page)
        {
            ITextSource3 writer = new SvgWriter(subPathGroup, _options, page);
            return writer.GetContent();
        }

        /// <summary>
        /// Produces ids 0, 1, 2 and so on. The first call to Next returns 0 because the counter
        /// starts at -1.
        /// </summary>
        private sealed class IdCounter
        {
            private int _current;

            public IdCounter()
            {
                _current = -1;
            }

            public int Next()
            {
                _current++;
                return _current;
            }
        }
    }
}
