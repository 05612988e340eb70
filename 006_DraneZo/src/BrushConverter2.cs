/*
 * Turns GDI+-style brushes and pen settings into PDF drawing state. ApplyFill is the entry point
 * for brushes: solid colours become RGB colour calls plus, when translucent, a named ExtGState
 * with a CA or ca alpha; textures and linear gradients go through CreatePatternSource.
 * CreatePatternSource builds a form object holding one image: gradients are first rasterized by
 * RasterizeGradient into a BitmapTexture, and flip-tiled textures are pre-mirrored by
 * ApplyFlipTiling before encoding. The static gstate fields cache alpha-to-name mappings across
 * calls for one resources dictionary. GetDashArray turns a DashStyle into a width-scaled dash
 * array, and the GetLineCap, GetLineJoin and GetDashCap helpers map pen settings to their PDF
 * counterparts.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;

/// <summary>
/// Stateless apart from the static ExtGState name caches below, which ApplyFill reads and writes on
/// every translucent solid fill.
/// </summary>
internal sealed class BrushConverter2
{
    /// <summary>
    /// Shared by every call and every document. It is reset when a resources dictionary
    /// without an ExtGState entry, or other resources than the last ones, are met in ApplyFill.
    /// </summary>
    private static int gstateCounter;

    /// <summary>
    /// Maps a fill alpha in the range 0 to 1 to the ExtGState name made for it in gstateResources,
    /// so a repeated alpha reuses one entry instead of adding another.
    /// </summary>
    private static Dictionary<float, string> gstateNames = new Dictionary<float, string>();

    /// <summary>
    /// Same as gstateNames, for stroke alphas.
    /// </summary>
    private static Dictionary<float, string> strokeGstateNames = new Dictionary<float, string>();

    /// <summary>
    /// Resources that gstateNames, strokeGstateNames and gstateCounter currently belong to.
    /// </summary>
    private static object gstateResources;

    /// <summary>
    /// Adapts an ImageAsset to TextureBrushSource; every getter and setter reads or writes the
    /// wrapped asset, except the palette, which is converted once and cached.
    /// </summary>
    public sealed class BitmapTexture : TextureBrushSource, IDocumentSession2, ITypedObject, IDisposable
    {
        internal ImageAsset image;

        /// <summary>
        /// Cached result of GetPalette; null until the first call finds colour data on the image.
        /// </summary>
        private Color[] palette;

        public BitmapTexture(ImageAsset source)
        {
            image = source;
        }

        /// <summary>
        /// Converts the values from image.elso() with ArgbColorMapper.ToColor on the first call and
        /// keeps the array, so later changes to the asset's values are not seen. Returns null while
        /// image.elso() is null.
        /// </summary>
        public Color[] GetPalette()
        {
            if (image.elso() != null && palette == null)
            {
                palette = new Color[image.elso().Length];
                for (var i = 0; i < image.elso().Length; i++)
                {
                    palette[i] = ArgbColorMapper.ToColor(image.elso()[i]);
                }
            }

            return palette;
        }

        public byte[] GetImageData()
        {
            var byteArr = image.elsl();
            return byteArr;
        }

        public RectangleF GetBounds()
        {
            var bounds = image.elsq();
            return bounds;
        }

        public float GetOpacity()
        {
            var opacity = image.GetScale();
            return opacity;
        }

        public void SetOpacity(float value)
        {
            image.SetScale(value);
        }

        /// <summary>
        /// Runs MatrixConverter.barq on the asset's matrix before converting that same matrix to
        /// the IMatrix form.
        /// </summary>
        public IMatrix __n61539af336ddbed0f184c026()
        {
            MatrixConverter.barq(image.asnr());
            return PdfUtilities.ToPdfMatrix(image.asnr());
        }

        public void __nfcdd9bdfe245039106118f36(IMatrix matrix)
        {
            image.asns(PdfUtilities.ToMatrixValues(matrix));
        }

        public BrushKind Type => BrushKind.Texture;

        /// <summary>
        /// Only drops the two references; the ImageAsset is not disposed here, and any later call
        /// that reaches image will fail.
        /// </summary>
        public void Dispose()
        {
            image = null;
            palette = null;
        }

        /// <summary>
        /// Converts between the asset's WrapMode and PatternTileMode through PdfUtilities in both
        /// directions.
        /// </summary>
        public PatternTileMode GetOptions()
        {
            var wrapMode = image.asnt();
            return PdfUtilities.ToPdfWrapMode(wrapMode);
        }

        public void SetOptions(PatternTileMode mode)
        {
            image.asnu(PdfUtilities.ToSystemWrapMode(mode));
        }
    }

    /// <summary>
    /// Reports whether any pixel has an alpha below 255. LockBits converts the view to 32bpp ARGB,
    /// whose bytes are stored blue, green, red, alpha, so the scan starts at offset 3 and steps by
    /// 4. A single pixel with alpha 254 returns true.
    /// </summary>
    private static bool HasTransparency(Bitmap bitmap)
    {
        bool result;
        Rectangle rect = new Rectangle(0, 0, bitmap.Width, bitmap.Height);
        // UnlockBits runs in the finally block, so the bitmap is released even when the copy or
        // scan throws.
        BitmapData bitmapData = bitmap.LockBits(rect, ImageLockMode.ReadWrite, PixelFormat.Format32bppArgb);
        try
        {
            byte[] rgbValues = new byte[bitmapData.Height * bitmapData.Stride];
            Marshal.Copy(bitmapData.Scan0, rgbValues, 0, rgbValues.Length);
            for (int i = 3; i < rgbValues.Length; i += 4)
            {
                if (rgbValues[i] != byte.MaxValue)
                {
                    result = true;
                    return result;
                }
            }
            result = false;
        }
        finally
        {
            bitmap.UnlockBits(bitmapData);
        }

        return result;
    }

    /// <summary>
    /// Builds a form object that draws a texture brush's image, scaled to its pixel size, with
    /// matrix and the brush's own matrix combined into the form's matrix entry. Only Texture
    /// brushes are accepted; gradients must be rasterized first (see CreatePatternSource).
    /// </summary>
    internal static FormXObject CreateImageObject(ITypedObject brush, ContentStream2 content, Matrix matrix)
    {
        FormXObject form;
        // Placeholder size; every texture path replaces it with the real or tiled pixel size.
        var width = 8;
        var height = 8;
        EncodedResult encoded = null;
        var hasAlpha = false;
        var isJpeg = false;
        var isFlipped = false;
        var useImageStream = true;
        string imageName;
        // Any other brush kind falls through to the exception at the end.
        if (brush.Type == BrushKind.Texture)
        {
            var texture = brush as TextureBrushSource;
            var flipVertically = true;
            using (var canvas = new RasterCanvas(texture.GetImageData()))
            {
                // A JPEG source is never scanned for transparency, so hasAlpha stays false for it.
                isJpeg = ImageFormat.Jpeg.Equals(canvas.fvpl().RawFormat);
                if (!isJpeg)
                {
                    hasAlpha = HasTransparency(canvas.fvpl());
                }

                // Only the three flip modes need the image mirrored into a larger tile; plain
                // tiling and clamp keep the image as is.
                var wrapMode = PdfUtilities.ToSystemWrapMode(texture.GetOptions());
                switch (wrapMode)
                {
                    case WrapMode.TileFlipX:
                    case WrapMode.TileFlipY:
                    case WrapMode.TileFlipXY:
                        isFlipped = true;
                        break;
                }

                byte[] imageBytes;
                // An unflipped JPEG passes the texture's original bytes and the decoded size
                // straight through, with no re-encoding.
                if (isJpeg && !isFlipped)
                {
                    width = canvas.fvpl().Width;
                    height = canvas.fvpl().Height;
                    imageBytes = texture.GetImageData();
                }
                else
                {
                    // Flip modes double the tile size; for example, a 16 by 10 image with
                    // TileFlipX becomes 32 by 10.
                    using (var tiled = ApplyFlipTiling(canvas, texture))
                    {
                        width = tiled.fvpf();
                        height = tiled.fvpg();
                        // Transparent images take the raw-sample path, because JPEG cannot carry
                        // alpha; opaque non-JPEG and flipped JPEG images are re-encoded as JPEG,
                        // which is lossy.
                        if (hasAlpha)
                        {
                            encoded = tiled.fvqd(false, false);
                            imageBytes = encoded.fnlr();
                            useImageStream = false;
                        }
                        else
                        {
                            using (var memoryStream = new MemoryStream())
                            {
                                tiled.fvpl().Save(memoryStream, ImageFormat.Jpeg);
                                imageBytes = memoryStream.ToArray();
                            }
                        }
                    }
                }

                // The form's bounding box is 0, 0, width, height in image pixels, so one image
                // pixel maps to one form unit before the matrix is applied.
                form = new FormXObject(content.__n10233bd7c0f5e06ca6539c37(), ModeKind.Opaque, new[]
                {
                    0d, 0d, width, height
                }, width, height);
                Appearance appearance = null;
                // JPEG bytes go through ImageSource3 and BuildImageObject, are registered through
                // fpxr, and take their resource name from gbtc; raw samples take the fqbx path
                // instead.
                if (useImageStream)
                {
                    var source = new ImageSource3();
                    source.DataStream(new MemoryStream(imageBytes));
                    appearance = DraneZo.XImageCollection.BuildImageObject(source, form.gyrk().__n10233bd7c0f5e06ca6539c37());
                    PdfObjectFactory.fpxr((INodeContainer)form.gyrk().__n10233bd7c0f5e06ca6539c37(), form.gyrk().__n10233bd7c0f5e06ca6539c37()
                        .GetStyle().__nef2440aa2bac8786f18bb920(), 0, (PdfObject)appearance);
                    imageName = ((ResourceChangeRecord)(object)form.gyrk().__n10233bd7c0f5e06ca6539c37()).gbtc(appearance).__n66c50a9713a01a8922d97bdf();
                }
                else
                {
                    // Builds the image object from the samples as 8-bit DeviceRGB at the tiled
                    // size.
                    appearance = (Appearance)(object)PdfObjectFactory.fqbx(form.gyrk().__n10233bd7c0f5e06ca6539c37(), width, height,
                        PdfObjectFactory.fqap(ColorSpaceKind4.DeviceRGB), 8, imageBytes);
                    // The soft mask is attached only when the encoder returned a result whose
                    // fnlt() is true, using the bytes from fnls().
                    if (encoded != null && encoded.fnlt())
                    {
                        AddSoftMask(encoded.fnls(), width, height, form.gyrk().__n10233bd7c0f5e06ca6539c37(), appearance);
                    }

                    imageName = ((PdfImage)(object)appearance).__n66c50a9713a01a8922d97bdf().__n66c50a9713a01a8922d97bdf();
                }

                // The brush's own matrix is applied after the caller's matrix; Matrix.Multiply
                // prepends by default, so the texture transform acts first on a point.
                var textureSource = brush as TextureBrushSource;
                if (textureSource != null &&
                    textureSource.__n61539af336ddbed0f184c026() != null)
                {
                    matrix.Multiply(PdfUtilities.ToSystemMatrix(textureSource.__n61539af336ddbed0f184c026()));
                }

                // The combined matrix is stored on the form as a six-number array of doubles.
                var matrixArray = PdfObjectFactory.fpya((INodeContainer)appearance, Array.ConvertAll(matrix.Elements, value => (double)value));
                form.gyrl().__n60ce7a6f460d0f6727ed136b().Add(StringTable5.Lookup(-844916127), (PdfObject)matrixArray);
                // Read as the six entries of an affine matrix, width, 0, 0, -height, 0, height
                // stretch the unit square to width by height and turn it upside down, moving its
                // bottom edge up by height; the other branch stretches without flipping.
                if (flipVertically)
                {
                    form.gyrk().__nbacb9efea5ff1278733866ee().__n83f259e492fdbd07450ad366(width, 0d, 0d, -height, 0d, height);
                }
                else
                {
                    form.gyrk().__nbacb9efea5ff1278733866ee().__n83f259e492fdbd07450ad366(width, 0d, 0d, height, 0d, 0d);
                }

                // Draws the image under the name found above; the true flag set next on the same
                // object follows the drawing.
                form.gyrk().__nbacb9efea5ff1278733866ee().__n192eb93f8884eab34e1805fd().__n8efc99603aa95e304c5616d5(imageName);
                form.gyrk().__ne92ffef97667ab3b3be42929(true);
            }

            return form;
        }

        // Reached for every brush kind other than Texture.
        throw new InvalidOperationException(StringTable5.Lookup(-844174059));
    }

    /// <summary>
    /// Stores alpha as a separate Flate-compressed 8-bit image at the same width and height and
    /// links it from image under a key from StringTable5.
    /// </summary>
    private static void AddSoftMask(byte[] alpha, int width, int height, INodeContainer container, Appearance image)
    {
        var codec = ArrayFactory.Create(FilterKind.Flate);
        INamedNodeCollection parameters = new PdfDictionary(container);
        Appearance wrapper = new ItemWrapper(container);
        // Compresses the alpha bytes first; the parameters dictionary is handed to both the
        // compressor and the stream setup.
        var buffer = CipherFactory.Create(FilterKind.Flate).__n6c04551140b4a8a87170a6d6(alpha, new object[]
        {
            parameters
        });
        wrapper.__nb86fcbca087e7fd5a0207988().__n4be72720cc09fd5fa2d1daba(codec, parameters,
            new MemoryStream(buffer));
        // The mask stream is registered as its own object, so the image links to it through the
        // returned reference rather than holding it inline.
        var reference = PdfObjectFactory.fpxr(container, container.GetStyle().__nef2440aa2bac8786f18bb920(), 0, (PdfObject)wrapper);
        image.__n60ce7a6f460d0f6727ed136b().Set(StringTable5.Lookup(-845036517), (PdfObject)reference);
        ((INamedNodeCollection)wrapper).Set(StringTable5.Lookup(-845034253), new PdfNumber(8.0));
        ((INamedNodeCollection)wrapper).Set(StringTable5.Lookup(-845037446), new PdfName(StringTable5.Lookup(-844685079)));
        ((INamedNodeCollection)wrapper).Set(StringTable5.Lookup(-844737428), new PdfNumber(width));
        ((INamedNodeCollection)wrapper).Set(StringTable5.Lookup(-844739764), new PdfNumber(height));
        ((INamedNodeCollection)wrapper).Set(StringTable5.Lookup(-844737472), new PdfName(StringTable5.Lookup(-845082739)));
        ((INamedNodeCollection)wrapper).Set(StringTable5.Lookup(-845039016), new PdfName(StringTable5.Lookup(-845004206)));
    }

    /// <summary>
    /// Reads the palette as old and new colour pairs: even index is the old colour and the
    /// following odd index its replacement. A five-entry palette yields two mappings, and the fifth
    /// entry is ignored.
    /// </summary>
    private static void ApplyColorRemap(TextureBrushSource texture, ImageAttributes attributes)
    {
        if (texture.GetPalette() == null)
        {
            return;
        }

        // Integer division drops a trailing unpaired colour.
        var array = new ColorMap[texture.GetPalette().Length / 2];
        for (var i = 0; i < array.Length; i++)
        {
            var colorMap = new ColorMap
            {
                OldColor = texture.GetPalette()[i * 2],
                NewColor = texture.GetPalette()[(i * 2) + 1]
            };
            array[i] = colorMap;
        }

        attributes.SetRemapTable(array);
    }

    /// <summary>
    /// float.MinValue marks an unset opacity, leaving the attributes unchanged.
    /// </summary>
    private static void ApplyOpacity(TextureBrushSource texture, ImageAttributes attributes)
    {
        if (texture.GetOpacity() == float.MinValue)
        {
            return;
        }

        var colorMatrix = new ColorMatrix();
        // Entry [3,3] scales alpha, so 0.5 halves every pixel's alpha while leaving colour
        // untouched.
        colorMatrix[3, 3] = texture.GetOpacity();
        attributes.SetColorMatrix(colorMatrix, ColorMatrixFlag.Default, ColorAdjustType.Bitmap);
    }

    /// <summary>
    /// An empty bounds rectangle selects the whole image; any other bounds are used as given.
    /// </summary>
    private static RectangleF GetSourceRect(TextureBrushSource texture, Image image)
    {
        if (texture.GetBounds() == RectangleF.Empty)
        {
            return new RectangleF(0f, 0f, image.Width, image.Height);
        }

        return texture.GetBounds();
    }

    /// <summary>
    /// Decodes the texture bytes and builds a GDI+ TextureBrush with the palette remap, opacity,
    /// source rectangle, transform and wrap mode of the texture. The image, stream and attributes
    /// are disposed when the method returns.
    /// </summary>
    private static TextureBrush CreateTextureBrush(TextureBrushSource texture)
    {
        using (var imageAttributes = new ImageAttributes())
        using (var imageStream = new MemoryStream(texture.GetImageData()))
        using (var image = Image.FromStream(imageStream))
        {
            ApplyColorRemap(texture, imageAttributes);
            ApplyOpacity(texture, imageAttributes);
            var destRect = GetSourceRect(texture, image);
            // The texture's matrix and wrap mode are copied onto the brush; ApplyFlipTiling
            // replaces the matrix with identity right after.
            var textureBrush = new TextureBrush(image, destRect, imageAttributes)
            {
                Transform = PdfUtilities.ToSystemMatrix(texture.__n61539af336ddbed0f184c026()),
                WrapMode = PdfUtilities.ToSystemWrapMode(texture.GetOptions())
            };
            return textureBrush;
        }
    }

    /// <summary>
    /// Mirrors a texture for the flip wrap modes by painting it into a canvas twice as wide for
    /// TileFlipX, twice as tall for TileFlipY, or both for TileFlipXY. For any other mode the input
    /// canvas itself is returned.
    /// </summary>
    private static RasterCanvas ApplyFlipTiling(RasterCanvas canvas, TextureBrushSource texture)
    {
        var flipX = false;
        var flipY = false;
        var rotation = new Matrix();
        var wrapMode = PdfUtilities.ToSystemWrapMode(texture.GetOptions());
        // Each flip mode sets the same 180-degree rotation; only the flags differ.
        switch (wrapMode)
        {
            case WrapMode.TileFlipX:
                rotation.Rotate(180f);
                flipX = true;
                break;
            case WrapMode.TileFlipY:
                rotation.Rotate(180f);
                flipY = true;
                break;
            case WrapMode.TileFlipXY:
                rotation.Rotate(180f);
                flipX = true;
                flipY = true;
                break;
        }

        // Neither flag set means no flip mode, so no new canvas is made.
        if (!flipX && !flipY)
        {
            return canvas;
        }

        // A 20 by 12 image with TileFlipXY gives a 40 by 24 canvas.
        var result = new RasterCanvas((flipX ? canvas.fvpf() * 2 : canvas.fvpf()), (flipY ? canvas.fvpg() * 2 : canvas.fvpg()));
        using (var scope = new GraphicsScope(result))
        {
            // The brush transform starts at identity so the first half shows the image in its
            // original orientation.
            using (var textureBrush = CreateTextureBrush(texture))
            {
                textureBrush.Transform = new Matrix();
                // Fills the left half unrotated, then multiplies in the rotation and fills from
                // the midpoint rightward.
                if (flipX)
                {
                    scope.GetGraphics().FillRectangle(textureBrush, 0, 0, result.fvpf() / 2, result.fvpg());
                    textureBrush.MultiplyTransform(rotation);
                    scope.GetGraphics().FillRectangle(textureBrush, result.fvpf() / 2, 0, result.fvpf(), result.fvpg());
                }

                // Rotations accumulate on the brush transform across both blocks, so with
                // TileFlipXY the top half is painted after one 180-degree turn and the bottom half
                // after two, over the X pass.
                if (flipY)
                {
                    scope.GetGraphics().FillRectangle(textureBrush, 0, 0, result.fvpf(), result.fvpg() / 2);
                    textureBrush.MultiplyTransform(rotation);
                    scope.GetGraphics().FillRectangle(textureBrush, 0, result.fvpg() / 2, result.fvpf(), result.fvpg());
                }

                return result;
            }
        }
    }

    /// <summary>
    /// Copies the layout's blend factors and positions as they are; GDI+ requires the two arrays to
    /// have the same length.
    /// </summary>
    private static Blend CreateBlend(IPageLayout layout)
    {
        return new Blend
        {
            Factors = layout.__n135ffc0484de601815453f68(),
            Positions = layout.__n103f37036695ee3c00a288be()
        };
    }

    /// <summary>
    /// Copies each gradient stop's colour and position into parallel arrays; stop order is kept,
    /// and the reverse flag is not read.
    /// </summary>
    private static ColorBlend CreateColorBlend(IPageLayout layout, bool reverse)
    {
        var colors = new Color[layout.__n7e2c0e7e2b4f2fd02eb9769e().Length];
        var positions = new float[layout.__n7e2c0e7e2b4f2fd02eb9769e().Length];
        for (var i = 0; i < layout.__n7e2c0e7e2b4f2fd02eb9769e().Length; i++)
        {
            colors[i] = layout.__n7e2c0e7e2b4f2fd02eb9769e()[i].__n50eda80031dd2865c3b391c9();
            positions[i] = layout.__n7e2c0e7e2b4f2fd02eb9769e()[i].__nd55b528eb67b0426e167bbe7();
        }

        return new ColorBlend
        {
            Colors = colors,
            Positions = positions
        };
    }

    /// <summary>
    /// Builds a GDI+ linear gradient from the first and last stop colours over the layout bounds,
    /// using Margin() as the angle in degrees, then applies the layout's matrix, wrap mode, blend
    /// and colour stops.
    /// </summary>
    private static LinearGradientBrush CreateLinearGradientBrush(IPageLayout layout)
    {
        var color = layout.__n7e2c0e7e2b4f2fd02eb9769e()[0].__n50eda80031dd2865c3b391c9();
        var color2 =
            layout.__n7e2c0e7e2b4f2fd02eb9769e()[layout.__n7e2c0e7e2b4f2fd02eb9769e().Length - 1].__n50eda80031dd2865c3b391c9();
        var rect = layout.Bounds();
        // LinearGradientBrush cannot be built on a rectangle with zero width or height, so a zero
        // side becomes 0.001; bounds 5, 5, 10, 0 become 5, 5, 10, 0.001.
        if (rect.Width == 0f || rect.Height == 0f)
        {
            rect = new RectangleF(rect.X, rect.Y, (rect.Width == 0f ? 0.001f : rect.Width),
                (rect.Height == 0f ? 0.001f : rect.Height));
        }

        // The final false keeps the angle from being scaled by the brush transform.
        var linearGradientBrush = new LinearGradientBrush(rect, color, color2, layout.Margin(), false);
        linearGradientBrush.MultiplyTransform(PdfUtilities.ToSystemMatrix(layout.__n61539af336ddbed0f184c026()));
        linearGradientBrush.WrapMode = PdfUtilities.ToSystemWrapMode(layout.GetOptions());
        // Blend is set only when factors exist; the colour stops that follow set interpolation
        // colours over it.
        if (layout.__n135ffc0484de601815453f68() != null)
        {
            linearGradientBrush.Blend = CreateBlend(layout);
        }

        if (layout.__n7e2c0e7e2b4f2fd02eb9769e() != null)
        {
            linearGradientBrush.InterpolationColors = CreateColorBlend(layout, false);
        }

        return linearGradientBrush;
    }

    /// <summary>
    /// Paints a linear gradient into a bitmap and wraps it as a PNG BitmapTexture, keeping the
    /// gradient's wrap mode and transform. The canvas covers the bounds rounded outward to whole
    /// pixels.
    /// </summary>
    internal static TextureBrushSource RasterizeGradient(ITypedObject brush)
    {
        var layout = (IPageLayout)brush;
        var rectangleF = layout.Bounds();
        var left = Math.Floor(rectangleF.X);
        rectangleF = layout.Bounds();
        var bottom = Math.Floor(rectangleF.Y);
        rectangleF = layout.Bounds();
        // Left and bottom round down and right rounds up, so bounds X 2.3 with width 4.5 span
        // pixels 2 to 7.
        var right = Math.Ceiling(rectangleF.X + rectangleF.Width);
        rectangleF = layout.Bounds();
        float top;
        // A zero height takes the width instead, making a square tile; bounds 0, 0, 10, 0 give a
        // 10 by 10 canvas.
        if (rectangleF.Height == 0f)
        {
            rectangleF = layout.Bounds();
            var y = rectangleF.Y;
            rectangleF = layout.Bounds();
            top = y + rectangleF.Width;
        }
        else
        {
            rectangleF = layout.Bounds();
            var y2 = rectangleF.Y;
            rectangleF = layout.Bounds();
            top = y2 + rectangleF.Height;
        }

        var item = new DraneZo.Rectangle(left, bottom, right, Math.Ceiling(top), true);
        // Canvas size is the truncated width and height of the rounded rectangle.
        using (var canvas = new RasterCanvas((int)item.Width, (int)item.Height))
        {
            using (var scope = new GraphicsScope(canvas))
            {
                using (var linearGradientBrush = CreateLinearGradientBrush(layout))
                {
                    using (var memoryStream = new MemoryStream())
                    {
                        // The brush transform is kept for the asset and reset to identity before
                        // painting, so the bitmap holds the untransformed gradient and the matrix
                        // is applied later when the image is placed.
                        var matrix = MatrixConverter.barr(linearGradientBrush.Transform);
                        linearGradientBrush.Transform = new Matrix();
                        // Fills the entire canvas from its origin, not from the bounds' offset.
                        scope.GetGraphics().FillRectangle(linearGradientBrush, 0, 0, canvas.fvpf(), canvas.fvpg());
                        var asset = new ImageAsset(canvas.fvpl());
                        // Marks the asset as PNG, sets its wrap mode from the layout, and stores
                        // the saved matrix with asns.
                        asset.elst(ImageFormat.Png);
                        asset.asnu(PdfUtilities.ToSystemWrapMode(layout.GetOptions()));
                        asset.asns(matrix);
                        return new BitmapTexture(asset);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Texture brushes go straight to CreateImageObject; linear gradients are rasterized first and
    /// then take the same path. Any other kind throws NotSupportedException.
    /// </summary>
    internal static RangedValueSeries CreatePatternSource(ITypedObject brush, ContentStream2 content, Matrix matrix)
    {
        switch (brush.Type)
        {
            case BrushKind.Texture:
                return CreateImageObject(brush, content, matrix);

            case BrushKind.LinearGradient:
                return CreateImageObject(RasterizeGradient(brush), content, matrix);
        }

        throw new NotSupportedException(StringTable5.Lookup(-844913430));
    }

    /// <summary>
    /// Accepts solid, hatch, texture and linear gradient brushes; null and other kinds return
    /// false. A linear gradient is rejected when its bounds, rounded outward as in
    /// RasterizeGradient, give zero width or height.
    /// </summary>
    internal static bool IsRenderable(BrushBase3 brush)
    {
        if (brush == null)
        {
            return false;
        }

        switch (brush.GetTarget())
        {
            case BrushType.SolidColor:
            case BrushType.Hatch:
            case BrushType.Texture:
            case BrushType.LinearGradient:
            {
                // The rectangle repeats RasterizeGradient's rounding, including the width standing
                // in for a zero height, so this check matches the canvas that method would make.
                if (brush.GetTarget() == BrushType.LinearGradient)
                {
                    var layout = (IPageLayout)brush;
                    var rectangle = new DraneZo.Rectangle(Math.Floor(layout.Bounds().X),
                        Math.Floor(layout.Bounds().Y), Math.Ceiling(layout.Bounds().X + layout.Bounds().Width),
                        Math.Ceiling(layout.Bounds().Y + (layout.Bounds().Height == 0f
                            ? layout.Bounds().Width
                            : layout.Bounds().Height)), true);
                    // AreDoublesEqual is used for the zero test instead of ==.
                    if (PdfUtilities.AreDoublesEqual(rectangle.Width, 0.0) || PdfUtilities.AreDoublesEqual(rectangle.Height, 0.0))
                    {
                        return false;
                    }
                }

                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Sets the fill or stroke colour on content for brush. Solid colours set RGB components from 0
    /// to 1, and a colour with alpha below 255 also selects an ExtGState carrying that alpha; other
    /// brushes become a Pattern colour space plus a pattern from CreatePatternSource. Opaque solid
    /// colours never call state.Start.
    /// </summary>
    internal static void ApplyFill(ITypedObject brush, bool stroke, ContentStream2 content, Matrix matrix, IStartable state)
    {
        if (brush.Type == BrushKind.SolidColor)
        {
            var colorSource = (IColorSource2)brush;
            var color = colorSource.GetColor();
            // Stroke and fill use different colour setters; a component of 128 becomes 128 / 255,
            // about 0.502.
            if (stroke)
            {
                content.__n50eda80031dd2865c3b391c9()
                    .__n3d9953dc2f5d1fa2c29206d9(color.R / 255f, color.G / 255f, color.B / 255f);
            }
            else
            {
                content.__n50eda80031dd2865c3b391c9()
                    .__n500ce775858463260e33eae2(color.R / 255f, color.G / 255f, color.B / 255f);
            }

            // Only translucent colours need graphics state; state.Start runs before any resource
            // changes.
            if (color.A < byte.MaxValue)
            {
                state.Start();
                var resources = content.__n10233bd7c0f5e06ca6539c37();
                // A different resources dictionary invalidates all cached names, since they point
                // into the previous dictionary's ExtGState entry.
                if (!ReferenceEquals(gstateResources, resources))
                {
                    gstateNames.Clear();
                    strokeGstateNames.Clear();
                    gstateCounter = 0;
                    gstateResources = resources;
                }
                // The ExtGState dictionary is looked up by key each call; if it is missing it is
                // created and the caches are cleared, because no cached name can exist in a new
                // dictionary.
                var existing = ((INamedNodeCollection)resources)["ExtGState"];
                INamedNodeCollection extGStates;
                if (existing != null)
                {
                    extGStates = existing.__n60ce7a6f460d0f6727ed136b();
                }
                else
                {
                    extGStates = new PdfDictionary((INodeContainer)resources);
                    ((INamedNodeCollection)resources).Add("ExtGState", (PdfObject)extGStates);
                    gstateNames.Clear();
                    strokeGstateNames.Clear();
                    gstateCounter = 0;
                }

                // Alpha 128 becomes 128 / 255, about 0.502, and that float is the cache key, so
                // equal byte alphas share one entry.
                var alpha = color.A / 255f;
                // Stroke and fill alphas are cached separately because they need different keys,
                // CA for stroke and ca for fill, but both draw numbers from the one counter.
                var names = stroke ? strokeGstateNames : gstateNames;
                string name;
                if (names.ContainsKey(alpha))
                {
                    name = names[alpha];
                }
                else
                {
                    // Counts upward until the name is free in the dictionary; if GS1 already
                    // exists there, the first new entry is GS2.
                    do
                    {
                        gstateCounter++;
                        name = "GS" + gstateCounter;
                    }
                    while (extGStates[name] != null);
                    var extGState = new PdfDictionary((INodeContainer)extGStates);
                    names[alpha] = name;
                    // The new ExtGState is cached, added under its name, then given CA for stroke
                    // or ca for fill with the alpha value.
                    extGStates.Add(name, (PdfObject)extGState);
                    ((INamedNodeCollection)PdfObjectFactory.fpyn(extGState)).Set(stroke ? "CA" : "ca", new PdfNumber(alpha));
                }

                // The ExtGState name is applied after the RGB colour set above.
                content.__nbacb9efea5ff1278733866ee().__n1fa7a2200ebe55995c2604aa(name);
                return;
            }
        }
        else
        {
            // Pattern colours need the Pattern colour space selected before the pattern itself,
            // for stroke and for fill alike.
            var patternSpace = PdfObjectFactory.fqap(ColorSpaceKind4.Pattern);
            var pattern = CreatePatternSource(brush, content, matrix);
            if (stroke)
            {
                content.__n50eda80031dd2865c3b391c9().__n87c39ba44f768c2744646e02(patternSpace).__ne0e32ddf6c6b5005b1cdcddc(pattern);
                return;
            }
            content.__n50eda80031dd2865c3b391c9().__n18defaa28ea7fba1983de1b7(patternSpace).__ndc9d506ee90f97fac344a961(pattern);
        }
    }

    /// <summary>
    /// The start cap wins: Square maps to ProjectingSquare and Round to Round. Only when the start
    /// cap is neither is the end cap checked the same way, and if it is also neither the result is
    /// Butt. A Flat start with a Round end gives Round.
    /// </summary>
    private static LineCap3 GetLineCap(PenSettings pen)
    {
        var lineCap = pen.GetStartCap();
        if (lineCap != LineCap.Square)
        {
            if (lineCap == LineCap.Round)
            {
                return LineCap3.Round;
            }
        }
        else
        {
            return LineCap3.ProjectingSquare;
        }

        lineCap = pen.GetEndCap();
        if (lineCap != LineCap.Square)
        {
            if (lineCap == LineCap.Round)
            {
                return LineCap3.Round;
            }
        }
        else
        {
            return LineCap3.ProjectingSquare;
        }

        return LineCap3.Butt;
    }

    /// <summary>
    /// Bevel and Round keep their names; every other join, including MiterClipped, becomes Miter.
    /// </summary>
    private static LineJoinStyle GetLineJoin(PenSettings pen)
    {
        var lineJoin = pen.GetLineJoin();
        switch (lineJoin)
        {
            case LineJoin.Bevel:
                return LineJoinStyle.Bevel;
            case LineJoin.Round:
                return LineJoinStyle.Round;
        }

        return LineJoinStyle.Miter;
    }

    /// <summary>
    /// Only a Round dash cap maps to Round; Flat and Triangle both give Butt.
    /// </summary>
    private static LineCap3 GetDashCap(PenSettings pen)
    {
        var dashCap = pen.GetDashCap();
        if (dashCap == DashCap.Round)
        {
            return LineCap3.Round;
        }

        return LineCap3.Butt;
    }

    /// <summary>
    /// Scales each entry by the pen width in place and clamps at zero. Indices for which
    /// StreamCopier.beps returns true are handled as dashes, the rest as gaps.
    /// </summary>
    private static void ScaleDashArray(float width, double[] pattern, bool adjustCaps)
    {
        // Widths below 1 count as 1, so a 0.5-wide pen keeps the unscaled pattern.
        var scale = Math.Max(width, 1f);
        for (var i = 0; i < pattern.Length; i++)
        {
            if (StreamCopier.beps(i))
            {
                var dash = pattern[i];
                // With adjustCaps, dashes shrink by one unit and gaps grow by one. Example: width
                // 2 turns dash 3 into 4 and gap 1 into 4.
                if (adjustCaps)
                {
                    dash -= 1.0;
                }

                dash *= scale;
                pattern[i] = (dash >= 0.0 ? dash : 0.0);
            }
            else
            {
                var gap = pattern[i];
                if (adjustCaps)
                {
                    gap += 1.0;
                }

                gap *= scale;
                pattern[i] = (gap >= 0.0 ? gap : 0.0);
            }
        }
    }

    /// <summary>
    /// Maps a DashStyle to its pattern in pen-width units, copies it to doubles so the input array
    /// is untouched, then scales it. Solid gives an empty array; Custom uses customPattern; an
    /// unknown style throws.
    /// </summary>
    internal static double[] GetDashArray(DashStyle style, float[] customPattern, float width, bool adjustCaps)
    {
        float[] array;
        switch (style)
        {
            case DashStyle.Solid:
                array = new float[0];
                break;
            case DashStyle.Dash:
                array = new[]
                {
                    3f, 1f
                };
                break;
            case DashStyle.Dot:
                array = new[]
                {
                    1f, 1f
                };
                break;
            case DashStyle.DashDot:
                array = new[]
                {
                    3f, 1f, 1f, 1f
                };
                break;
            case DashStyle.DashDotDot:
                array = new[]
                {
                    3f, 1f, 1f, 1f, 1f, 1f
                };
                break;
            // Custom is the only case that reads customPattern.
            case DashStyle.Custom:
                array = customPattern;
                break;
            default:
                throw new InvalidOperationException(StringTable5.Lookup(-844772493));
        }

        // The copy keeps customPattern unchanged when ScaleDashArray edits the values in place.
        var result = new double[array.Length];
        for (var i = 0; i < array.Length; i++)
        {
            result[i] = array[i];
        }

        // With width 2 and no cap adjustment, Dash 3, 1 becomes 6, 2.
        ScaleDashArray(width, result, adjustCaps);
        return result;
    }
}
