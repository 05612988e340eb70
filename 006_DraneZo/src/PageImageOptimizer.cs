/*
 * Re-encodes the image XObjects used by page and form resources, optionally downsampling them to a
 * DPI ceiling, and swaps in a new image only when its stream is shorter than the old one.
 * OptimizeDocument sets the inches-per-unit scale for each page and calls OptimizeResources. That
 * method walks the page's image names, recurses into form XObjects, and uses
 * CalculateImageResizeTransformationRectangle to measure how large an image is drawn.
 * TryBuildPalette and the three OptimizeImageIndexData methods turn bitmaps with at most 256
 * colors into packed 1-, 4- or 8-bit indexed data. Maps keyed by object number persist on the
 * instance across pages and forms, so each source image is converted at most once.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using DraneZo;
using DraneZo.Optimization;
using Color = System.Drawing.Color;
using Rectangle = DraneZo.Rectangle;
using Matrix = DraneZo.Matrix;

internal sealed class PageImageOptimizer
{
    private ImageEncoding _imageEncodingType;
    private bool _optimizeImageSize;
    /// <summary>
    /// Maps a source image's object number to the replacement object created for it;
    /// GetProcessedImages also hands this map out.
    /// </summary>
    private DefaultValueDictionary<int, IChannelState> _handledImages = new DefaultValueDictionary<int, IChannelState>();
    /// <summary>
    /// Maps a source image's object number to its replacement, or to null when the re-encoded
    /// stream was not shorter; a null entry makes later encounters skip the image.
    /// </summary>
    private Dictionary<int, IChannelState> _imageSwitchCache = new Dictionary<int, IChannelState>();
    /// <summary>
    /// Form streams already recursed into, keyed by object number, so a form shared by several
    /// pages or nested in itself is visited once.
    /// </summary>
    private DefaultValueDictionary<int, XForm> _handledForms = new DefaultValueDictionary<int, XForm>();
    /// <summary>
    /// Keyed by the object number of each replacement and holding the original stream, so a name
    /// that already points at a replacement is not optimized again.
    /// </summary>
    private DefaultValueDictionary<int, IChannelState> _xFormResourceImages = new DefaultValueDictionary<int, IChannelState>();
    /// <summary>
    /// Read through GetQuality and passed to ImageExportSettings.SetResolution for every newly
    /// encoded image.
    /// </summary>
    private int _imageJpgQuality = 100;
    /// <summary>
    /// The DPI ceiling read by GetMaxDimension; downsampling starts only when the measured DPI
    /// exceeds it by more than 0.1.
    /// </summary>
    private int _targetImageDPI = 6000;
    /// <summary>
    /// Inches per user-space unit for the current page: 1/72 by default, and rescaled by the page's
    /// UserUnit in OptimizeDocument.
    /// </summary>
    private double _currentPageSizeInInch = 1.0 / 72;


    public PageImageOptimizer()
    {
    }

    public int GetQuality()
    {
        return _imageJpgQuality;
    }

    public void SetQuality(int value)
    {
        _imageJpgQuality = value;
    }

    public int GetMaxDimension()
    {
        return _targetImageDPI;
    }

    public void SetMaxDimension(int value)
    {
        _targetImageDPI = value;
    }

    public bool GetDownsampleImages()
    {
        return _optimizeImageSize;
    }

    public void SetDownsampleImages(bool value)
    {
        _optimizeImageSize = value;
    }

    public ImageEncoding GetEncoding()
    {
        return _imageEncodingType;
    }

    public void SetEncoding(ImageEncoding value)
    {
        _imageEncodingType = value;
    }

    /// <summary>
    /// Draws the source into a new bitmap of the requested size with bicubic interpolation; the
    /// caller owns the returned bitmap, and the source is not disposed here.
    /// </summary>
    private Bitmap ResampleImage(Bitmap image, int width, int height)
    {
        Bitmap newImage = new Bitmap(width, height);
        Graphics gr = Graphics.FromImage(newImage);
        gr.InterpolationMode = InterpolationMode.Bicubic;
        gr.DrawImage(image, 0f, 0f, (float)width, (float)height);
        gr.Dispose();

        // new Bitmap(width, height) uses the default 32-bit ARGB format, so a 1-bit source is
        // turned back into a binary bitmap, and the intermediate is disposed unless ToBinaryBitmap
        // returned the same object.
        if (image.PixelFormat == PixelFormat.Format1bppIndexed)
        {
            Bitmap binaryImage = ImageEncoder.ToBinaryBitmap(newImage);
            if (!ReferenceEquals(binaryImage, newImage))
                newImage.Dispose();
            newImage = binaryImage;
        }

        return newImage;
    }

    //Calculates transformation matrices for given operators and image to find  page and image resolution correlation.
    private Rectangle CalculateImageResizeTransformationRectangle(OperatorCollection oc, string imageName)
    {
        // Tracks the current transformation matrix through the operators: GSave pushes it and
        // GRestore pops it, so a GRestore without a matching GSave makes Pop throw
        // InvalidOperationException.
        Stack<Matrix> savedMatrices = new Stack<Matrix>();

        Matrix currentMatrix = new Matrix();

        foreach (Operator op in oc)
        {
            if (op is DraneZo.Operators.ConcatenateMatrix)
                currentMatrix = currentMatrix.Multiply((op as DraneZo.Operators.ConcatenateMatrix).Matrix);
            if (op is DraneZo.Operators.GSave)
                savedMatrices.Push(currentMatrix);
            if (op is DraneZo.Operators.GRestore)
                currentMatrix = savedMatrices.Pop();
            // Only the first Do that paints imageName is measured; later placements of the same
            // image are ignored.
            if (op is DraneZo.Operators.Do && (op as DraneZo.Operators.Do).Name == imageName)
            {
                //calculate object rotation 
                //to deal with skwrewed rectangels
                var rotation = Math.Atan(
                    Math.Sqrt(Math.Abs(currentMatrix.B * currentMatrix.C) / (currentMatrix.A * currentMatrix.D)));

                //rotate transformation matrix
                var newMatrix = currentMatrix.Multiply(Matrix.Rotation(-rotation));

                //calculate new rectangle
                Rectangle transformationRectangle = new Rectangle(0, 0, newMatrix.A, newMatrix.D, true);

                return transformationRectangle;
            }
        }

        // Null means this operator list never paints the image, and the caller then skips
        // downsampling.
        return null;
    }

    /// <summary>
    /// Maps the configured encoding to the filter used for new images; any other value falls back
    /// to Jpeg.
    /// </summary>
    private DraneZo.ImageFilterType GetFilterType()
    {
        switch (GetEncoding())
        {
            case DraneZo.Optimization.ImageEncoding.Jpeg:
                return DraneZo.ImageFilterType.Jpeg;
            case DraneZo.Optimization.ImageEncoding.Flate:
                return DraneZo.ImageFilterType.Flate;
            case DraneZo.Optimization.ImageEncoding.Jpeg2000:
                return DraneZo.ImageFilterType.Jpeg2000;

            default:
                return DraneZo.ImageFilterType.Jpeg;
        }
    }

    /// <summary>
    /// Processes one resource dictionary together with the content operators that use it.
    /// OptimizeDocument calls it for each page, and it calls itself for each form XObject with that
    /// form's own contents and resources.
    /// </summary>
    public void OptimizeResources(OperatorCollection oc, DraneZo.Resources resources)
    {
        //Iterate through all images in resources
        foreach (var imageName in resources.Images.Names)
        {
            // The replacement is installed by re-pointing the name in this raw XObject dictionary,
            // not through resources.Images.
            INamedValueMap xObjects = resources.GetObject()[StringDecoder2.DecodeString(1580250535)].GetDictionary();
            IChannelState imageStream = xObjects[imageName].GetWav();

            // A cached replacement is reused for every further name or page that refers to the
            // same stream; a null entry means re-encoding did not shrink the image, so it is left
            // as is.
            if (_imageSwitchCache.TryGetValue(imageStream.GetObjectNumber(), out var image))
            {
                if (image != null)
                    xObjects.AddChild(imageName, (IStreamObject)image);
                continue;
            }

            var xImage = resources.Images[imageName];

            // With downsampling off, only images that pass NoSMaskOrDecodeOrFilter are re-encoded.
            if (!(this.GetDownsampleImages() || NoSMaskOrDecodeOrFilter(xImage)))
            {
                continue;
            }

            if (_handledImages.ContainsKey(imageStream.GetObjectNumber()))
            {
                var image2 = _handledImages[imageStream.GetObjectNumber()];
                xObjects.AddChild(imageName, (IStreamObject)image2);
                continue;
            }

            // if image already switched
            if (_xFormResourceImages.ContainsKey(imageStream.GetObjectNumber()))
            {
                continue;
            }

            //create new optimized image
            ImageExportSettings parameters = new ImageExportSettings();
            parameters.SetResolution(this.GetQuality());
            parameters.SetFilterType(GetFilterType());

            PdfStream xImageNew = null;

            // Transparent images are never downsampled; they go straight to the palette attempt or
            // to the generic encoder.
            if (xImage.ContainsTransparency)
            {
                // True when the color space or filter object passes NoSMaskOrDecodeOrFilter. It is
                // passed as trimAlpha, so the 32-bit palette path also emits a per-pixel alpha
                // mask, and ApplyComponentDetails is then skipped.
                bool preparedToHandleTransparencyIssumeLater =
                    ((xImage.GetImageInfo().ColorSpaceObject() != null && NoSMaskOrDecodeOrFilter(xImage.GetImageInfo().ColorSpaceObject())) ||
                     (xImage.GetImageInfo().Filter() != null && NoSMaskOrDecodeOrFilter(xImage.GetImageInfo().Filter())));


                Bitmap bmap = xImage.ToBitmap(System.Drawing.Imaging.ImageFormat.Png);//Use png format save there transparency preserved

                byte[] imageData;
                byte[] imageMaskData;
                Color[] imageColors;
                int colorsCount;


                // The palette path needs 3- or 4-byte pixels and at most 256 distinct colors;
                // otherwise the bitmap goes to the generic encoder.
                if (IsAllowedPixelFormat(bmap.PixelFormat) &&
                    TryBuildPalette(bmap, preparedToHandleTransparencyIssumeLater, out imageData,
                        out imageMaskData,
                        out imageColors, out colorsCount))
                {
                    xImageNew = XImageCollection.CreateIndexedXImage(resources.GetObject(),
                        imageData,
                        imageMaskData, imageColors, bmap.Width,
                        bmap.Height, colorsCount);

                    if (!preparedToHandleTransparencyIssumeLater)
                    {
                        // Without a generated mask, the new image takes further entries from the
                        // source image through ApplyComponentDetails.
                        XImageCollection.ApplyComponentDetails(xImageNew, xImage);
                    }
                }
                else
                {
                    parameters.SetSourceImage(bmap);
                    xImageNew = XImageCollection.CreateXImage(parameters, resources.GetObject());
                }

                // Disposed only after the new image has been built from it.
                bmap.Dispose();
            }
            else
            {
                Bitmap bmap = xImage.ToBitmap();
                parameters.SetSourceImage(bmap);

                if (this.GetDownsampleImages())
                {
                    Rectangle transformRect = CalculateImageResizeTransformationRectangle(oc, imageName);

                    if (transformRect != null)
                    {
                        // Measured DPI is pixels divided by drawn size in inches; for example, 600
                        // pixels drawn 144 units wide at 1/72 inch per unit gives 600 / 144 /
                        // (1/72) = 300 DPI.
                        double imageDPI = xImage.Width / transformRect.Width / _currentPageSizeInInch;

                        // With a ceiling of 150, the 300 DPI example gives scaleFactor 2, so a 600
                        // by 400 image becomes 300 by 200.
                        if (imageDPI - this.GetMaxDimension() > 0.1)
                        {
                            double scaleFactor = imageDPI / this.GetMaxDimension();

                            int nw = (int)(xImage.Width / scaleFactor);
                            int nh = (int)(xImage.Height / scaleFactor);

                            // Truncation can give 0 for very thin images, so each side is held to
                            // at least 1 pixel.
                            Bitmap res = ResampleImage(bmap, nw > 0 ? nw : 1, nh > 0 ? nh : 1);

                            parameters.SetSourceImage(res);
                        }
                    }
                }

                // This is the resampled bitmap when one was made, and otherwise the original
                // decoded bitmap.
                Bitmap bmap2 = parameters.GetSourceImage() as Bitmap;
                byte[] imageData;
                byte[] imageMaskData;

                Color[] imageColors;
                int colorsCount;

                if (IsAllowedPixelFormat(bmap2.PixelFormat) &&
                    TryBuildPalette(bmap2, false, out imageData,
                        out imageMaskData,
                        out imageColors, out colorsCount))
                {
                    xImageNew = XImageCollection.CreateIndexedXImage(resources.GetObject(), imageData,
                        imageMaskData, imageColors, parameters.GetSourceImage().Width, parameters.GetSourceImage().Height
                        , colorsCount);
                }
                else if (parameters.GetSourceImage().PixelFormat == PixelFormat.Format1bppIndexed &&
                         xImage.FilterType != ImageFilterType.Flate)
                {
                    xImageNew = XImageCollection.CreateXImage(bmap2, resources.GetObject());
                }
                else
                {
                    xImageNew = XImageCollection.CreateXImage(parameters, resources.GetObject());
                }

                // The resampled bitmap is a separate object from the decoded one, so it needs its
                // own Dispose.
                if (!ReferenceEquals(bmap2, bmap))
                    bmap2.Dispose();
                bmap.Dispose();
            }

            if (xImageNew.Source().GetLength() < xImage.StreamObject.Source().GetLength())
            {
                //not every time optimized image became more compact
                //better not to update

                IChannelState objForImageSwitch = PdfObjectFactory.CreateDictionaryWithParent(
                    (DocumentContext)resources.GetObject(),
                    resources.GetObject().GetRegistry().GetNextObjectNumber(),
                    0,
                    (IStreamObject)xImageNew);

                ((INamedValueMap)objForImageSwitch.GetAbma()).AddChild(StringDecoder2.DecodeString(1580722739), (IStreamObject)new PathReference(imageName));

                // Re-pointing the name is what makes content that paints this name draw the
                // replacement.
                xObjects.AddChild(imageName, (IStreamObject)objForImageSwitch);

                resources.ClearCache();
                // All three maps are updated, so later names for the same source reuse the
                // replacement and the replacement itself is never processed again.
                _handledImages[imageStream.GetObjectNumber()] = objForImageSwitch;
                _xFormResourceImages[objForImageSwitch.GetObjectNumber()] = imageStream;
                _imageSwitchCache[imageStream.GetObjectNumber()] = objForImageSwitch;
            }
            else
            {
                // Recording null stops later names and pages from re-encoding an image that did
                // not get smaller.
                _imageSwitchCache[imageStream.GetObjectNumber()] = null;
            }
        }

        //Special treatment for images in form objects
        foreach (XForm xForm in resources.Forms)
        {
            // The form is marked before the recursion, so a form whose resources lead back to
            // itself cannot recurse forever.
            if (_handledForms.ContainsKey(xForm.StreamObject.GetObjectNumber()))
            {
                continue;
            }

            _handledForms[xForm.StreamObject.GetObjectNumber()] = xForm;
            // The form is measured against its own operators, while _currentPageSizeInInch keeps
            // the value of the page being processed.
            OptimizeResources(xForm.Contents, xForm.GetResources());
        }
    }

    /// <summary>
    /// TryBuildPalette reads each pixel as 3 or 4 bytes in blue-green-red order, so indexed bitmaps
    /// are routed to the other encoders.
    /// </summary>
    private bool IsAllowedPixelFormat(PixelFormat pixelFormat)
    {
        return
            pixelFormat != PixelFormat.Indexed &&
            pixelFormat != PixelFormat.Format8bppIndexed &&
            pixelFormat != PixelFormat.Format4bppIndexed &&
            pixelFormat != PixelFormat.Format1bppIndexed;
    }

    /// <summary>
    /// Returns false when the first filter name is one of two names from StringDecoder2; otherwise,
    /// even with no filters at all, the result comes from HasSupportedFilter on the image info.
    /// </summary>
    private bool NoSMaskOrDecodeOrFilter(XImage xImage)
    {
        if (xImage.GetFilterNames().Length == 0)
        {
            return this.HasSupportedFilter(xImage.GetImageInfo());
        }

        if (xImage.GetFilterNames()[0] == StringDecoder2.DecodeString(1580292668) ||
            xImage.GetFilterNames()[0] == StringDecoder2.DecodeString(1580633118))
        {
            return false;
        }

        return this.HasSupportedFilter(xImage.GetImageInfo());
    }

    /// <summary>
    /// Wraps the stream in EncodedStreamObject so HasSupportedFilter can inspect its filter
    /// entries.
    /// </summary>
    private bool NoSMaskOrDecodeOrFilter(PdfStream image)
    {
        EncodedStreamObject encodedStream = new EncodedStreamObject(image);
        return this.HasSupportedFilter(encodedStream);
    }

    /// <summary>
    /// Checks the owning dictionary, or the value itself, and returns false only when its entry
    /// under a key from StringDecoder2 is a name equal to one of the two names HasSupportedFilter
    /// also rejects; a missing dictionary or entry gives true.
    /// </summary>
    private bool NoSMaskOrDecodeOrFilter(IStreamObject image)
    {
        INamedValueMap imageDictionary = NodeTraversal2.GetOwnerOrSelf(image) as INamedValueMap;

        if (imageDictionary != null)
        {
            INamedValue streamEncodingName = imageDictionary.GetChild(StringDecoder2.DecodeString(1580232699)) as INamedValue;

            if (streamEncodingName != null)
            {
                if (streamEncodingName.GetKey() == StringDecoder2.DecodeString(1580223594) ||
                    streamEncodingName.GetKey() == StringDecoder2.DecodeString(1581141102))
                {
                    return false;
                }
            }
        }

        return true;
    }

    /// <summary>
    /// Returns true when no filter entry exists; otherwise returns false if the filter name is one
    /// of two names from StringDecoder2, or if the decode parameters are an IntArrayWrapper.
    /// </summary>
    private bool HasSupportedFilter(IPdfPageRenderer image)
    {
        if (image.FilterEntry() != null)
        {
            INamedValue streamEncodingName = image.FilterEntry().GetYuv();

            if (streamEncodingName != null)
            {
                if (streamEncodingName.GetKey() == StringDecoder2.DecodeString(1580223594) ||
                    streamEncodingName.GetKey() == StringDecoder2.DecodeString(1581141102))
                {
                    return false;
                }
            }

            if (image.DecodeParameters() is IntArrayWrapper)
            {
                return false;
            }
        }

        return true;
    }

    //Validate image is eligable to use indexd pixel format or not
    internal bool TryBuildPalette(Bitmap bmap, bool trimAlpha, out byte[] imgData, out byte[]
             imgMaskData, out Color[] imgColors, out int colorsCount)
    {
        //Optimization vars
        Dictionary<Color, byte> colorPixelIndexTable = new Dictionary<Color, byte>();
        // A byte is enough, because indices run from 0 to 255 and a 257th distinct color ends the
        // scan before a new index is assigned.
        byte currentIndex = 0;
        //Optimization step 1 - get image data
        System.Drawing.Imaging.BitmapData data = bmap.LockBits(new System.Drawing.Rectangle(0, 0, bmap.Width, bmap.Height),
            System.Drawing.Imaging.ImageLockMode.ReadOnly, bmap.PixelFormat);
        // Only Format32bppArgb is read as 4 bytes per pixel; every other allowed format is read as
        // 3.
        int bytePerPixel = bmap.PixelFormat == PixelFormat.Format32bppArgb ? 4 : 3;
        // Copying Stride times Height bytes includes each row's padding, so rows are addressed by
        // row * Stride rather than by width times bytes per pixel.
        int bytes = data.Stride * bmap.Height;
        byte[] imageData = new byte[bytes];
        System.Runtime.InteropServices.Marshal.Copy(data.Scan0, imageData, 0, bytes);

        //Optimization output
        imgData = null;
        imgMaskData = null;

        try
        {
            //Optimization step 2 - try to collect all the image colors in order to convert to indexed image
            for (int row = 0; row < bmap.Height; row++)
            {
                int currentByte = row * data.Stride;
                for (int col = 0; col < bmap.Width; col++)
                {
                    int pixelStartByte = currentByte + col * bytePerPixel;

                    //Get current color 
                    byte colorB = imageData[pixelStartByte + 0];
                    byte colorG = imageData[pixelStartByte + 1];
                    byte colorR = imageData[pixelStartByte + 2];

                    // Alpha is left out of the key, so pixels that differ only in transparency
                    // share one palette entry; for 32-bit images the alpha can go to the mask
                    // instead.
                    System.Drawing.Color imageColor = Color.FromArgb(colorR, colorG, colorB);

                    //Check if current color already exist
                    byte colorIndex = 0;
                    if (!colorPixelIndexTable.TryGetValue(imageColor, out colorIndex))
                    {
                        // Returning here still runs the finally block, so the bits are unlocked.
                        if (colorPixelIndexTable.Count < 256)
                        {
                            colorIndex = currentIndex++;
                            colorPixelIndexTable[imageColor] = colorIndex;
                        }
                        else
                        {
                            //Too many colors - we can not exceed more than 256
                            imgColors = null;
                            imgMaskData = null;
                            colorsCount = 0;
                            return false;
                        }
                    }
                }
            }

            // A single color or 2 colors give 1 bit per pixel, 3 to 16 colors give 4 bits, and 17
            // to 256 colors give 8 bits.
            if (colorPixelIndexTable.Count <= 2)
            {
                colorsCount = 1;
                OptimizeImageIndexDataFor1BPP(
                        bmap,
                        data,
                        bytePerPixel,
                        trimAlpha,
                        imageData,
                        colorPixelIndexTable,
                        out imgData,
                        out imgMaskData);
            }
            else if (colorPixelIndexTable.Count <= 16)
            {
                colorsCount = 4;
                OptimizeImageIndexDataFor4BPP(
                        bmap,
                        data,
                        bytePerPixel,
                        trimAlpha,
                        imageData,
                        colorPixelIndexTable,
                        out imgData,
                        out imgMaskData);
            }
            else
            {
                colorsCount = 8;
                OptimizeImageIndexDataFor8BPP(
                        bmap,
                        data,
                        bytePerPixel,
                        trimAlpha,
                        imageData,
                        colorPixelIndexTable,
                        out imgData,
                        out imgMaskData);
            }
        }
        finally
        {
            //Unload imageData
            bmap.UnlockBits(data);
        }

        //Generate image color table

        imgColors = new Color[colorPixelIndexTable.Count];
        // Each color is stored at its own index, so the array is the palette in index order.
        foreach (var pair in colorPixelIndexTable)
        {
            imgColors[pair.Value] = pair.Key;
        }

        return true;
    }

    /// <summary>
    /// Packs indices 0 and 1 at one bit per pixel, most significant bit first, with each row padded
    /// to whole bytes; for example, width 10 gives 2 bytes per row, and column 9 sets bit 6 of the
    /// second byte. Index 0 needs no write because the new array starts zeroed.
    /// </summary>
    private void OptimizeImageIndexDataFor1BPP(Bitmap bmap, System.Drawing.Imaging.BitmapData data,
        int bytePerPixel, bool trimAlpha, byte[] imageData, Dictionary<Color, byte> colorPixelIndexTable, out byte[] optData, out byte[] optMaskData)
    {
        optMaskData = null;

        int outWidth = (bmap.Width + 7) / 8;
        optData = new byte[outWidth * bmap.Height];

        if (bytePerPixel == 4)
        {
            if (trimAlpha)
            {
                // The mask holds one unpacked alpha byte per pixel, row by row, and is created
                // only for 4-byte pixels with trimAlpha set.
                optMaskData = new byte[bmap.Width * bmap.Height];
            }

            for (int row = 0; row < bmap.Height; row++)
            {
                int currentByte = row * data.Stride;
                int currentBytewToFill = row * bmap.Width;
                int currentOutByte = row * outWidth;

                for (int col = 0; col < bmap.Width; ++col)
                {
                    int pixelStartByte = currentByte + col * bytePerPixel;
                    int pixelStartByto2Fill = currentBytewToFill + col;

                    //Convert current image pixel to byte value
                    byte pixel = GetImagePixel(imageData, pixelStartByte, colorPixelIndexTable);

                    if (trimAlpha)
                    {
                        optMaskData[pixelStartByto2Fill] =
                                    imageData[pixelStartByte + 3];
                    }

                    if (pixel == 1)
                    {
                        int byteToUse = currentOutByte + col / 8;
                        int shiftToUse = 7 - col % 8;

                        optData[byteToUse] |= (byte)(1 << shiftToUse);
                    }
                }
            }
        }
        else
        {
            for (int row = 0; row < bmap.Height; row++)
            {
                int currentByte = row * data.Stride;
                int currentOutByte = row * outWidth;

                for (int col = 0; col < bmap.Width; ++col)
                {
                    int pixelStartByte = currentByte + col * bytePerPixel;

                    if (GetImagePixel(imageData, pixelStartByte, colorPixelIndexTable) == 1)
                    {
                        int byteToUse = currentOutByte + col / 8;
                        int shiftToUse = 7 - col % 8;

                        optData[byteToUse] |= (byte)(1 << shiftToUse);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Packs two 4-bit indices per byte, with the left pixel in the high nibble; for example, width
    /// 5 gives 3 bytes per row, and the last byte's low nibble stays 0. Indices fit in 4 bits
    /// because this path runs only for 16 colors or fewer.
    /// </summary>
    private void OptimizeImageIndexDataFor4BPP(Bitmap bmap, System.Drawing.Imaging.BitmapData data,
        int bytePerPixel, bool trimAlpha, byte[] imageData, Dictionary<Color, byte> colorPixelIndexTable, out byte[] optData, out byte[] optMaskData)
    {
        optMaskData = null;

        int currentBytePixel;
        int outWidth = (bmap.Width + 1) / 2;
        optData = new byte[outWidth * bmap.Height];

        if (bytePerPixel == 4)
        {
            if (trimAlpha)
            {
                optMaskData = new byte[bmap.Width * bmap.Height];
            }

            int stepWidth = bytePerPixel;

            for (int row = 0; row < bmap.Height; row++)
            {
                int currentByte = row * data.Stride;
                int currentOutByte = row * outWidth;
                int currentBytewToFill = row * bmap.Width;

                for (int col = 0; col < bmap.Width; col += 2)
                {
                    currentBytePixel = currentByte + (col * stepWidth);
                    byte pixel1 = GetImagePixel(imageData, currentBytePixel, colorPixelIndexTable);

                    if (trimAlpha)
                    {
                        optMaskData[currentBytewToFill + col] =
                            imageData[currentBytePixel + 3];
                    }

                    byte pixel2 = 0;//Zero value is default value
                    if (col + 1 < bmap.Width)//Check that we are not out of boundaries
                    {
                        int currentBytePixel2 = currentBytePixel + stepWidth;
                        pixel2 = GetImagePixel(imageData, currentBytePixel2, colorPixelIndexTable);

                        if (trimAlpha)
                        {
                            optMaskData[currentBytewToFill + col + 1] =
                                imageData[currentBytePixel2 + 3];
                        }
                    }

                    // For example, indices 3 and 10 combine to 0x3A.
                    optData[currentOutByte + col / 2] = (byte)((pixel1 << 4) | pixel2);
                }
            }
        }
        else
        {
            int stepWidth = bytePerPixel;

            for (int row = 0; row < bmap.Height; row++)
            {
                int currentByte = row * data.Stride;
                int currentOutByte = row * outWidth;

                for (int col = 0; col < bmap.Width; col += 2)
                {
                    currentBytePixel = currentByte + (col * stepWidth);

                    byte pixel1 = GetImagePixel(imageData, currentBytePixel, colorPixelIndexTable);

                    byte pixel2 = 0;//Zero value is default value
                    if (col + 1 < bmap.Width)//Check that we are not out of boundaries
                    {
                        int currentBytePixel2 = currentBytePixel + stepWidth;
                        pixel2 = GetImagePixel(imageData, currentBytePixel2, colorPixelIndexTable);
                    }

                    optData[currentOutByte + col / 2] = (byte)((pixel1 << 4) | pixel2);
                }
            }
        }
    }

    /// <summary>
    /// Writes one index byte per pixel with no row padding, giving Width times Height bytes.
    /// </summary>
    private void OptimizeImageIndexDataFor8BPP(Bitmap bmap, System.Drawing.Imaging.BitmapData data,
        int bytePerPixel, bool trimAlpha, byte[] imageData, Dictionary<Color, byte> colorPixelIndexTable, out byte[] optData, out byte[] optMaskData)
    {
        optMaskData = null;

        optData = new byte[bmap.Width * bmap.Height];

        if (bytePerPixel == 4)
        {
            if (trimAlpha)
            {
                optMaskData = new byte[bmap.Width * bmap.Height];
            }

            int stepWidth = bytePerPixel;

            for (int row = 0; row < bmap.Height; row++)
            {
                int currentByte = row * data.Stride;
                int currentOutByte = row * bmap.Width;

                for (int col = 0; col < bmap.Width; col++)
                {
                    int pixelStartByte = currentByte + (col * stepWidth);
                    if (trimAlpha)
                    {
                        optMaskData[currentOutByte + col] =
                            imageData[pixelStartByte + 3];
                    }

                    optData[currentOutByte + col] = GetImagePixel(imageData, pixelStartByte, colorPixelIndexTable);
                }
            }
        }
        else
        {
            int stepWidth = bytePerPixel;

            for (int row = 0; row < bmap.Height; row++)
            {
                int currentByte = row * data.Stride;
                int currentOutByte = row * bmap.Width;

                for (int col = 0; col < bmap.Width; col++)
                {
                    int pixelStartByte = currentByte + (col * stepWidth);
                    optData[currentOutByte + col] = GetImagePixel(imageData, pixelStartByte, colorPixelIndexTable);
                }
            }
        }
    }

    /// <summary>
    /// column is the byte offset of a pixel's blue byte; TryBuildPalette's scan added every color
    /// to the table, so the lookup finds it.
    /// </summary>
    private byte GetImagePixel(byte[] imageData, int column, Dictionary<System.Drawing.Color, byte> colorPixelIndexTable)
    {
        byte colorB = imageData[column + 0];
        byte colorG = imageData[column + 1];
        byte colorR = imageData[column + 2];

        System.Drawing.Color imageColor = Color.FromArgb(colorR, colorG, colorB);
        return colorPixelIndexTable[imageColor];
    }

    /// <summary>
    /// Works page by page; the maps on this instance are never cleared, so an image or form shared
    /// by several pages is converted once.
    /// </summary>
    public void OptimizeDocument(Document doc)
    {
        DraneZo.Page currentPage = null;
        //Iterate through all pages
        foreach (DraneZo.Page page in doc.Pages)
        {
            currentPage = page;

            if (currentPage == null)
            {
                continue;
            }

            // Reset for each page so an earlier page's UserUnit does not carry over; a UserUnit of
            // 2 makes one unit 2/72 inch and halves the measured DPI.
            this._currentPageSizeInInch = 1.0 / 72;
            //Correct this._currentPageSizeInInch basing on page user unit
            if (currentPage.PageDictionary.GetEntries().GetUserUnit() != null)
            {
                this._currentPageSizeInInch = currentPage.PageDictionary.GetEntries().GetUserUnit().GetSm().ToDouble() / 72.0;
            }

            OptimizeResources(currentPage.Contents, currentPage.Resources);
        }
    }

    /// <summary>
    /// Returns the live map itself, so it reflects later runs on this instance.
    /// </summary>
    public DefaultValueDictionary<int, IChannelState> GetProcessedImages()
    {
        return _handledImages;
    }
}
