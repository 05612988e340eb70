/*
 * Turns graphic elements into SVG output, either as strings or as files. The Page overloads gather
 * elements with a GraphicsAbsorber, can unpack XForm placements into their children, filter the
 * elements by the extraction area, and split them into groups according to the options. The
 * absorber and element-list overloads always produce one group, after setting the options'
 * extracting flag. Each group is rendered by a new SvgRenderer, accessed through INamedSource2.
 * The id counter lives on the extractor, so ids keep increasing across calls on the same instance.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace DraneZo.Vector
{
    public class SvgExtractor
    {
        private readonly SvgExtractionOptions _options;
        private readonly ElementGrouper _grouper;
        private readonly IdGenerator _subPathCounter;

        public SvgExtractor()
        {
            _subPathCounter = new IdGenerator();
            _options = new SvgExtractionOptions();
            _grouper = new ElementGrouper();
        }

        public SvgExtractor(SvgExtractionOptions options)
        {
            _subPathCounter = new IdGenerator();
            // The caller's options object is kept, not copied, so Extract calls set its extracting
            // flag.
            _options = options;
            _grouper = new ElementGrouper();
        }

        public string Extract(GraphicsAbsorber absorber, Predicate<GraphicElement> filter, Page page)
        {
            _options.SetExtracting(true);
            return GetSvgString(CreateGroup(absorber, filter), page);
        }

        public void Extract(GraphicsAbsorber absorber, Predicate<GraphicElement> filter, Page page, string svgFilePath)
        {
            _options.SetExtracting(true);
            SaveSvg(CreateGroup(absorber, filter), svgFilePath, page);
        }

        public string Extract(IEnumerable<GraphicElement> elements, Page page)
        {
            _options.SetExtracting(true);
            return GetSvgString(CreateGroup(elements), page);
        }

        public void Extract(IEnumerable<GraphicElement> elements, Page page, string svgFilePath)
        {
            _options.SetExtracting(true);
            SaveSvg(CreateGroup(elements), svgFilePath, page);
        }

        public List<string> Extract(Page page)
        {
            List<SubPathGroup> groups = GetGroups(page);
            return GetSvgStrings(groups, page);
        }

        internal List<string> ExtractWithGroups(Page page, out List<SubPathGroup> groups)
        {
            groups = GetGroups(page);
            return GetSvgStrings(groups, page);
        }

        public void Extract(Page page, string directory)
        {
            List<SubPathGroup> groups = GetGroups(page);
            SaveSvgs(groups, directory, page);
        }

        /// <summary>
        /// Numbers only the elements that pass the filter, with a local counter starting at 0, and
        /// leaves their bounds to IndexedElement.
        /// </summary>
        private SubPathGroup CreateGroup(GraphicsAbsorber absorber, Predicate<GraphicElement> filter)
        {
            List<IndexedElement> subPathList = new List<IndexedElement>();
            int num = 0;

            foreach (var element in absorber.Elements)
            {
                if (filter(element))
                {
                    subPathList.Add(new IndexedElement(num++, element));
                }
            }

            return new SubPathGroup(ElementGrouper.dgzf(subPathList),
                subPathList);
        }

        /// <summary>
        /// Composes the matrices of every ancestor, starting with the direct parent, and transforms
        /// the element's own rectangle once. For an element in placement P1 inside P2, the result
        /// is P1.Matrix.Multiply(P2.Matrix) applied to its rectangle. Top-level elements keep their
        /// untransformed bound.
        /// </summary>
        private Rectangle GetTransformedBound(GraphicElement element)
        {
            GraphicElement e = element;
            var bound = e.Rectangle;
            Matrix matrix = null;
            while (e.Parent != null)
            {
                Matrix parentMatrix = e.Parent.Matrix;
                if (matrix == null)
                {
                    matrix = parentMatrix;
                }
                else
                {
                    matrix = matrix.Multiply(parentMatrix);
                }

                e = e.Parent;
            }

            if (matrix != null)
            {
                bound = matrix.Transform(bound);
            }

            return bound;
        }

        private SubPathGroup CreateGroup(IEnumerable<GraphicElement> elements)
        {
            List<IndexedElement> subPathList = new List<IndexedElement>();
            foreach (var element in elements)
            {
                Rectangle bound = GetTransformedBound(element);
                // Unlike the absorber path, these ids come from the shared counter, so a second
                // call on the same extractor continues numbering where the first stopped.
                subPathList.Add(new IndexedElement(_subPathCounter.NextId(), element, bound));
            }

            return new SubPathGroup(ElementGrouper.dgzf(subPathList),
                subPathList);
        }

        /// <summary>
        /// A strict check requires IsRotatedInside with angle 0. Otherwise any intersection with
        /// the area is enough.
        /// </summary>
        private bool IsInExtractionArea(GraphicElement element)
        {
            if (_options.ExtractionAreaBound == null)
            {
                return true;
            }

            if (_options.StrictExtractionAreaBoundCheck)
            {
                return _options.ExtractionAreaBound.IsRotatedInside(element.Rectangle, 0);
            }

            return _options.ExtractionAreaBound.IsIntersect(element.Rectangle);
        }

        private List<SubPathGroup> GetGroups(Page page)
        {
            GraphicsAbsorber absorber = new GraphicsAbsorber();
            absorber.Visit(page);
            GraphicElementCollection elements = absorber.Elements;
            List<IndexedElement> subPaths = new List<IndexedElement>();
            foreach (GraphicElement graphicElement in elements)
            {
                // A placement is unpacked only when UnpackPageContentXForm is on and the predicate
                // accepts it. An unpacked placement is not added itself. If either test fails, it
                // is treated like any other element.
                if (graphicElement is XFormPlacement && _options.UnpackPageContentXForm && _options.UnpackXFormPredicate((XFormPlacement)graphicElement))
                {
                    UnpackXForm((XFormPlacement) graphicElement, subPaths);
                    continue;
                }

                if (IsInExtractionArea(graphicElement))
                {
                    subPaths.Add(new IndexedElement(_subPathCounter.NextId(), graphicElement));
                }
            }

            List<SubPathGroup> groups = null;

            // The grouping choice, in order: one group per element when per-element extraction is
            // on, or when auto grouping is off and the fjcx check against 0 holds. Otherwise auto
            // grouping uses dgzb, the fjcx check against 1 gives one group holding everything, and
            // dgza is used for any other strength. With the defaults this reaches dgzb.
            if (_options.ExtractEverySubPathToSvg || (!_options.AutoGrouping && DoubleComparer.fjcx(_options.GroupStrength,0)))
            {
                groups = new List<SubPathGroup>();
                foreach (IndexedElement subPath in subPaths)
                {
                    groups.Add(new SubPathGroup(subPath));
                }
            }
            else if (_options.AutoGrouping)
            {
                groups = _grouper.dgzb(subPaths);
            }
            else if (DoubleComparer.fjcx(_options.GroupStrength,1))
            {
                groups = new List<SubPathGroup> {new SubPathGroup(ElementGrouper.dgzf(subPaths), subPaths)};
            }
            else
            {
                groups = _grouper.dgza(subPaths, _options.GroupStrength);
            }

            return groups;
        }

        /// <summary>
        /// Unpacks only one level: each child's rectangle is mapped through this placement's matrix
        /// alone, and each child is tested against the area with its untransformed rectangle.
        /// </summary>
        private void UnpackXForm(XFormPlacement xForm, List<IndexedElement> subPaths)
        {
            foreach (var element in xForm.Elements)
            {
                if (!IsInExtractionArea(element))
                    continue;
                Rectangle bound = xForm.Matrix.Transform(element.Rectangle);
                subPaths.Add(new IndexedElement(_subPathCounter.NextId(), element, bound));
            }
        }

        /// <summary>
        /// The renderer gets the group, options and page, and the target path is passed to it
        /// through SetSource.
        /// </summary>
        private void SaveSvg(SubPathGroup bound, string svgFilePath, Page page)
        {
            ((INamedSource2)new SvgRenderer(bound, _options, page)).SetSource(svgFilePath);
        }

        private void SaveSvgs(List<SubPathGroup> groups, string directory, Page page)
        {
            int num = 1;
            foreach (var group in groups)
            {
                // Empty groups are skipped without using up a number. Group sizes [2, 0, 1] give
                // subpath-1.svg and subpath-2.svg.
                if (group.GetIndexedElements().Count == 0)
                {
                    continue;
                }
                string svgFilePath = Path.Combine(directory, $"subpath-{num}.svg");

                ((INamedSource2)new SvgRenderer(group, _options, page)).SetSource(svgFilePath);
                num++;
            }
        }

        /// <summary>
        /// Only non-empty groups produce strings. So with ExtractWithGroups, an empty group makes
        /// the string list shorter than the group list, and the two lists no longer line up by
        /// index.
        /// </summary>
        private List<string> GetSvgStrings(List<SubPathGroup> groups, Page page)
        {
            List<string> svgStrs = new List<string>();
            foreach (var group in groups)
            {
                if (group.GetIndexedElements().Count == 0)
                {
                    continue;
                }

                INamedSource2 exemplar = new SvgRenderer(group, _options, page);
                svgStrs.Add(exemplar.GetName());
            }

            return svgStrs;
        }

        /// <summary>
        /// The string returned is the renderer's GetName result.
        /// </summary>
        private string GetSvgString(SubPathGroup bound, Page page)
        {
            return ((INamedSource2)new SvgRenderer(bound, _options, page)).GetName();
        }

        private sealed class IdGenerator
        {
            private int _current;

            public IdGenerator()
            {
                // Starting at -1 makes the first NextId return 0.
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
