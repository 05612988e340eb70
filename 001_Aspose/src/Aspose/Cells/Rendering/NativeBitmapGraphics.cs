/*
 * Renders shapes onto a GDI+ bitmap and then either writes it to a stream or returns it. The
 * constructor stores the bitmap, target format, options (a default ImageOrPrintOptions when none
 * is given), output stream and an optional ShapeDrawing. SaveImage or GetBitmap then renders the
 * drawing and applies the resolution. When a resolution is set and the drawing is a picture, the
 * drawing is first rendered to an EMF in a memory stream, and SetResolutionOld later reloads it
 * and redraws it at the target DPI. SaveImage disposes both bitmap and graphics afterwards, while
 * GetBitmap disposes only the graphics so the returned bitmap stays usable.
 */
using System;
using System.IO;
using System.Drawing;
using Aspose.Cells.Drawing;
using Aspose.Cells.Internal.Shapes;
using Aspose.Cells.Internal.Porting;
using Aspose.Cells.Internal.Rendering;
namespace Aspose.Cells.Rendering
{
    internal class NativeBitmapGraphics : NativeGraphics
    {
        /// <summary>
        /// The drawing to render. When null, SaveImage and GetBitmap save or return the bitmap with
        /// whatever was drawn on it already. Its IsPicture flag selects the EMF resolution path.
        /// </summary>
        [CXXRawPointerMember]
        private ShapeDrawing mShapeDrawing;

        private Stream mSaveStream;
        private System.Drawing.Bitmap mBitmap;
        private System.Drawing.Imaging.ImageFormat mImageFormat;

        private ImageOrPrintOptions mImageOption;

        /// <summary>
        /// Receives the EMF produced in the picture-with-resolution path. While it is null,
        /// SetResolutionOld returns its input unchanged.
        /// </summary>
        private MemoryStream mTempStreamForResolution = null;

        internal NativeBitmapGraphics(System.Drawing.Graphics g, System.Drawing.Bitmap Bitmap, System.Drawing.Imaging.ImageFormat format, ImageOrPrintOptions imageOption, Stream stream, ShapeDrawing shapeDrawing, TextHandler textHandler)
            : base(g, imageOption, textHandler)
        {
            mBitmap = Bitmap;
            mImageFormat = format;
            // Replacing a null argument here lets the rest of the class read mImageOption without
            // a null check.
            if (imageOption == null)
                mImageOption = new ImageOrPrintOptions();
            else
                mImageOption = imageOption;
            mSaveStream = stream;
            mShapeDrawing = shapeDrawing;
        }

        public override ImageOrPrintOptions GetImageOptions()
        {
            return mImageOption;
        }

        public override void SaveImage()
        {
            // The flag only tells the overload whether to render mShapeDrawing in its non-picture
            // branch; the picture branch needs a non-null mShapeDrawing anyway.
            if (mShapeDrawing == null)
                SaveImage(false);
            else
                SaveImage(true);
        }

        internal void SaveImage(bool flag)
        {
            // Returns without disposing anything when there is nothing to write to or from.
            if (mBitmap == null || mSaveStream == null) return;

            // The options' smoothing and text hint are applied just before rendering, so they
            // replace any values set earlier through SetSmoothingMode or SetTextRenderingHint.
            mGr.SmoothingMode = mImageOption.SmoothingMode;
            mGr.TextRenderingHint = mImageOption.TextRenderingHint;
            try
            {
                // Picture path: an EMF graphics built over the same ShapeDrawing renders it into
                // mTempStreamForResolution. SaveBitmap then reaches SetResolutionOld through
                // SetResolution, which reloads that stream at the requested DPI.
                if (mImageOption.ResolutionBeSet && mShapeDrawing != null && mShapeDrawing.IsPicture)
                {
                    mTempStreamForResolution = new MemoryStream();
                    //create a Bitmap with large size
                    ImageOrPrintOptions imageOptions = null;

                    AbstractGraphics graphics = GraphicsFactory.CreateGraphics(GraphicsFactory.NativeGraphics, mBitmap.Width, mBitmap.Height, System.Drawing.Imaging.ImageFormat.Emf, imageOptions, mTempStreamForResolution, mShapeDrawing, this.GetTextHandler());
                    ((NativeEmfGraphics)graphics).IsInternalCall = true;
                    graphics.SaveImage();
                    SaveBitmap(mBitmap, mSaveStream);
                }
                else
                {
                    SaveRootTransorm(mGr.Transform);
                    if (flag)
                        mShapeDrawing.Render();
                    SaveBitmap(mBitmap, mSaveStream);
                }
            }
            finally
            {
                // Runs even if rendering or saving throws, so this instance cannot be saved again
                // after SaveImage.
                Dispose();
            }

        }

        public override System.Drawing.Bitmap GetBitmap()
        {
            if (mBitmap == null) return null;
            try
            {

                if (mImageOption.ResolutionBeSet && mShapeDrawing != null && mShapeDrawing.IsPicture)
                {
                    if (mImageOption.ResolutionBeSet)
                    {
                        mTempStreamForResolution = new MemoryStream();
                        //create a Bitmap with large size
                        ImageOrPrintOptions imageOptions = null;
                        AbstractGraphics graphics = GraphicsFactory.CreateGraphics(GraphicsFactory.NativeGraphics, mBitmap.Width, mBitmap.Height, System.Drawing.Imaging.ImageFormat.Emf, imageOptions, mTempStreamForResolution, mShapeDrawing, this.GetTextHandler());
                        ((NativeEmfGraphics)graphics).IsInternalCall = true;
                        graphics.SaveImage();
                        // SetResolutionOld builds a new bitmap from the EMF stream and disposes
                        // the one it is given.
                        return SetResolution(mBitmap);
                    }
                    else
                    {
                        mShapeDrawing.Render();
                        return mBitmap;
                    }
                }
                else if (mImageOption.ResolutionBeSet)
                {
                    SaveRootTransorm(mGr.Transform);
                    if (mShapeDrawing != null)
                        mShapeDrawing.Render();

                    return SetResolution(mBitmap);
                }
                else
                {
                    SaveRootTransorm(mGr.Transform);
                    if (mShapeDrawing != null)
                    {
                        mShapeDrawing.Render();
                    }

                    return mBitmap;
                }
            }
            finally
            {
                // Only the graphics are released here, so the caller owns the returned bitmap.
                DisposeGraphics();
            }
        }

        public override void DisposeGraphics()
        {
            if (mGr != null)
            {
                mGr.Dispose();
                mGr = null;
            }
            // GraphicsTools is cleared together with the graphics, because it is used with them.
            this.GraphicsTools = null;
        }


        public override void Dispose()
        {
            // Each field is nulled after disposal, so a second call to Dispose does nothing.
            if (mBitmap != null)
            {
                mBitmap.Dispose();
                mBitmap = null;
            }
            DisposeGraphics();
        }

        public override void SetSmoothingMode(System.Drawing.Drawing2D.SmoothingMode smoothingMode, bool force)
        {
            // An explicit value in the options wins unless force is true.
            if (force || !mImageOption.IsSmoothingModeBeSet)
                SmoothingMode = smoothingMode;
        }

        public override void SetTextRenderingHint(System.Drawing.Text.TextRenderingHint textRenderingHint, bool force)
        {
            if (force || !mImageOption.IsTextRenderingHintBeSet)
                TextRenderingHint = textRenderingHint;
        }



        #region image.save
        /// <summary>
        /// method for save the Image according to the image format
        /// </summary>
        /// <param name="bitmap">The Image type Bitmap.</param>
        /// <param name="stream">The stream where you want to save the image.</param>
        private void SaveBitmap(System.Drawing.Bitmap bitmap, System.IO.Stream stream)
        {
            if (mImageFormat == System.Drawing.Imaging.ImageFormat.Jpeg)
                SaveJpeg(bitmap, stream);
            else if (mImageFormat == System.Drawing.Imaging.ImageFormat.Tiff)
                SaveTiff(bitmap, stream);
            else
            {
                // b can be the same object as bitmap when no rescale happens, in which case the
                // input bitmap is disposed here, before Dispose releases mBitmap.
                Bitmap b = SetResolution(bitmap);
                b.Save(stream, this.mImageFormat);
                b.Dispose();
            }
        }

        /// <summary>
        /// use GDI+ to save jpeg
        /// </summary>
        /// <param name="bitmap"></param>
        /// <param name="stream"></param>

        private void SaveJpeg(System.Drawing.Bitmap bitmap, System.IO.Stream stream)
        {
            ImageOrPrintOptions opts = mImageOption;
            // Quality from 0 to 100 inclusive is accepted. The check comes before SetResolution,
            // so a bad value fails before any bitmap is created or disposed.
            if (opts.Quality < 0 || opts.Quality > 100)
                throw new ArgumentOutOfRangeException("Quality must be between 0 and 100");

            using (System.Drawing.Bitmap b = SetResolution(bitmap))
            {
                b.SaveJpeg(stream, opts.Quality);
            }
        }


        /// <summary>
        /// use GDI+ to save tiff
        /// </summary>
        /// <param name="bitmap"></param>
        /// <param name="stream"></param>
        private void SaveTiff(System.Drawing.Bitmap bitmap, System.IO.Stream stream)
        {
            // The rendered bitmap is added as the single frame of the written TIFF.
            CellsTiffWirter writer = CellsTiffWirter.GetWriter(mImageOption, 0, false, stream);
            writer.AddFrame(SetResolution(bitmap));
            writer.Dispose();
        }

        //Set Resolution
        internal Bitmap SetResolution(Bitmap bitmap)
        {
            // Picture drawings are resampled from the EMF to new pixel dimensions; every other
            // drawing keeps its pixels and only gets DPI metadata.
            if (mShapeDrawing != null && mShapeDrawing.IsPicture)
                return SetResolutionOld(bitmap);
            else
            {
                if (mImageOption != null && mImageOption.ResolutionBeSet)
                    bitmap.SetResolution(mImageOption.HorizontalResolution, mImageOption.VerticalResolution);
                return bitmap;
            }
        }

        internal Bitmap SetResolutionOld(Bitmap bitmap)
        {
            ImageOrPrintOptions imageOptions = mImageOption;
            MemoryStream resolutionStream = mTempStreamForResolution;
            // Without a stream, for example when the EMF path never ran, the bitmap is returned as
            // it is.
            if (imageOptions.ResolutionBeSet && resolutionStream != null)
            {
                resolutionStream.Seek(0, SeekOrigin.Begin);
                Image fullSizeImage = Image.FromStream(resolutionStream);
                // The size scales by target DPI over screen DPI and rounds by adding 0.5 before
                // truncating, e.g. width 100 at 150 DPI on a 96 DPI screen gives 100*150/96 =
                // 156.25, then 156.75, then 156. mGr is read here, so this has to run before
                // DisposeGraphics.
                int outWidth = (int)(fullSizeImage.Width * imageOptions.HorizontalResolution / mGr.DpiX + 0.5F);
                int outHeight = (int)(fullSizeImage.Height * imageOptions.VerticalResolution / mGr.DpiY + 0.5F);

                Bitmap dstBitmap = new Bitmap(outWidth, outHeight, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
                dstBitmap.SetResolution(imageOptions.HorizontalResolution, imageOptions.VerticalResolution);
                // Render as large image
                using (Graphics g = Graphics.FromImage(dstBitmap))
                {
                    int offset = 0;
                    Rectangle destRect = new Rectangle(0, 0, dstBitmap.Width, dstBitmap.Height);
                    // With offset 0 the source rectangle is the whole EMF image, stretched onto
                    // the whole destination.
                    Rectangle srcRect = new Rectangle(0, 0, fullSizeImage.Width + offset, fullSizeImage.Height + offset);
                    g.DrawImage(fullSizeImage, destRect, srcRect, GraphicsUnit.Pixel);
                }
                fullSizeImage.Dispose();
                // The stream is closed after one use, and the input bitmap is disposed below, so
                // callers must keep only the returned bitmap.
                resolutionStream.Close();
                if (bitmap != null)
                {
                    bitmap.Dispose();
                }
                return dstBitmap;
            }
            else
            {
                return bitmap;
            }
        }

        private Bitmap ConvertToRGB(Bitmap original)
        {
            Bitmap dest = new Bitmap(original.Width, original.Height, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
            // Resolution is copied only when the source has one. Otherwise the new bitmap keeps
            // its default DPI.
            if (!CellsHelper.IsBitmapResolutionZero(original))
            {
                dest.SetResolution(original.HorizontalResolution, original.VerticalResolution);
            }
            Graphics graphics = Graphics.FromImage(dest);
            // Drawing unscaled at the origin copies the pixels one to one into the 32bpp ARGB
            // bitmap.
            graphics.DrawImageUnscaled(original, 0, 0);
            graphics.Dispose();
            return dest;
        }

        private System.Drawing.Imaging.ImageCodecInfo GetEncoderInfo(String mimeType)
        {
            System.Drawing.Imaging.ImageCodecInfo[] encoders;
            encoders = System.Drawing.Imaging.ImageCodecInfo.GetImageEncoders();
            for (int j = 0; j < encoders.Length; ++j)
            {
                // Searches the installed encoders for an exact MIME type match and returns the
                // first one found, or null when none matches.
                if (encoders[j].MimeType == mimeType)
                {
                    return encoders[j];
                }
            }
            return null;
        }
        #endregion
    }
}
