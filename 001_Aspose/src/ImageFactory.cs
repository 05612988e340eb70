/// <summary>
/// Picks and sets up a render context for a drawing area of a given pixel size. Kind 1 gives
/// DisplayGraphics for EMF. For any other format, kind 1 gives a GDI+ bitmap sized from the
/// resolution and fixed-size options, with its Graphics scaled so that drawing in the original
/// coordinates fills it, wrapped in ImageWriter2. Any other kind gives a BitmapRenderer. Only on
/// the kind 1 path is a given state object told the chosen context.
/// </summary>
internal sealed class ImageFactory {

    public ImageFactory() {
    }

    /// <summary>
    /// RasterKind is the only value CreateRenderer tests; MetafileKind and any unknown kind take
    /// the BitmapRenderer path.
    /// </summary>
    internal static readonly int RasterKind = 1;
    internal static readonly int MetafileKind = 2;

    public static ITextMeasurer CreateEmptyRenderer() {
        return new GraphicsMeasurer();
    }

    public static RenderContext CreateRenderer(int kind, int width, int height, System.Drawing.Imaging.ImageFormat format, Aspose.Cells.Rendering.ImageOrPrintOptions options, System.IO.Stream output, IStateFlags state, AbstractTextRenderer textRenderer) {
        // A non-positive width or height returns null before any GDI+ object exists, so callers
        // must handle null.
        if (width <= 0 || height <= 0) {
            return null;
        }

        if (kind == RasterKind) {
            RenderContext context = null;
            if (format.Equals(System.Drawing.Imaging.ImageFormat.Emf)) {
                context = new DisplayGraphics(width, height, options, output, state, textRenderer);
            } else {
                float dpi;
                System.Drawing.Bitmap probe;
                System.Drawing.Graphics graphics;
                float scaleX, scaleY, transformX, transformY;
                System.Drawing.Image source;
                System.Drawing.Graphics overlayGraphics;
                System.Drawing.Bitmap bitmap;
                System.IO.Stream pictureStream;
                // With resolution applied and a hidden state, a bitmap of the requested size is
                // used as is, with no scaling.
                if (options != null && options.ApplyResolution && state != null && state.IsHidden()) {
                    System.Drawing.Bitmap overlay = new System.Drawing.Bitmap(width, height);
                    overlayGraphics = System.Drawing.Graphics.FromImage(overlay);
                    using (System.Drawing.SolidBrush overlayBrush = new System.Drawing.SolidBrush(System.Drawing.Color.Empty)) {
                        overlayGraphics.FillRectangle(overlayBrush, 0, 0, width, height);
                    }
                    context = new ImageWriter2(overlayGraphics, overlay, format, options, output, state, textRenderer);
                    context.ActiveSettings(new GraphicsMeasurer(overlayGraphics));
                } else {
                    // scaleX and scaleY default to 96 and then take the option resolutions, but
                    // they reach the transform only in the fixed-size case.
                    dpi = UnitConverter3.GetDpi();
                    scaleX = 96f;
                    scaleY = 96f;
                    if (options != null) {
                        scaleX = options.HorizontalResolution;
                        scaleY = options.VerticalResolution;
                        if (options.HasFixedSize()) {
                            // Fixed-size example: width 200 to FixedWidth 400 gives 2, and height
                            // 100 to FixedHeight 300 gives 3; with KeepAspectRatio both become 2,
                            // so the bitmap is 400 by 200.
                            scaleX = (float) options.FixedWidth / (float) width;
                            scaleY = (float) options.FixedHeight / (float) height;
                            if (options.KeepAspectRatio) {
                                scaleY = scaleX = System.Math.Min(scaleX, scaleY);
                            }

                            width = (int) System.Math.Round((double) (width * scaleX));
                            height = (int) System.Math.Round((double) (height * scaleY));
                        } else if (options.ApplyResolution) {
                            // Resolution example with dpi 96: width 200 at HorizontalResolution
                            // 192 gives 200*192/96+0.5 = 400.5, truncated to 400.
                            width = (int) (width * options.HorizontalResolution / dpi + 0.5f);
                            height = (int) (height * options.VerticalResolution / dpi + 0.5f);
                        }
                    }

                    // A 1x1 probe reveals the resolution new bitmaps get. If it differs from dpi,
                    // the size is compensated: dpi 96 and probe 120 turn width 400 into
                    // 400*96/120+0.5 = 320.5, so 320, and the transform later takes the same 0.8
                    // factor.
                    probe = new System.Drawing.Bitmap(1, 1);
                    bool resolutionDiffers = false;
                    if (!Aspose.Cells.CellsHelper.IgnoresResolution(probe) && probe.HorizontalResolution != dpi) {
                        resolutionDiffers = true;
                        width = (int) (width * dpi / probe.HorizontalResolution + 0.5f);
                        height = (int) (height * dpi / probe.VerticalResolution + 0.5f);
                    }

                    bitmap = new System.Drawing.Bitmap(width, height);
                    // For a hidden state carrying ShapeOptions2, the property items of the shape's
                    // picture are copied onto the new bitmap; a missing or empty picture stream
                    // disposes both bitmaps and returns null.
                    if (state != null && state.IsHidden()) {
                        ShapeOptions2 shapeOptions = state as ShapeOptions2;
                        if (shapeOptions != null) {
                            pictureStream = DrawingUtils.GetPictureStream((Aspose.Cells.Drawing.Picture) (object) shapeOptions.Source);
                            if (pictureStream == null || pictureStream.Length == 0L) {
                                probe.Dispose();
                                bitmap.Dispose();
                                return null;
                            }

                            // Any failure while loading the picture or copying its properties is
                            // swallowed, leaving the bitmap without them.
                            try {
                                source = System.Drawing.Image.FromStream(pictureStream);
                                try {
                                    if (source.PropertyIdList.Length != 0) {
                                        foreach (System.Drawing.Imaging.PropertyItem item in source.PropertyItems) {
                                            bitmap.SetPropertyItem(item);
                                        }
                                    }
                                } finally {
                                    if (source != null) {
                                        source.Dispose();
                                    }
                                }
                            } catch {
                            }
                        }
                    }

                    graphics = System.Drawing.Graphics.FromImage(bitmap);
                    transformX = 1f;
                    transformY = 1f;
                    // The fixed-size case reuses the size factors so content drawn at the original
                    // size fills the enlarged bitmap; the resolution case divides by the Graphics
                    // DPI instead.
                    if (options != null) {
                        if (options.HasFixedSize()) {
                            transformX = scaleX;
                            transformY = scaleY;
                        } else if (options.ApplyResolution) {
                            transformX *= options.HorizontalResolution / graphics.DpiX;
                            transformY *= options.VerticalResolution / graphics.DpiY;
                        }
                    }

                    if (resolutionDiffers) {
                        transformX *= (float) dpi / probe.HorizontalResolution;
                        transformY *= (float) dpi / probe.VerticalResolution;
                    }

                    probe.Dispose();
                    graphics.ScaleTransform(transformX, transformY);
                    // JPEG has no alpha channel, so its background is painted white; other formats
                    // are filled with Color.Empty, whose alpha is zero.
                    if (format == System.Drawing.Imaging.ImageFormat.Jpeg) {
                        using (System.Drawing.SolidBrush whiteBrush = new System.Drawing.SolidBrush(System.Drawing.Color.White)) {
                            graphics.FillRectangle(whiteBrush, 0, 0, width, height);
                        }
                    } else {
                        using (System.Drawing.SolidBrush clearBrush = new System.Drawing.SolidBrush(System.Drawing.Color.Empty)) {
                            graphics.FillRectangle(clearBrush, 0, 0, width, height);
                        }
                    }

                    context = new ImageWriter2(graphics, bitmap, format, options, output, state, textRenderer);
                    context.ActiveSettings(new GraphicsMeasurer(graphics));
                }
            }

            // Only the kind 1 path reaches this, so BitmapRenderer results are never passed to
            // SetMode.
            if (state != null) {
                state.SetMode(context);
            }

            return context;
        }

        // Text for this renderer is measured by a TextMeasurer built on the renderer itself rather
        // than on a GDI+ Graphics.
        BitmapRenderer renderer = new BitmapRenderer(width, height, format, options, output, state, textRenderer);
        renderer.ActiveSettings(new TextMeasurer(renderer));
        return renderer;
    }

    /// <summary>
    /// A null options object is replaced by new PNG options; the call always takes the raster path
    /// with PNG output, no stream and no state.
    /// </summary>
    public static RenderContext CreateDefaultRenderer(int width, int height, Aspose.Cells.Rendering.ImageOrPrintOptions options) {
        if (options == null) {
            options = new Aspose.Cells.Rendering.ImageOrPrintOptions();
            options.ImageType = Aspose.Cells.Drawing.ImageType.Png;
        }

        return CreateRenderer(RasterKind, width, height, System.Drawing.Imaging.ImageFormat.Png, options, (System.IO.Stream) null, (IStateFlags) null, new DefaultRenderHandler());
    }
}
