/*
 * Builds a PDF tiling pattern whose single tile is an image, either a texture brush's bitmap or a
 * bitmap generated from a hatch brush. The pattern dictionary sizes the bounding box and step to
 * the image so tiles sit edge to edge, and adds the pattern's own resources and transform.
 * WriteToPdf draws the image into the pattern content with image compression temporarily switched
 * off, then writes the pattern object and its resources, and restores the compression setting.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using Aspose.Cells.Internal.Porting;

namespace Aspose.Cells.Internal.Rendering
{
    internal class PdfTilingPattern : PdfPattern
    {
        #region Declarations

        /// <summary>
        /// Per the PDF standard, paint type 1 is a coloured pattern that carries its own colours,
        /// and tiling type 2 keeps tile spacing constant without distortion.
        /// </summary>
        private const int PaintType = 1;
        private const int TilingType = 2;

        private readonly PdfImageData mImageData;
        private readonly Matrix mBrushTransform;

        #endregion Declarations

        internal PdfTilingPattern(PdfContext context, TextureBrush brush) : base(context)
        {
            // The bitmap data is built with the PDF/A-1 flag from the options; the texture brush's
            // transform is kept for the pattern matrix.
            mImageData = new PdfBitmapData((Bitmap)brush.Image, context.Options.IsPdfA1Compliance);
            mBrushTransform = brush.Transform;
        }

        internal PdfTilingPattern(PdfContext context, GarmenixHatchBrush brush) : base(context)
        {
            // Hatch patterns keep the brush's scale and have no brush transform.
            mImageData = new PdfHatchData(brush);
            mScale = brush.Scale;
            mBrushTransform = null;
        }

        #region Operations

        internal override void WriteDictionary(PdfIndirectObjectWriter writer)
        {
            base.WriteDictionary(writer);

            writer.WriteDictionaryEntry("/PaintType", PaintType);
            writer.WriteDictionaryEntry("/TilingType", TilingType);
            // A bounding box and step equal to the image size make neighbouring tiles touch with
            // no gap or overlap, e.g. an 8x8 image repeats every 8 units.
            writer.WriteDictionaryEntry("/BBox", new RectangleF(0, 0, mImageData.Width, mImageData.Height));
            writer.WriteDictionaryEntry("/XStep", mImageData.Width);
            writer.WriteDictionaryEntry("/YStep", mImageData.Height);
            writer.Write("/Resources");
            writer.WriteDictionaryStart();
            mResourcesRefs.WriteDictionary(writer);
            writer.WriteDictionaryEnd();
            WriteTransform(writer);
        }

        #endregion Operations

        public override void WriteToPdf(PdfIndirectObjectWriter writer)
        {
            // The current compression setting is saved so it can be put back after the pattern
            // image is written uncompressed.
            PdfImageCompressionCore compression = mContext.Options.ImageCompression;
            mContext.Options.ImageCompression = PdfImageCompressionCore.None;

            // The image is drawn at the origin at its natural size, filling the bounding box
            // exactly.
            mGraphicWriter.WriteImage(mImageData, PointF.Empty, new SizeF(mImageData.Width, mImageData.Height));

            base.WriteToPdf(writer);
            // The pattern's own resources, referenced from /Resources in the dictionary, are
            // written after the pattern object.
            mResources.WriteObjects(writer);

            mContext.Options.ImageCompression = compression;
        }

        /// <summary>
        /// Returns the paint type value, 1.
        /// </summary>
        protected override int PatternType
        {
            get { return PaintType; }
        }

        protected override Matrix BrushTransform
        {
            get { return mBrushTransform; }
        }

    }
}
