/*
 * Wraps one diagram page and converts its measurements between the values stored in the document
 * and the units exposed here. Page size and margins come from the page sheet's PageProps and
 * PrintProps, which are captured once at construction. Sizes are multiplied by the page-to-drawing
 * scale factor, and each value passes through UnitConverter. Shapes are wrapped lazily on first
 * access, and the background page is resolved through the owning collection. ApplyWatermark hands
 * the page to the shared processing context along with the default policy and an all-pages
 * placement.
 */
using System;
using GalnoRas.Watermark.Common;

namespace GalnoRas.Watermark.Contents.Diagram
{
    public class DiagramPage : ContentPart
    {
        #region Fields

        private readonly DiagramWatermarkPlacementType defaultWatermarkPlacementType;
        private readonly ContentContext<ProcessorContext> aspDiagramProcessingWMComponent;
        private readonly DiagramPageCollection owner;
        private readonly Aspose.Diagram.PageProps pageProps;
        private readonly Aspose.Diagram.PrintProps printProps;
        /// <summary>
        /// Null until Shapes is first read.
        /// </summary>
        private DiagramShapeCollection shapes;
        private Aspose.Diagram.Page aspDiagramPage;
        private DiagramContent diagramContent;

        #endregion

        #region Properties

        public DiagramShapeCollection Shapes
        {
            get
            {
                // Built once from the shapes present at first access; shapes appear in it later
                // only through DiagramShapeCollection.AddShape.
                if (shapes == null)
                {
                    shapes = new DiagramShapeCollection(GetSourcePage().Shapes, this);
                }

                return shapes;
            }
        }

        public bool IsBackground
        {
            get { return GetSourcePage().Background == Aspose.Diagram.BOOL.True; }
        }

        public DiagramPage BackgroundPage
        {
            get
            {
                // Yields null when there is no back page, and also when the owner has no wrapper
                // for that page, because FindPage returns null for an unknown page.
                if (GetSourcePage().BackPage != null)
                {
                    return owner.FindPage(GetSourcePage().BackPage);
                }

                return null;
            }
        }

        public double Width
        {
            // Example: with PageWidth 8.5, PageScale 1 and DrawingScale 4, the value passed to
            // UnitConverter.amv is 8.5 × 0.25 = 2.125.
            get { return UnitConverter.amv(pageProps.PageWidth.Value * GetScaleFactor()); }
        }

        public double Height
        {
            get { return UnitConverter.amv(pageProps.PageHeight.Value * GetScaleFactor()); }
        }

        public double TopMargin
        {
            get
            {
                // A zero or negative margin is reported as 0 and is not converted; the other three
                // margins follow the same rule.
                if (printProps.PageTopMargin.Value > 0)
                {
                    return UnitConverter.amv(printProps.PageTopMargin.Value);
                }

                return 0;
            }
        }

        public double RightMargin
        {
            get
            {
                if (printProps.PageRightMargin.Value > 0)
                {
                    return UnitConverter.amv(printProps.PageRightMargin.Value);
                }

                return 0;
            }
        }

        public double BottomMargin
        {
            get
            {
                if (printProps.PageBottomMargin.Value > 0)
                {
                    return UnitConverter.amv(printProps.PageBottomMargin.Value);
                }

                return 0;
            }
        }

        public double LeftMargin
        {
            get
            {
                if (printProps.PageLeftMargin.Value > 0)
                {
                    return UnitConverter.amv(printProps.PageLeftMargin.Value);
                }

                return 0;
            }
        }

        public bool IsVisible
        {
            // Any value other than Hidden, including Undefined, reads as visible.
            get { return pageProps.UIVisibility.Value != Aspose.Diagram.UIVisibilityValue.Hidden; }
            // Showing the page writes Undefined rather than a specific visible value, and the
            // getter reads that as visible.
            set { pageProps.UIVisibility.Value = value ? Aspose.Diagram.UIVisibilityValue.Undefined : Aspose.Diagram.UIVisibilityValue.Hidden; }
        }

        public string Name
        {
            get { return GetSourcePage().Name; }
        }

        #endregion

        #region ctor

        internal DiagramPage(
            DiagramContent diagramContent,
            ContentContext<ProcessorContext> aspDiagramProcessingWMComponent,
            DiagramPageCollection owner,
            Aspose.Diagram.Page page)
            : base(diagramContent, aspDiagramProcessingWMComponent)
        {
            SetDiagramContent(diagramContent);
            // Each page starts with AllPages placement, which ApplyWatermark hands to the
            // placement holder.
            defaultWatermarkPlacementType = DiagramWatermarkPlacementType.AllPages;
            this.aspDiagramProcessingWMComponent = aspDiagramProcessingWMComponent;
            this.owner = owner;
            // Must run before the two PageSheet reads below, because GetSourcePage returns the
            // field that this sets.
            SetSourcePage(page);

            // Captured once; Width, Height and the margin getters always read these same
            // instances.
            pageProps = GetSourcePage().PageSheet.PageProps;
            printProps = GetSourcePage().PageSheet.PrintProps;
        }

        #endregion

        #region Methods

        internal Aspose.Diagram.DoubleValue FromPageUnits(double v)
        {
            // Runs opposite to ToPageUnits: it divides by the scale factor before
            // UnitConverter.amu and tags the result as inches. Example: 2.125 at scale 0.25 passes
            // 8.5 to UnitConverter.amu.
            return new Aspose.Diagram.DoubleValue(UnitConverter.amu(v / GetScaleFactor()), Aspose.Diagram.MeasureConst.IN);
        }

        internal double ToPageUnits(Aspose.Diagram.DoubleValue v)
        {
            return ToPageUnits(v.Value);
        }

        internal double ToPageUnits(double v)
        {
            // double.MinValue is treated as an unset value and returns 0 without scaling.
            if (!v.Equals(double.MinValue))
            {
                return UnitConverter.amv(v * GetScaleFactor());
            }

            return 0;
        }

        internal double GetScaleFactor()
        {
            // Page scale divided by drawing scale; PageScale 1 and DrawingScale 4 give 0.25. A
            // DrawingScale of zero yields infinity or NaN under double division.
            return pageProps.PageScale.Value / pageProps.DrawingScale.Value;
        }

        internal void ApplyWatermark(Watermark watermark, DefaultPolicy defaultPolicy)
        {
            var placementHolder = new DiagramPlacementHolder();
            placementHolder.bdx(defaultWatermarkPlacementType);
            // The default policy is listed before the placement holder, and both go in as
            // dimension validators for the items sent with the watermark.
            WatermarkItemList items = new WatermarkItemList(new DimensionValidatorBase[] { defaultPolicy, placementHolder });
            // This page, not the whole document, is the target passed to the context.
            aspDiagramProcessingWMComponent.__nda0b47465c875465e9add6a2(this, watermark, items);
        }

        #endregion

        #region Helper Methods

        internal Aspose.Diagram.Page GetSourcePage()
        {
            return aspDiagramPage;
        }

        private void SetSourcePage(Aspose.Diagram.Page page)
        {
            aspDiagramPage = page;
        }

        internal DiagramContent GetContent2()
        {
            return diagramContent;
        }

        private void SetDiagramContent(DiagramContent content)
        {
            diagramContent = content;
        }

        #endregion
    }
}
