/*
 * Encodes rendered page bitmaps into one multi-frame TIFF. OnBeginPage writes any bitmap still
 * held as a non-final frame and then takes the base class's current bitmap; OnEndPage writes the
 * held bitmap as the final frame and drops the TIFF image. WritePage starts the image with Save on
 * its first frame and appends later frames with SaveAdd, so tiffImage and pageBitmap carry the
 * state between calls.
 */
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
internal sealed class ImageTiffWriter : RenderSurfaceBase
{
                /// <summary>
                /// Container image for the current TIFF; it is null before the first frame and
                /// again after OnEndPage, and WritePage uses that to choose between Save and
                /// SaveAdd.
                /// </summary>
                private Image tiffImage;
                /// <summary>
                /// Bitmap waiting to be encoded; WritePage disposes it and sets it back to null.
                /// </summary>
                private Bitmap pageBitmap;
                internal override void DisposeResources(bool disposing)
                {
                        if (disposing && tiffImage != null)
                        {
                                tiffImage.Dispose();
                        }
                        base.DisposeResources(disposing);
                }
                /// <summary>
                /// Returns the first installed encoder whose MIME type matches exactly, or null
                /// when none does.
                /// </summary>
                private ImageCodecInfo FindEncoder(string mimeType)
                {
                        ImageCodecInfo[] imageEncoders = ImageCodecInfo.GetImageEncoders();
                        foreach (ImageCodecInfo imageCodecInfo in imageEncoders)
                        {
                                if (imageCodecInfo.MimeType == mimeType)
                                {
                                        return imageCodecInfo;
                                }
                        }
                        return null;
                }
                internal override RenderFactory<ImagingTypes.PropertyKey, RequestHandler>.abgq CreateFactory()
                {
                        RenderFactory<ImagingTypes.PropertyKey, RequestHandler>.abgq factory = new RenderFactory<ImagingTypes.PropertyKey, RequestHandler>.abgq();
                        factory.gzlk(default(RenderFactory<ImagingTypes.PropertyKey, RequestHandler>.abgr));
                        return factory;
                }
                /// <summary>
                /// The held bitmap is written before a new one is taken, so it is not lost; on the
                /// first call nothing is held and WritePage returns at once.
                /// </summary>
                internal override void OnBeginPage()
                {
                        this.WritePage(false);
                        base.GetGraphics().Dispose();
                        this.pageBitmap = base.GetBitmap();
                }
                internal override void OnEndPage()
                {
                        // Writes the held bitmap with LastFrame; disposing and clearing tiffImage
                        // then makes the next WritePage start a new image through Save.
                        this.WritePage(true);
                        if (this.tiffImage != null)
                        {
                                this.tiffImage.Dispose();
                                this.tiffImage = null;
                        }
                }
                private void WritePage(bool isLast)
                {
                        if (this.pageBitmap == null)
                        {
                                return;
                        }
                        // When either checked unit equals Unit.fjbe, the bitmap's horizontal and
                        // vertical resolution are set from the context's two values converted to
                        // Unit.fjbn before encoding.
                        if (base.GetRenderContext().dlpo().batl().cfhu().cxyi().gewz().egfg() == Unit.fjbe || base.GetRenderContext().dlpo().batl().cfhu().cxyi().gewx().egfg() == Unit.fjbe)
                        {
                                this.pageBitmap.SetResolution((float)base.GetRenderContext().dlpo().__ncfbbee35ed8f0cebb98cd5e7().ckui(Unit.fjbn), (float)base.GetRenderContext().dlpo().get_Height().ckui(Unit.fjbn));
                        }
                        if (this.tiffImage == null)
                        {
                                // The memory stream is not disposed, because an image from
                                // Image.FromStream needs its stream for as long as the image
                                // lives.
                                MemoryStream memoryStream = new MemoryStream();
                                // The bitmap is round-tripped through TIFF in memory, and the
                                // reloaded image, not pageBitmap, becomes the container that later
                                // frames are added to.
                                this.pageBitmap.Save(memoryStream, ImageFormat.Tiff);
                                this.tiffImage = Image.FromStream(memoryStream);
                                ImageCodecInfo imageCodecInfo = this.FindEncoder(StringTable5.Lookup(-844738637));
                                EncoderParameters encoderParameters;
                                // SaveFlag 18 is EncoderValue.MultiFrame, which opens a
                                // multi-frame file; 19 is EncoderValue.LastFrame, added only for a
                                // final frame, so a single-page document is opened and closed by
                                // this one Save.
                                if (isLast)
                                {
                                        encoderParameters = new EncoderParameters(3);
                                        // Compression takes the context's mode, widened to long
                                        // for the EncoderParameter constructor.
                                        encoderParameters.Param[0] = new EncoderParameter(global::System.Drawing.Imaging.Encoder.Compression, (long)(int)base.GetRenderContext().dlpo().GetMode());
                                        encoderParameters.Param[1] = new EncoderParameter(global::System.Drawing.Imaging.Encoder.SaveFlag, 18L);
                                        encoderParameters.Param[2] = new EncoderParameter(global::System.Drawing.Imaging.Encoder.SaveFlag, 19L);
                                }
                                else
                                {
                                        encoderParameters = new EncoderParameters(2);
                                        encoderParameters.Param[0] = new EncoderParameter(global::System.Drawing.Imaging.Encoder.Compression, (long)(int)base.GetRenderContext().dlpo().GetMode());
                                        encoderParameters.Param[1] = new EncoderParameter(global::System.Drawing.Imaging.Encoder.SaveFlag, 18L);
                                }
                                this.tiffImage.Save(base.GetRenderContext().ckep(), imageCodecInfo, encoderParameters);
                        }
                        else
                        {
                                EncoderParameters encoderParameters;
                                // Later frames use 23, EncoderValue.FrameDimensionPage, to add a
                                // page. Example: frames written with isLast false, false, true go
                                // through Save with MultiFrame, then SaveAdd with
                                // FrameDimensionPage, then SaveAdd with FrameDimensionPage and
                                // LastFrame.
                                if (isLast)
                                {
                                        encoderParameters = new EncoderParameters(3);
                                        encoderParameters.Param[0] = new EncoderParameter(global::System.Drawing.Imaging.Encoder.Compression, (long)(int)base.GetRenderContext().dlpo().GetMode());
                                        encoderParameters.Param[1] = new EncoderParameter(global::System.Drawing.Imaging.Encoder.SaveFlag, 23L);
                                        encoderParameters.Param[2] = new EncoderParameter(global::System.Drawing.Imaging.Encoder.SaveFlag, 19L);
                                }
                                else
                                {
                                        encoderParameters = new EncoderParameters(2);
                                        encoderParameters.Param[0] = new EncoderParameter(global::System.Drawing.Imaging.Encoder.Compression, (long)(int)base.GetRenderContext().dlpo().GetMode());
                                        encoderParameters.Param[1] = new EncoderParameter(global::System.Drawing.Imaging.Encoder.SaveFlag, 23L);
                                }
                                this.tiffImage.SaveAdd(this.pageBitmap, encoderParameters);
                        }
                        // Disposing and clearing the bitmap keeps the same page from being written
                        // twice.
                        this.pageBitmap.Dispose();
                        this.pageBitmap = null;
                }
}
