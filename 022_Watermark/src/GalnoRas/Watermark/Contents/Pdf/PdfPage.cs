/*
 * Wraps one page of a PDF document so that watermarks can be added to it, its content collections
 * can be reached, and the page can be replaced by a raster image of itself. The artifact, XObject
 * and annotation collections are created on first access and are given this page. Watermarking is
 * handed to the shared page processor, either plainly or with an operator list that sets
 * visibility. Rasterize swaps the underlying page object, so members read the current page through
 * GetPage rather than keeping their own copy.
 */
using System.IO;
using DraneZo;
using DraneZo.Annotations;
using GalnoRas.Watermark.Common;

namespace GalnoRas.Watermark.Contents.Pdf
{
    public class PdfPage : ContentPart
    {
        private readonly PdfContent _pdfContent;
        private readonly PageProcessor<PdfWatermarkingMode> _pageProcessor;
        /// <summary>
        /// Stays null until Artifacts is first read; PdfDeleteArtifact relies on that and does
        /// nothing while no collection exists.
        /// </summary>
        private PdfArtifactCollection _artifacts;
        private PdfXObjectCollection _xObjects;
        private PdfAnnotationCollection _annotations;
        /// <summary>
        /// Replaced by Rasterize with a newly inserted page, which is why other members go through
        /// GetPage instead of caching it.
        /// </summary>
        private Page _page;

        internal PdfPage(PdfContent pdfContent, PageProcessor<PdfWatermarkingMode> pageProcessor, Page page)
            : base(pdfContent, pageProcessor)
        {
            SetPage(page);
            _pdfContent = pdfContent;
            _pageProcessor = pageProcessor;
        }

        public double Width => PdfActualRectangle.Width;

        public double Height => PdfActualRectangle.Height;

        public PdfArtifactCollection Artifacts => _artifacts ?? (_artifacts = new PdfArtifactCollection(this));

        public PdfXObjectCollection XObjects => _xObjects ?? (_xObjects = new PdfXObjectCollection(this));

        public PdfAnnotationCollection Annotations => _annotations ?? (_annotations = new PdfAnnotationCollection(this));

        internal Page GetPage() => _page;

        private void SetPage(Page page) => _page = page;

        internal PdfContent PdfContent => _pdfContent;

        /// <summary>
        /// The crop box mapped through the page's rotation matrix; Width, Height and Rasterize take
        /// their size from this rectangle rather than from the raw crop box.
        /// </summary>
        internal Rectangle PdfActualRectangle => GetPage().RotationMatrix.Transform(GetPage().CropBox);

        internal void PdfWatermarker(Watermark watermark)
        {
            _pageProcessor.ProcessPage(this, watermark, null, PdfWatermarkingMode.Simple);
        }

        /// <summary>
        /// A single visibility operator is wrapped in an operator list and passed in WithOperators
        /// mode, so the processor gets the operators along with the watermark.
        /// </summary>
        internal void PdfWatermarker(Watermark watermark, bool visibility)
        {
            PdfVisibilityOperator op = new PdfVisibilityOperator();
            op.SetVisibility(visibility);

            PdfOperatorBase[] operators = new PdfOperatorBase[]
            {
                op
            };

            PdfOperatorList col = new PdfOperatorList(operators);

            _pageProcessor.ProcessPage(this, watermark, col, PdfWatermarkingMode.WithOperators);
        }

        /// <summary>
        /// Renders the page into an in-memory image at the given resolutions, deletes the page at
        /// its number, inserts a blank page at the same position sized to the rotated crop
        /// rectangle placed at origin 0,0, and draws the image over the whole of it.
        /// </summary>
        public virtual void Rasterize(int horizontalResolution, int verticalResolution, PdfImageConversionFormat imageFormat)
        {
            int pageIndex;
            Rectangle targetPdfActualRectangle;

            using (var memoryStream = new MemoryStream())
            {
                var imageDevice = PdfProcessing.GetImageDevice(imageFormat);
                imageDevice.Resolution.X = horizontalResolution;
                imageDevice.Resolution.Y = verticalResolution;
                imageDevice.Process(GetPage(), memoryStream);

                var pageNumber = GetPage().Number;

                pageIndex = pageNumber;
                // Built before the delete, because PdfActualRectangle reads the page that is about
                // to be removed.
                targetPdfActualRectangle = new Rectangle(0, 0, PdfActualRectangle.Width, PdfActualRectangle.Height);

                PdfContent.GetDocument().Pages.Delete(pageIndex);
                SetPage(PdfContent.GetDocument().Pages.Insert(pageIndex));
                GetPage().Rect = targetPdfActualRectangle;
                // Rendering left the stream positioned after the written image, so it is rewound
                // before AddImage reads it.
                memoryStream.Position = 0;
                GetPage().AddImage(memoryStream, targetPdfActualRectangle);
            }
        }

        internal void PdfDeleteArtifact(Artifact artifact)
        {
            if (_artifacts != null)
            {
                _artifacts.SafeDelete(artifact);
            }
        }

        /// <summary>
        /// Like PdfDeleteArtifact, this does nothing if Annotations was never read.
        /// </summary>
        internal void PdfDeleteAnnotation(Annotation annotation)
        {
            if (_annotations != null)
            {
                _annotations.SafeDelete(annotation);
            }
        }
    }
}
