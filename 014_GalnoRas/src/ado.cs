/*
 * Holds two unrelated types. ArrayElementValue is a ValueBase with type code 11 that reads and
 * writes one element of a System.Array at a stored index vector; it can be cloned, copied and
 * compared with values of the same code. HeicDocument gets raw pixels from the HEIC connector in
 * the raster load options and copies them into a GDI+ bitmap. It saves that bitmap as PNG into
 * memory, loads the PNG as the document, and always reports one page.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
internal sealed class ArrayElementValue : ValueBase
{
    private System.Array array;
    private int[] indices;
    /// <summary>
    /// 11 is the code that CopyFrom checks through dgb() before treating a source as an
    /// ArrayElementValue.
    /// </summary>
    public ArrayElementValue() : base(11)
    {
    }
    public System.Array Array()
    {
        return array;
    }
    public void SetArray(System.Array value)
    {
        array = value;
    }
    public int[] Indices()
    {
        return indices;
    }
    public void SetIndices(int[] value)
    {
        indices = value;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override object Value() { return Array().GetValue(Indices()); }
    [System.Runtime.CompilerServices.SpecialName]
    public override void Value(object value) { Array().SetValue(value, Indices()); }
    /// <summary>
    /// The clone shares the same array and index array instances instead of duplicating them, so
    /// writes through either value reach the same element.
    /// </summary>
    public override ValueBase2 Clone()
    {
        ArrayElementValue copy = new ArrayElementValue();
        copy.SetArray(Array());
        copy.SetIndices(Indices());
        // The values read by ded() and jgf() are carried into the clone as well.
        copy.ded(ded());
        copy.dgb(jgf());
        return copy;
    }
    public override ValueBase2 CopyFrom(ValueBase2 source)
    {
        // jgf is copied from any source before the type check, so it has already changed if the
        // call then throws.
        this.dgb(source.jgf());
        if (source.dgb() == 11)
        {
            ArrayElementValue other = (ArrayElementValue)source;
            SetArray(other.Array());
            SetIndices(other.Indices());
            ded(other.ded());
        }
        else
        {
            // Any source whose dgb() code is not 11 throws ArgumentOutOfRangeException.
            throw new System.ArgumentOutOfRangeException();
        }
        return this;
    }
    public override bool IsSameAs(ValueBase value)
    {
        // The cast is unchecked, so a value of another type throws InvalidCastException. Equality
        // needs the very same array reference plus indices that IntArrayComparer.AreEqual accepts.
        ArrayElementValue other = (ArrayElementValue)value;
        return Array() == other.Array() && IntArrayComparer.AreEqual(Indices(), other.Indices());
    }
}
internal sealed class HeicDocument : FrameCountingImage
{
    /// <summary>
    /// The one-argument form passes a new ConverterRegistry where the other form passes the given
    /// settings.
    /// </summary>
    internal HeicDocument(ConvertRequestBuilder builder) : base(builder, new ConverterRegistry())
    {
    }
    internal HeicDocument(ConvertRequestBuilder builder, LoadSettings settings) : base(builder, settings)
    {
    }
    public override void LoadDocument()
    {
        // The loaded document is the PNG produced from the HEIC source, not the HEIC data itself.
        document = DocumentLoader2.LoadImage(ConvertToPngStream(GetSourceStream()));
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override GalnoRas.Conversion.Contracts.IDocumentInfo GetDocumentInfo() { return new GalnoRas.Conversion.Contracts.HeicDocumentInfo(GetDocument(), GalnoRas.Conversion.FileTypes.ImageFileType.Heic, GetDocumentSize()); }
    [System.Runtime.CompilerServices.SpecialName]
    public override int GetPageCount2() { return 1; }
    private System.IO.Stream ConvertToPngStream(System.IO.Stream source)
    {
        // Throws InvalidOperationException unless the load options are RasterImageLoadOptions with
        // a HEIC connector.
        if (!(GetLoadOptions() is GalnoRas.Conversion.Options.Load.RasterImageLoadOptions loadOptions) || loadOptions.GetHeicConnector() == null)
        {
            throw new System.InvalidOperationException(un.dgc(1061120280));
        }
        // The connector returns the width, height, pixel format and flat pixel bytes used below.
        GalnoRas.Conversion.Contracts.BitmapInfo bitmapInfo = loadOptions.GetHeicConnector().GetBitmapInfo(source);
        System.IO.MemoryStream result = new System.IO.MemoryStream();
        Dictionary<GalnoRas.Conversion.Contracts.BitmapInfo.PixelFormat, System.Drawing.Imaging.PixelFormat> formatMap = new System.Collections.Generic.Dictionary<GalnoRas.Conversion.Contracts.BitmapInfo.PixelFormat, System.Drawing.Imaging.PixelFormat>();
        formatMap.Add(GalnoRas.Conversion.Contracts.BitmapInfo.PixelFormat.Argb32, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
        formatMap.Add(GalnoRas.Conversion.Contracts.BitmapInfo.PixelFormat.Rgb24, System.Drawing.Imaging.PixelFormat.Format24bppRgb);
        formatMap.Add(GalnoRas.Conversion.Contracts.BitmapInfo.PixelFormat.Bgr24, System.Drawing.Imaging.PixelFormat.Format24bppRgb);
        formatMap.Add(GalnoRas.Conversion.Contracts.BitmapInfo.PixelFormat.Bgra32, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
        formatMap.Add(GalnoRas.Conversion.Contracts.BitmapInfo.PixelFormat.Rgba32, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
        Dictionary<GalnoRas.Conversion.Contracts.BitmapInfo.PixelFormat, System.Drawing.Imaging.PixelFormat> formats = formatMap;
        // Any format not in the table falls back to 32bpp ARGB. BGR24 and RGB24 both map to 24bpp
        // RGB; RGB24 and RGBA32 bytes have their red and blue channels swapped before copying.
        System.Drawing.Imaging.PixelFormat pixelFormat = formats.ContainsKey(bitmapInfo.Format) ? formats[bitmapInfo.Format] : System.Drawing.Imaging.PixelFormat.Format32bppArgb;
        System.Drawing.Bitmap bitmap = DocumentLoader2.CreateBitmapWithPixelFormat(bitmapInfo.Width, bitmapInfo.Height, pixelFormat);
        try
        {
            // Locks the whole bitmap in write-only mode, using the bitmap's own pixel format.
            System.Drawing.Imaging.BitmapData bitmapData = bitmap.LockBits(new System.Drawing.Rectangle(0, 0, bitmapInfo.Width, bitmapInfo.Height), System.Drawing.Imaging.ImageLockMode.WriteOnly, bitmap.PixelFormat);
            System.IntPtr scan0 = bitmapData.Scan0;
            // Rows are copied one by one into the locked buffer so its stride padding is respected.
            byte[] pixelBytes = bitmapInfo.PixelBytes;
            // The bytes are treated as Height equal rows. For example, 1200 bytes over 10 rows
            // gives 120 bytes per row.
            int rowLength = pixelBytes.Length / bitmapInfo.Height;
            bool swapRedBlue = bitmapInfo.Format == GalnoRas.Conversion.Contracts.BitmapInfo.PixelFormat.Rgb24 || bitmapInfo.Format == GalnoRas.Conversion.Contracts.BitmapInfo.PixelFormat.Rgba32;
            if (swapRedBlue)
            {
                // The buffer is cloned first so that the swap does not modify the connector's
                // array.
                pixelBytes = (byte[])pixelBytes.Clone();
                // The target format gives 3 bytes per pixel for 24bpp and 4 for 32bpp. So RGBA32
                // swaps bytes 0 and 2 of each 4-byte pixel and leaves alpha untouched.
                int bytesPerPixel = System.Drawing.Image.GetPixelFormatSize(pixelFormat) / 8;
                for (int y = 0; y < bitmapInfo.Height; y++)
                {
                    for (int x = 0; x < bitmapInfo.Width; x++)
                    {
                        // For a pixel at x=2, y=1 with 120-byte rows and 3 bytes per pixel, the
                        // offset is 126, so bytes 126 and 128 are exchanged.
                        int offset = y * rowLength + x * bytesPerPixel;
                        byte red = pixelBytes[offset];
                        pixelBytes[offset] = pixelBytes[offset + 2];
                        pixelBytes[offset + 2] = red;
                    }
                }
            }
            for (int y = 0; y < bitmapInfo.Height; y++)
            {
                // At most one stride is copied per row. For example, a 30-byte row copied into a
                // 32-byte stride writes 30 bytes and leaves the padding untouched.
                System.Runtime.InteropServices.Marshal.Copy(pixelBytes, y * rowLength, System.IntPtr.Add(scan0, y * bitmapData.Stride), System.Math.Min(rowLength, bitmapData.Stride));
            }
            // The bits are unlocked before the bitmap is handed to ImageSaver2.
            bitmap.UnlockBits(bitmapData);
            GalnoRas.Conversion.Options.Convert.ImageConvertOptions convertOptions = new GalnoRas.Conversion.Options.Convert.ImageConvertOptions();
            convertOptions.Format = GalnoRas.Conversion.FileTypes.ImageFileType.Png;
            // A fresh ImageConvertOptions with Format set to Png drives the save into the result
            // stream.
            ImageSaver2.SaveImage(result, bitmap, convertOptions);
        }
        finally
        {
            if (bitmap != null)
            {
                bitmap.Dispose();
            }
        }
        // The PNG stream goes back to LoadDocument for DocumentLoader2.LoadImage. The bitmap has
        // already been disposed by the finally block.
        return result;
    }
}
