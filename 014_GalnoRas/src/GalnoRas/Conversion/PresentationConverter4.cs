/*
 * Converter that turns a text document into a presentation. It places the decoded text in one
 * full-slide rectangle on the first slide and saves in the format that GetSaveFormat picks.
 * Per-page output is refused.
 */
using System;
using System.Collections.Generic;
using Aspose.Slides;
using Aspose.Slides.Export;
using GalnoRas.Conversion.FileTypes;
using GalnoRas.Conversion.Options.Convert;

namespace GalnoRas.Conversion
{
    internal sealed partial class PresentationConverter4 : ConverterBase<TxtDocumentLoader,PresentationConvertOptions>
    {
        public PresentationConverter4(ConversionRequest a) : base(a)
        {
        }

        public static readonly IEnumerable<KeyValuePair<FileType, FileType>> CanSaveTo = CreateSourceTargetPairs(TextLogConverter.CanLoad, new FileType[] { PresentationFileType.Ppt, PresentationFileType.Pps, PresentationFileType.Pptx, PresentationFileType.Ppsx, PresentationFileType.Odp, PresentationFileType.Otp, PresentationFileType.Potx, PresentationFileType.Potm, PresentationFileType.Pptm, PresentationFileType.Ppsm });

        /// <summary>
        /// Indexes Slides[0], so the presentation from CreatePresentation must already hold a
        /// slide. The rectangle is given the slide's full width and height, starting at 0,0.
        /// </summary>
        protected override void WriteOutput(TxtDocumentLoader a,System.IO.Stream b, System.Threading.CancellationToken c = default(System.Threading.CancellationToken))
        {
            TxtDocumentLoader loader = a;
            using (var rotatedPresentation = DocumentLoader2.CreatePresentation())
            {
                var p = rotatedPresentation.Slides[0].Shapes.AddAutoShape(ShapeType.Rectangle, 0, 0, rotatedPresentation.SlideSize.Size.Width, rotatedPresentation.SlideSize.Size.Height);
                var tf = p.TextFrame;
                // Decodes as UTF-8 the bytes that loader.GetPageCount2() returns.
                tf.Text = System.Text.Encoding.UTF8.GetString(loader.GetPageCount2().ToArray());
                // Removes the shape's fill and outline so only the text shows.
                p.FillFormat.FillType = FillType.NoFill;
                p.LineFormat.FillFormat.FillType = FillType.NoFill;
                // Runs after the text is assigned, because the paragraphs and portions exist only
                // then. Each portion gets solid black fill so the text is visible without the
                // shape's fill.
                foreach (IParagraph paragraph in tf.Paragraphs)
                {
                    foreach (IPortion portion in paragraph.Portions)
                    {
                        portion.PortionFormat.FillFormat.FillType = FillType.Solid;
                        portion.PortionFormat.FillFormat.SolidFillColor.Color = System.Drawing.Color.Black;
                    }
                }
                SaveFormat saveFormat = GetSaveFormat(rotatedPresentation);
                rotatedPresentation.Save(b, saveFormat);
            }
        }

        /// <summary>
        /// Always throws, so only whole-document output works.
        /// </summary>
        protected override void WritePage(TxtDocumentLoader a,System.IO.Stream b, int c, System.Threading.CancellationToken d = default(System.Threading.CancellationToken))
        {
            throw new NotSupportedException(ResourceStrings.GetString(1061109148));
        }
    }
}
