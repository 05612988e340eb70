/*
 * Turns graphic elements into SVG, returned as strings or written to files, with one SvgWriter per
 * group. The element and absorber overloads put every chosen item into a single group. The page
 * overloads run CollectGroups instead: it absorbs the page, can unpack XForms, and drops items
 * outside the extraction area. It then splits or merges the items as the options say. Item ids
 * come from one IdGenerator per extractor, so they keep rising across calls on the same instance.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace DraneZo.Vector
{
    public class SvgExtractor
    {
        private readonly SvgExtractionOptions options;
        private readonly SubPathGrouper grouper;
        private readonly IdGenerator idGenerator;
        public SvgExtractor()
        {
            idGenerator = new IdGenerator();
            this.options = new SvgExtractionOptions();
            grouper = new SubPathGrouper();
        }

        public SvgExtractor(SvgExtractionOptions options)
        {
            idGenerator = new IdGenerator();
            // The caller's options object is kept, not copied, so SetExtracting below changes it
            // for the caller too.
            this.options = options;
            grouper = new SubPathGrouper();
        }

        public string Extract(GraphicsAbsorber absorber, Predicate<GraphicElement> filter, Page page)
        {
            // Only the absorber and element overloads set the extracting flag; the page overloads
            // leave it as it is.
            options.SetExtracting(true);
            return CreateSvgString(CreateGroup(absorber, filter), page);
        }

        public void Extract(GraphicsAbsorber absorber, Predicate<GraphicElement> filter, Page page, string svgFilePath)
        {
            options.SetExtracting(true);
            WriteSvgFile(CreateGroup(absorber, filter), svgFilePath, page);
        }

        public string Extract(IEnumerable<GraphicElement> elements, Page page)
        {
            options.SetExtracting(true);
            return CreateSvgString(CreateGroup(elements), page);
        }

        public void Extract(IEnumerable<GraphicElement> elements, Page page, string svgFilePath)
        {
            options.SetExtracting(true);
            WriteSvgFile(CreateGroup(elements), svgFilePath, page);
        }

        public List<string> Extract(Page page)
        {
            var svgGroups = CollectGroups(page);
            return CreateSvgStrings(svgGroups, page);
        }

        /// <summary>
        /// The out list keeps empty groups while the returned strings skip them, so the two lists
        /// need not line up by index.
        /// </summary>
        internal List<string> ExtractWithGroups(Page page, out List<SubPathGroup> svgGroups)
        {
            svgGroups = CollectGroups(page);
            var svgs = CreateSvgStrings(svgGroups, page);
            return svgs;
        }

        public void Extract(Page page, string directory)
        {
            var svgGroups = CollectGroups(page);
            WriteSvgFiles(svgGroups, directory, page);
        }

        private SubPathGroup CreateGroup(GraphicsAbsorber absorber, Predicate<GraphicElement> filter)
        {
            // Ids here come from this local counter, not idGenerator, and count only kept items:
            // with five elements of which the second is rejected, the kept ones get 0, 1, 2, 3.
            var elements = new List<SubPathItem>();
            var index = 0;
            foreach (var graphicElement in absorber.Elements)
            {
                if (filter(graphicElement))
                {
                    elements.Add(new SubPathItem(index++, graphicElement));
                }
            }

            return new SubPathGroup(SubPathGrouper.axqy(elements), elements);
        }

        /// <summary>
        /// Walks up the Parent chain, starting from the first parent's matrix and multiplying each
        /// further ancestor's onto it, so inside XForm A inside XForm B the bound is mapped by
        /// A.Multiply(B); with no parent the element's own Rectangle is returned.
        /// </summary>
        private Rectangle GetTransformedBound(GraphicElement element)
        {
            var temp = element;
            var bound = temp.Rectangle;
            Matrix transformMatrix = null;
            while (temp.Parent != null)
            {
                var curTransformMatrix = temp.Parent.Matrix;
                if (transformMatrix == null)
                {
                    transformMatrix = curTransformMatrix;
                }
                else
                {
                    transformMatrix = transformMatrix.Multiply(curTransformMatrix);
                }

                temp = temp.Parent;
            }

            if (transformMatrix != null)
            {
                bound = transformMatrix.Transform(bound);
            }

            return bound;
        }

        private SubPathGroup CreateGroup(IEnumerable<GraphicElement> enumerable)
        {
            var elements = new List<SubPathItem>();
            foreach (var graphicElement in enumerable)
            {
                var element = graphicElement;
                var bound = GetTransformedBound(element);
                elements.Add(new SubPathItem(idGenerator.Next(), element, bound));
            }

            return new SubPathGroup(SubPathGrouper.axqy(elements), elements);
        }

        /// <summary>
        /// A null area lets everything through; otherwise the non-strict check needs only overlap
        /// and the strict one uses ContainsRotated with 0, both on the element's untransformed
        /// Rectangle.
        /// </summary>
        private bool IsInExtractionArea(GraphicElement element)
        {
            if (options.ExtractionAreaBound == null)
            {
                return true;
            }

            if (!options.StrictExtractionAreaBoundCheck)
            {
                return options.ExtractionAreaBound.IsIntersect(element.Rectangle);
            }
            return options.ExtractionAreaBound.ContainsRotated(element.Rectangle, 0);
        }

        private List<SubPathGroup> CollectGroups(Page page)
        {
            var absorber = new GraphicsAbsorber();
            absorber.Visit(page);
            var elements = new List<SubPathItem>();
            foreach (var graphicElement in absorber.Elements)
            {
                var element = graphicElement;
                // An XForm is replaced by its children only when it is an XFormPlacement,
                // UnpackPageContentXForm is on and the predicate accepts it; the XForm itself then
                // skips the area check and never becomes an item.
                if (element is XFormPlacement && options.UnpackPageContentXForm && options.UnpackXFormPredicate((XFormPlacement)element))
                {
                    UnpackXForm(elements, (XFormPlacement)element);
                    continue;
                }

                if (IsInExtractionArea(element))
                    elements.Add(new SubPathItem(idGenerator.Next(), element));
            }

            List<SubPathGroup> result = null;
            // Branch order matters: ExtractEverySubPathToSvg gives one group per item whatever
            // else is set, as does AutoGrouping off with cdsb(GroupStrength, 0.0) true; with the
            // defaults the AutoGrouping branch runs, and GroupStrength is read only when
            // AutoGrouping is off.
            if (options.ExtractEverySubPathToSvg || (!options.AutoGrouping && DictionaryHelper.cdsb(options.GroupStrength, 0.0)))
            {
                result = new List<SubPathGroup>();
                foreach (var e in elements)
                {
                    result.Add(new SubPathGroup(e));
                }
            }
            else if (options.AutoGrouping)
            {
                result = grouper.axqu(elements);
            }
            else if (DictionaryHelper.cdsb(options.GroupStrength, 1.0))
            {
                // When cdsb(GroupStrength, 1.0) holds, all items form one group.
                result = new List<SubPathGroup> { new SubPathGroup(SubPathGrouper.axqy(elements), elements) };
            }
            else
            {
                result = grouper.axqt(elements, options.GroupStrength);
            }

            return result;
        }

        private void UnpackXForm(List<SubPathItem> elements, XFormPlacement xFormPlacement)
        {
            foreach (var graphicElement in xFormPlacement.Elements)
            {
                var element = graphicElement;
                if (!IsInExtractionArea(element))
                {
                    continue;
                }

                // Only this XForm's matrix is applied to the child's Rectangle, while the area
                // check above used the untransformed one.
                var bound = xFormPlacement.Matrix.Transform(element.Rectangle);
                elements.Add(new SubPathItem(idGenerator.Next(), element, bound));
            }
        }

        private void WriteSvgFile(SubPathGroup svgGroup, string filePath, Page page)
        {
            IDocumentWriter4 writer = new SvgWriter(svgGroup, options, page);
            writer.Write(filePath);
        }

        private void WriteSvgFiles(List<SubPathGroup> svgGroups, string directory, Page page)
        {
            // Empty groups use no number, so files are numbered 1, 2, 3 without gaps even if, say,
            // the second group is empty.
            var index = 1;
            foreach (var svgGroup in svgGroups)
            {
                if (svgGroup.GetItems().Count == 0)
                    continue;
                var currentFileName = Path.Combine(directory, string.Format(ResourceStrings.ezih(937204726), index));
                IDocumentWriter4 writer = new SvgWriter(svgGroup, options, page);
                writer.Write(currentFileName);
                index++;
            }
        }

        private List<string> CreateSvgStrings(List<SubPathGroup> svgGroups, Page page)
        {
            List<String> stringSvgs = new List<string>();
            foreach (var svgGroup in svgGroups)
            {
                if (svgGroup.GetItems().Count == 0)
                    continue;
                IDocumentWriter4 svg = new SvgWriter(svgGroup, options, page);
                // Each non-empty group's text is whatever the writer's GetName returns, so the
                // result can be shorter than svgGroups.
                stringSvgs.Add(svg.GetName());
            }

            return stringSvgs;
        }

        private string CreateSvgString(SubPathGroup svgGroup, Page page)
        {
            IDocumentWriter4 writer = new SvgWriter(svgGroup, options, page);
            return writer.GetName();
        }

        private sealed class IdGenerator
        {
            private int current;
            public IdGenerator()
            {
                // Starts at -1 so the first Next returns 0; nothing resets it, so a later Extract
                // on the same extractor goes on from the last id.
                current = -1;
            }

            public int Next()
            {
                return ++current;
            }
        }
    }
}
