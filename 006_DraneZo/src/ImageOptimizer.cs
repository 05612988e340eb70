using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using DraneZo;
using DraneZo.Operators;

/// <summary>
/// Holds the document and settings for one pass; ProcessDocument sets the document, so the other
/// instance methods that read it must run only after that call.
/// </summary>
internal sealed class ImageOptimizer
{
    private Document _document;
    private bool _prepareImages;
    private int _imageQuality = 100;

    /// <summary>
    /// Recompresses the image streams of the document
    /// </summary>
    /// <param name="doc"> PDF document instance  </param>
    public void ProcessDocument(Document doc)
    {
        _document = doc;
        XrefTable table = doc.rawDocument.GetContext().GetXref() as XrefTable;
        int end = table.GetEnd();
        // Object numbers start at 1 and GetEnd is inclusive, so the loop runs through end itself.
        for (int i = 1; i <= end; i++)
        {
            RecordHeader6 header = table.GetNode(i, 0);
            // Only entries whose kind is Normal are examined; missing or other entries are
            // skipped.
            if (header != null && header.GetValueKind() == CertificateStatus.Normal)
            {
                IChannelState channel = table.Slice(header);
                if (channel.GetAbma() != null)
                {
                    PdfStream stream = channel.GetAbma();
                    INamedValueMap dictionary = (INamedValueMap)stream;
                    // A stream is passed on only when this key is present, has a name value, and
                    // that name matches the expected one.
                    if (dictionary.ContainsKey(StringDecoder2.GetString(1580230355))
                        && dictionary[StringDecoder2.GetString(1580230355)].GetYuv() != null
                        && dictionary[StringDecoder2.GetString(1580230355)].GetYuv().GetValue() == StringDecoder2.GetString(1580461630))
                    {
                        OptimizeImage(channel);
                    }
                }
            }
        }
    }

    public int GetJpegQuality()
    {
        return _imageQuality;
    }

    public void SetJpegQuality(int quality)
    {
        _imageQuality = quality;
    }

    private DocumentContext GetPDFResources()
    {
        return _document.rawDocument.GetContext();
    }

    public bool IsCompressImages()
    {
        return _prepareImages;
    }

    public void SetCompressImages(bool compress)
    {
        _prepareImages = compress;
    }

    private static System.Drawing.Imaging.ImageCodecInfo GetCodecInfo(ImageFormat imageFormat)
    {
        foreach (System.Drawing.Imaging.ImageCodecInfo codecInfo in ImageCodecInfo.GetImageDecoders())
        {

            if (codecInfo.FormatID == imageFormat.Guid)
            {

                return codecInfo;

            }

        }

        return null;
    }

    /// <summary>
    /// Method that returns jpg stream
    /// </summary>
    /// <param name="inputStreamBmp"> Input stream </param>
    /// <returns> Stream with the jpg image </returns>
    private Stream JpgStream(Stream inputStreamBmp)
    {
        ImageCodecInfo codecInfo;
        EncoderParameters encoderParameters;
        EncoderParameter parameter;

        System.Drawing.Bitmap bitmap = ImageEncoder.LoadBitmapFromStream(inputStreamBmp);
        codecInfo = GetCodecInfo(ImageFormat.Jpeg);
        Encoder qualityEncoder = Encoder.Quality;
        encoderParameters = new EncoderParameters(1);
        parameter = new EncoderParameter(qualityEncoder, (long)GetJpegQuality());
        encoderParameters.Param[0] = parameter;
        MemoryStream ms = new MemoryStream();
        bitmap.Save(ms, codecInfo, encoderParameters);
        bitmap.Dispose();

        return ms;
    }

    /// <summary>
    /// Retrieves dimensions of XObject from PDF document
    /// </summary>
    /// <param name="operators"> operators that contains the XObject </param>
    /// <param name="name"> Name of XObject inside your document </param>
    /// <returns> Rectangle object that contains XObject dimensions </returns>
    private DraneZo.Rectangle GetOccurenceBoundaries(OperatorCollection operators, string name)
    {
        System.Collections.Generic.Stack<Matrix> stack = new System.Collections.Generic.Stack<Matrix>();
        Matrix ctm = new Matrix();

        foreach (Operator op in operators)
        {
            if (op is ConcatenateMatrix)
            {
                // take current CTM and concatentate it before painting XObject
                ctm = ctm.Multiply((op as ConcatenateMatrix).Matrix);
            }

            //// Matrix transformations may take place in more than one place
            //// as per PDF specifications
            if (op is GSave)
            {
                // A GRestore with no earlier GSave leaves the CTM as it is.
                stack.Push(ctm);
            }

            if (op is GRestore && stack.Count > 0)
            {
                ctm = stack.Pop();
            }

            // Only the first Do with this name counts; later uses of the same XObject are ignored.
            if (op is Do && (op as Do).Name == name)
            {
                // Takes the angle from the off-diagonal and diagonal terms of the CTM; rotating by
                // its negative leaves A and D as the on-page width and height of the painted
                // XObject.
                double angle = Math.Atan(Math.Sqrt(Math.Abs(ctm.B * ctm.C) / (ctm.A * ctm.D)));
                Matrix transformedMatrix = ctm.Multiply(Matrix.Rotation(-angle));
                return new DraneZo.Rectangle(0, 0, transformedMatrix.A, transformedMatrix.D, true);
            }
        }
        // XObject not found
        return null;
    }

    /// <summary>
    /// Internal methot to convert Bitmap with 
    /// PixelFormat.Format32bppPArgb to PixelFormat.Format1bpp
    /// </summary>    
    private Bitmap ConvertTo1BPP(Bitmap bitmap)
    {
        // Each output byte holds 8 pixels, most significant bit first, written from a single flat
        // buffer with no per-row stride handling.
        Bitmap result = new Bitmap(bitmap.Width, bitmap.Height, PixelFormat.Format1bppIndexed);

        byte oneByte = 0;
        int count = 0;
        int k = 0;

        BitmapData data = bitmap.LockBits(new System.Drawing.Rectangle(0, 0, bitmap.Width, bitmap.Height), ImageLockMode.ReadOnly, bitmap.PixelFormat);
        BitmapData rdata = result.LockBits(new System.Drawing.Rectangle(0, 0, result.Width, result.Height), ImageLockMode.ReadWrite, result.PixelFormat);
        // Getting the ARGB values in a byte array which consume 4 bytes for each pixel
        byte[] binarray = new byte[bitmap.Width * bitmap.Height * 4];
        Marshal.Copy(data.Scan0, binarray, 0, binarray.Length);

        // Integer division drops the remainder, so when the pixel count is not a multiple of 8 the
        // last partial byte is never stored.
        byte[] ToBYte = new byte[(bitmap.Width * bitmap.Height) / 8];
        for (int i = 0; i < (bitmap.Width * bitmap.Height); i++)
        {
            byte pix = 0;
            // Reads only the first byte of each 4-byte pixel; above 128 becomes a set bit.
            if (binarray[i * 4] > 128)
                pix = 1;
            oneByte = (byte)((oneByte << 1) | pix);
            count++;
            if (count == 8)
            {
                ToBYte[k] = oneByte;
                oneByte = 0;
                count = 0;
                k++;
            }
        }

        Marshal.Copy(ToBYte, 0, rdata.Scan0, ToBYte.Length);

        result.UnlockBits(rdata);
        bitmap.UnlockBits(data);

        return result;
    }

    /// <summary>
    /// Internal method to resize bitmap instance.
    /// PixelFormat.Format1bppIndexed compatible.
    /// </summary>
    /// <param name="bitmap"> Bitmap instance. </param>
    /// <param name="newWidth"> Amount of pixels width. </param>
    /// <param name="newHeight"> Amount of pixels height. </param>
    /// <returns> Resized bitmap intsance. </returns>
    private Bitmap ConvertImageSize(Bitmap bitmap, int newWidth, int newHeight)
    {
        Bitmap newBitmap = null;
        newBitmap = new Bitmap(newWidth, newHeight);
        System.Drawing.Graphics graphImage = System.Drawing.Graphics.FromImage(newBitmap);

        graphImage.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.Bicubic;

        // draw new image
        graphImage.DrawImage(bitmap, 0, 0, newWidth, newHeight);
        graphImage.Dispose();

        // Drawing always yields a 32bpp bitmap, so 1bpp sources are converted back to keep their
        // format.
        if (bitmap.PixelFormat == PixelFormat.Format1bppIndexed)
        {
            Bitmap converted = ConvertTo1BPP(newBitmap);
            if (!ReferenceEquals(converted, newBitmap))
                newBitmap.Dispose();
            newBitmap = converted;
        }

        return newBitmap;
    }

    /// <summary>
    /// Simple converter from pdf image stream to ximage.
    /// </summary>
    private XImage ToXImage(PdfStream stream)
    {
        return new XImage(stream, null);
    }

    /// <summary>
    /// Simple converter to pdf image. Depends on ximage type.
    /// 1bpp images are stored as indexed images,
    /// other images are stored with the configured jpeg quality.
    /// </summary>
    /// <param name="xImage"> XImage initial instance </param>
    /// <returns> pdf image instance </returns>
    private PdfStream ConvertToPdfImage(XImage xImage)
    {
        PdfStream result = null;

        MemoryStream imageStream = new MemoryStream();
        if (xImage.ContainsTransparency)
        {
            // XImage contains transparency data, so it is saved as png
            xImage.Save(imageStream, System.Drawing.Imaging.ImageFormat.Png);
            ImageExportSettings settings = new ImageExportSettings();
            settings.SetOutputStream(imageStream);
            // The JPEG quality value is handed to SetResolution here.
            settings.SetResolution(GetJpegQuality());
            result = XImageCollection.CreateImage(settings, _document.rawDocument.GetContext());
        }
        else
        {
            // saving initial image as bitmap
            xImage.Save(imageStream, ImageFormat.Bmp);
            // Reloading from the BMP stream shows the pixel format, which chooses between the
            // indexed and the compressed path.
            imageStream.Position = 0;
            Bitmap resultBitmap = (Bitmap)System.Drawing.Image.FromStream(imageStream);
            if (resultBitmap.PixelFormat == PixelFormat.Format1bppIndexed)
            {
                result = XImageCollection.CreateIndexedImage(resultBitmap, GetPDFResources());
            }
            else
            {
                ImageExportSettings settings = new ImageExportSettings();
                settings.SetOutputStream(imageStream);
                settings.SetResolution(GetJpegQuality());
                result = XImageCollection.CreateImage(settings, GetPDFResources());
            }
            resultBitmap.Dispose();
        }
        //  returning resulted PdfImage instance
        return result;
    }

    private void OptimizeImage(IChannelState channel)
    {
        PdfStream stream = channel.GetAbma();
        DocumentContext context = stream;
        XrefTable table = context.GetXref() as XrefTable;
        if (stream == null)
        {
            throw new Exception(StringDecoder2.GetString(1580954034));
        }

        PdfStream optimized = null;
        INamedValueMap dictionary = (INamedValueMap)stream;
        // Streams whose filter name matches this value are re-encoded as JPEG at the current
        // quality; other streams are rebuilt only when compression is turned on.
        if (dictionary.ContainsKey(StringDecoder2.GetString(1580232699))
            && dictionary[StringDecoder2.GetString(1580232699)].GetYuv() != null
            && dictionary[StringDecoder2.GetString(1580232699)].GetYuv().GetValue() == StringDecoder2.GetString(1580223601))
        {
            Stream compressed = JpgStream(stream.Source().GetBuffer());
            IStreamFilter2 filter = ResultFactory3.CreateByKind(ObjectKind3.Default);
            INamedValueMap parameters = new DictionaryNode((DocumentContext)channel);
            IStreamSession session = new CachedResourceStream(filter, parameters, compressed);
            LayeredContent content = new LayeredContent((DocumentContext)channel, session);
            // Every existing key is copied except this one, which gets a fixed name value instead.
            foreach (string key in stream.Keys())
            {
                if (key == StringDecoder2.GetString(1580231921))
                {
                    content.AddChild(StringDecoder2.GetString(1580231921), new PathReference(StringDecoder2.GetString(1580633129)));
                }
                else
                {
                    content.AddChild(key, dictionary[key]);
                }
            }
            // Length is set from the new data so it matches the re-encoded bytes.
            content.AddChild(StringDecoder2.GetString(1580350018), new NumericValue4((double)compressed.Length));
            optimized = content;
        }
        else if (IsCompressImages())
        {
            optimized = ConvertToPdfImage(ToXImage(stream));
        }

        // The new stream is kept only when it is strictly smaller than the current one; otherwise
        // the object stays as it was.
        if (optimized != null && optimized.Source().GetBuffer().Length < channel.GetAbma().Source().GetBuffer().Length)
        {
            int objectNumber = channel.GetObjectNumber();
            // The old entry is removed first, then a new object is made under the same number and
            // marked Normal so later lookups find it.
            table.Remove4(channel);
            new LazyPdfObject(context, objectNumber, 0, (IStreamObject)optimized);
            table.GetNode(objectNumber, 0).SetValueKind(CertificateStatus.Normal);
        }
    }
}
