/*
 * Renders a ShapeDrawing into an EMF metafile written to a caller-supplied stream. SaveImage sizes
 * the metafile from the stored width and height, scales that by the options' resolution when one
 * is set, and corrects it by the resolution of a dummy bitmap. It then opens a recording Graphics
 * through FinallyGraphicsDispose, applies the smoothing and text hints, sets a scale transform and
 * calls Render on the drawing. Internal calls for pictures go through SaveImageForPicture instead.
 * After recording, ModifyEmfHeader rewrites the frame and device size in the stream so the file
 * reports the requested resolution.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using Aspose.Cells.GraphicsImplementation;
using System.IO;
using System.Text;

namespace Aspose.Cells.Rendering
{
	internal class NativeEmfGraphics : NativeGraphics
	{
        /// <summary>
        /// Taken from the options in the constructor; both save paths replace it with EmfOnly when
        /// the drawing is called by PDF.
        /// </summary>
        private EmfType _emfType = EmfType.EmfOnly;

		/// <summary>
		/// Page size before any resolution scaling; the clearing rectangle always uses these
		/// unscaled values.
		/// </summary>
		private int mWidth;
		private int mHeight;
		private ImageOrPrintOptions mImageOption;
		/// <summary>
		/// When null, both save paths return without creating a metafile.
		/// </summary>
		private Stream mSaveStream;

		[Aspose.Cells.Internal.Porting.CXXRawPointerMember] //Mark For Porting
		private ShapeDrawing mShapeDrawing;

        //Indicate this instance of NativeEmfGraphics is called by other code;
        internal bool IsInternalCall = false;

		/// <summary>
		/// The base gets no Graphics; mGr is only created inside SaveImage. Null options are
		/// replaced by defaults, so mImageOption is never null after construction.
		/// </summary>
		internal NativeEmfGraphics(int width, int height, ImageOrPrintOptions imageOption, Stream stream, ShapeDrawing shapeDrawing, Aspose.Cells.Internal.Rendering.TextHandler textHandler)
            : base(null, imageOption, textHandler)
		{
			mSaveStream = stream;
			mWidth = width;
			mHeight = height;
			if (imageOption == null)
			{
				mImageOption = new ImageOrPrintOptions();
			}
			else
			{
				mImageOption = imageOption;
			}
			mShapeDrawing = shapeDrawing;

            _emfType = mImageOption.mEmfType;
		}
		
		public override ImageOrPrintOptions GetImageOptions()
		{
			return mImageOption;
		}

		public override void SaveImage()
		{
            // Only picture drawings reached through an internal call take the picture path.
            if (IsInternalCall && mShapeDrawing.IsPicture)
            {
                SaveImageForPicture();
            }
            else
            {
            
			if (mSaveStream == null)
				return;
            EmfType emfType = this._emfType;
            if (mShapeDrawing.IsCallByPdf)
                emfType = EmfType.EmfOnly;

            FinallyGraphicsDispose f = new FinallyGraphicsDispose(this);

            int width = mWidth;
            int height = mHeight;
            int dpi = UnitHelper.DPI;

            // With a resolution set, the size scales by resolution over dpi, rounded: if dpi were
            // 96, a 200 px width at 192 dpi becomes 400.
            if (mImageOption.ResolutionBeSet)
            {
                width = (int)((float)mWidth * mImageOption.HorizontalResolution / dpi + 0.5f);
                height = (int)((float)mHeight * mImageOption.VerticalResolution / dpi + 0.5f);
            }

            

            try
            {
                f.InitDummy();
                if (!CellsHelper.IsBitmapResolutionZero(f.dummyBitmap))
                {
                    // Undoes the screen resolution that the metafile will apply: a dummy bitmap at
                    // twice dpi halves the size, one at dpi leaves it unchanged.
                    width = (int)((float)width * (float)dpi / f.dummyBitmap.HorizontalResolution + 0.5f);
                    height = (int)((float)height * (float)dpi / f.dummyBitmap.VerticalResolution + 0.5f);
                }

                f.InitMetafile(new RectangleF(0, 0, width, height), emfType, mSaveStream, false);
                mGr = f.gr;

                //Now apply the new created graphics to current graphcis

                mGr.SmoothingMode = mImageOption.SmoothingMode;
                mGr.TextRenderingHint = mImageOption.TextRenderingHint;

                this.GraphicsTools = new NativeGraphicsTools(mGr);

                //Clear the page area with an empty color before rendering the shapes.
                using (SolidBrush clearBrush = new SolidBrush(Color.Empty))
                    mGr.FillRectangle(clearBrush, 0, 0, mWidth, mHeight);

                // These factors cancel the same bitmap resolution in the drawing transform so
                // shape coordinates stay in dpi units; they stay 1 when the bitmap reports zero
                // resolution.
                float xRatio = 1.0f;
                float yRatio = 1.0f;
                if (!CellsHelper.IsBitmapResolutionZero(f.dummyBitmap))
                {
                    xRatio = dpi / f.dummyBitmap.HorizontalResolution;
                    yRatio = dpi / f.dummyBitmap.VerticalResolution;
                }
                if (mImageOption.ResolutionBeSet)
                {
                    // Stretches drawing from the Graphics' own DPI to the requested resolution,
                    // composed with the bitmap correction.
                    float ratio1 = (float)(mImageOption.HorizontalResolution) / mGr.DpiX;
                    float ratio2 = (float)(mImageOption.VerticalResolution) / mGr.DpiY;

                    mGr.ScaleTransform(ratio1 * xRatio,
                        ratio2 * yRatio);

                    // Records the finished scale as the root transform, so it must follow
                    // ScaleTransform and precede Render.
                    SaveRootTransorm(mGr.Transform);

                    mShapeDrawing.Render();
                }
                else
                {
                    mGr.ScaleTransform(xRatio, yRatio);

                    SaveRootTransorm(mGr.Transform);

                    mShapeDrawing.Render();
                }
            }
            finally
            {
                // Disposing f also disposes this object's mGr and sets it to null, even if
                // rendering throws.
                f.Dispose();
            }

            // The header is patched only after the recording Graphics is released in the finally
            // block.
            ModifyEmfHeader(mSaveStream, width, height, mImageOption.HorizontalResolution, mImageOption.VerticalResolution);
        }
		}

        /// <summary>
        /// Same setup as SaveImage but without the dummy bitmap correction. When not an internal
        /// call and a resolution is set, it renders the drawing onto a separate canvas and replays
        /// it into the metafile scaled to the resolution size; otherwise it renders directly.
        /// </summary>
        private void SaveImageForPicture()
        {
            if (mSaveStream == null)
                return;
            EmfType emfType = this._emfType;
            if (mShapeDrawing.IsCallByPdf)
                emfType = EmfType.EmfOnly;
            
            MemoryStream mstream = null;

            FinallyGraphicsDispose f = new FinallyGraphicsDispose(this);

            int width = mWidth;
            int height = mHeight;
            // Resolution scaling applies only when IsInternalCall is false.
            if (!IsInternalCall && mImageOption.ResolutionBeSet)
            {
                float dpi = UnitHelper.DPI;
                width = (int)(mWidth * mImageOption.HorizontalResolution / dpi + 0.5f);
                height = (int)(mHeight * mImageOption.VerticalResolution / dpi + 0.5f);
            }

            try
            {
                f.InitDummy();
                f.InitMetafile(new RectangleF(0, 0, width, height), emfType, mSaveStream, false);
                mGr = f.gr;

                //Now apply the new created graphics to current graphcis

                mGr.SmoothingMode = mImageOption.SmoothingMode;
                mGr.TextRenderingHint = mImageOption.TextRenderingHint;

                this.GraphicsTools = new NativeGraphicsTools(mGr);

                //Clear the page area with an empty color before rendering the shapes.
                using (SolidBrush clearBrush = new SolidBrush(Color.Empty))
                    mGr.FillRectangle(clearBrush, 0, 0, mWidth, mHeight);

                if (!IsInternalCall && mImageOption.ResolutionBeSet)
                {
                    mstream = new MemoryStream();
                    object fapsgf = GraphicsFactory.CreateGraphics(GraphicsFactory.GarmenixGraphcis, mWidth, mHeight, ImageFormat.Bmp,
                        mImageOption, mstream, mShapeDrawing, GetTextHandler());
                    GarmenixGraphics apsgf = (GarmenixGraphics)fapsgf;

                    // The replayed canvas works in pixels, so the page unit is switched before
                    // rendering into mGr.
                    mGr.PageUnit = GraphicsUnit.Pixel;

                    
                    // The canvas scale maps the base size onto the enlarged metafile, for example
                    // 200 to 400 gives a factor of 2.
                    Aspose.Cells.Internal.Rendering.GarmenixCanvas canvas = apsgf.ToGarmenixCanvas();

                    //Set the transform for emf size.                
                    canvas.RenderTransform.Scale(width / (float)mWidth, height / (float)mHeight);
                    


                    Aspose.Cells.Internal.Rendering.GdiRenderer render = new Aspose.Cells.Internal.Rendering.GarmenixEmfRender(this.mTextHandler);

                    render.Render(canvas, mGr);

                    render.EndDocument();
                }
                else
                {
                    SaveRootTransorm(mGr.Transform);                    

                    mShapeDrawing.Render();
                }
            }
            finally
            {
                f.Dispose();
            }

            // The header gets the scaled size when the canvas path was used and the base size
            // otherwise.
            if (!IsInternalCall && mImageOption.ResolutionBeSet)
            {
                ModifyEmfHeader(mSaveStream, width, height, mImageOption.HorizontalResolution, mImageOption.VerticalResolution);

                mstream.Seek(0, SeekOrigin.Begin);
            }
            else
            {

                ModifyEmfHeader(mSaveStream, mWidth, mHeight, mImageOption.HorizontalResolution, mImageOption.VerticalResolution);
            }
        }

        /// <summary>
        /// Patches a finished EMF header in place using the standard layout: the frame in
        /// hundredths of a millimetre at byte 24, the device size in pixels at 72 and in
        /// millimetres at 80. Leaves the stream rewound to its start.
        /// </summary>
        internal static void ModifyEmfHeader(Stream stream, int width, int height, float dpiX, float dpiY)
        {
            //Now modify EMF HEADER

            //So far this only works on little endian platforms, that is on most common
            //desktop systems.

            // Get the busy body.
            stream.Seek(72, SeekOrigin.Begin);
            byte[] bytes = new byte[8];
            stream.Read(bytes, 0, 8);
            // Reads device pixels then device millimetres, the second read continuing at byte 80.
            int deviceWidth = BitConverter.ToInt32(bytes, 0);
            int deviceHeight = BitConverter.ToInt32(bytes, 4);
            byte[] bytes1 = new byte[8];
            stream.Read(bytes1, 0, 8);
            int dimensionWidth = BitConverter.ToInt32(bytes1, 0);
            int dimensionHeight = BitConverter.ToInt32(bytes1, 4);
            //Get the device to physical device size ratio
            float ratio2width = (float)(deviceWidth / (dimensionWidth / 25.4f));
            float ratio2height = (float)(deviceHeight / (dimensionHeight / 25.4f));
            float width2d = (float)ratio2width / dpiX;
            float height2d = (float)ratio2height / dpiY;

            // Frame extent in hundredths of a millimetre: width 97 at 96 dpi gives 96/96*25.4*100
            // = 2540.
            int size1 = (int)(((float)(width - 1) / dpiX * 25.4f) * 100);
            int size2 = (int)(((float)(height - 1) / dpiY * 25.4f) * 100);

            //Set to blank to avoid mess
            stream.Seek(24, SeekOrigin.Begin);
            // Frame left and top become 0, right and bottom the computed extents.
            stream.Write(BitConverter.GetBytes(0), 0, 4);
            stream.Write(BitConverter.GetBytes(0), 0, 4);
            stream.Write(BitConverter.GetBytes(size1), 0, 4);
            stream.Write(BitConverter.GetBytes(size2), 0, 4);

            //Change the new size in the frame.
            stream.Seek(72, SeekOrigin.Begin);
            // Scales the device size by dpi over the reference density: 1920 px at 96 with dpiX
            // 192 becomes 3840.
            stream.Write(BitConverter.GetBytes((int)(deviceWidth / width2d)), 0, 4);
            stream.Write(BitConverter.GetBytes((int)(deviceHeight / height2d)), 0, 4);
            stream.Seek(0, SeekOrigin.Begin);
        }

		public override Bitmap GetBitmap()
		{
			// An EMF target has no bitmap, so this always throws.
			throw new InvalidOperationException(@"Calls wrong method!");
		}

		public override void DisposeGraphics()
		{
			// Safe to call repeatedly; mGr is cleared after the first dispose.
			if ( mGr != null )
			{
				mGr.Dispose();
				mGr = null;
			}
		}

		public override void Dispose()
		{
			DisposeGraphics();
		}

		public override void SetSmoothingMode(SmoothingMode smoothingMode, bool force)
		{
            // A forced call always applies; otherwise a mode the user set in the options wins.
            if (force || !this.mImageOption.IsSmoothingModeBeSet)
            {
                SmoothingMode = smoothingMode;
            }
		}

        public override void SetTextRenderingHint(System.Drawing.Text.TextRenderingHint textRenderingHint, bool force)
        {
            // Same rule as SetSmoothingMode: an explicit option is kept unless force is true.
            if (force || !this.mImageOption.IsTextRenderingHintBeSet)
            {
                TextRenderingHint = textRenderingHint;
            }
        }

        /// <summary>
        /// Ties cleanup of the recording resources to cleanup of the parent's Graphics, so one
        /// Dispose call releases both.
        /// </summary>
        private class FinallyGraphicsDispose : FinallyGraphics
        {
            NativeEmfGraphics parent;
            internal FinallyGraphicsDispose(NativeEmfGraphics p)
            {
                parent = p;
            }

            /// <summary>
            /// The finalizer runs the same cleanup if Dispose was never called.
            /// </summary>
            ~FinallyGraphicsDispose()
            {
                Dispose();
            }

            public override void Dispose()
            {
                base.Dispose();
                parent.Dispose();
            }

        }

	}
}
