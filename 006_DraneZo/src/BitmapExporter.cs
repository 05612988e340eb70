/*
 * Turns an EditableImage into an ordered run of records, each handed to resources.efxo.
 * ExportImage first normalises the image bytes to BMP. It then emits fixed header records, calls
 * WritePosition for placement and rotation, and records the pixel size and the scaled display
 * size. WriteBitmapData follows with an optional palette and the pixel rows, where each row after
 * the first comes from a BitmapCompressor seeded with the first row. Output order is record order,
 * so the call sequence in ExportImage must be kept. Helpers convert other formats to BMP, and
 * PrintBitmapInfo dumps one fixed file's properties to the console.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

internal sealed partial class BitmapExporter : ContextBase2
{
    public void ExportImage(EditableImage source, TransformInfo transform)
    {
        // The same BMP byte array feeds both the decoded Bitmap, which supplies width, height and
        // pixel format, and the raw parser in WriteBitmapData, so both read one layout.
        var i = ConvertToBmp(source.GetBytes());
        var image = (Bitmap)Image.FromStream(new MemoryStream(i));
        frcy(image);
        IntegerOperand operand = new IntegerOperand();
        operand.SetValue(1);
        operand.IsEnabled = true;
        resources.efxo(operand);
        WritePosition(source, transform);
        NumericControlWord controlWord = new NumericControlWord();
        controlWord.SetValue(0);
        controlWord.IsEnabled = true;
        resources.efxo(controlWord);
        IndexedEntry3 widthEntry = new IndexedEntry3();
        widthEntry.Index(image.Width);
        widthEntry.IsEnabled = true;
        resources.efxo(widthEntry);
        ElementIndex heightIndex = new ElementIndex();
        heightIndex.SetIndex(image.Height);
        heightIndex.IsEnabled = true;
        resources.efxo(heightIndex);
        // Display sizes are the source size × 10 × the absolute scale × 0.32, so a mirroring
        // negative scale never makes them negative; a width of 100 at scale −1.5 gives 100 × 10 ×
        // 1.5 × 0.32 = 480.
        var rwidth = 0.32f;
        PrefixedFloatValue widthValue = new PrefixedFloatValue();
        widthValue.SetValue(source.GetSize().Width * 10 * Math.Abs(transform.GetScaleX()) * rwidth);
        widthValue.IsEnabled = true;
        resources.efxo(widthValue);
        SizeDirective heightSize = new SizeDirective();
        heightSize.SetSize(source.GetSize().Height * 10 * Math.Abs(transform.GetScaleY()) * rwidth);
        heightSize.IsEnabled = true;
        resources.efxo(heightSize);
        // Pixel data follows all size records and precedes the closing StubEntry.
        WriteBitmapData(i, image);
        StubEntry stub = new StubEntry();
        resources.efxo(stub);
        // Disposed only after WriteBitmapData has read its palette, pixel format and height.
        image.Dispose();
        FinishImage(source, transform);
    }

    /// <summary>
    /// Returns BMP bytes for any image GDI+ can decode: BMP or in-memory bitmap input comes back as
    /// the same array, and any other format is re-saved as BMP into a new array.
    /// </summary>
    public byte[] ConvertToBmp(byte[] commandsImageByteArray)
    {
        Bitmap bitmap = null;
        try
        {
            // Only ArgumentNullException is caught, which leaves bitmap null so the check below
            // raises a plain Exception; other decoding errors propagate unchanged.
            bitmap = (Bitmap)Image.FromStream(new MemoryStream(commandsImageByteArray));
        }
        catch (ArgumentNullException)
        {
        }

        if (bitmap == null)
            throw new Exception("Encoding bitmap");

        if (!bitmap.RawFormat.Equals(ImageFormat.MemoryBmp) && !bitmap.RawFormat.Equals(ImageFormat.Bmp))
        {
            var memoryStream = new MemoryStream();
            try
            {
                // An IOException while saving is rethrown wrapped, with the source format named in
                // the message.
                bitmap.Save(memoryStream, ImageFormat.Bmp);
            }
            catch (System.IO.IOException ex)
            {
                throw new System.Exception("Can't convert image of type " + bitmap.RawFormat + " to bmp",
                    ex);
            }

            bitmap.Dispose();

            return memoryStream.ToArray();
        }

        bitmap.Dispose();
        return commandsImageByteArray;
    }

    /// <summary>
    /// Redraws img onto a new 24-bit RGB bitmap of the same size, so the BMP produced has no
    /// palette or alpha channel whatever the source format; any failure is rethrown wrapped with
    /// the source format.
    /// </summary>
    public byte[] ToBmpBytes(Bitmap img)
    {
        try
        {
            using (var bitmap =
                new Bitmap(img.Width, img.Height, PixelFormat.Format24bppRgb))
            {
                using (var g = Graphics.FromImage(bitmap))
                {
                    var o_rect = new System.Drawing.Rectangle(0, 0, img.Width, img.Height);
                    g.DrawImage(img, o_rect, 0, 0, img.Width, img.Height, GraphicsUnit.Pixel);
                }

                var memoryStream = new MemoryStream();
                bitmap.Save(memoryStream, ImageFormat.Bmp);

                return memoryStream.ToArray();
            }
        }
        catch (Exception ex)
        {
            throw new System.Exception("Can't convert image of type " + img.RawFormat + " to bmp",
                ex);
        }
    }


    /// <summary>
    /// Only the 1-, 4- and 8-bit indexed formats return true; every other format returns false.
    /// </summary>
    public static bool IsIndexedPixelFormat(PixelFormat format)
    {
        switch (format)
        {
            case PixelFormat.Format1bppIndexed:
            case PixelFormat.Format4bppIndexed:
            case PixelFormat.Format8bppIndexed:
                return true;
        }

        return false;
    }

    /// <summary>
    /// Writes the palette entries.
    /// </summary>
    /// <param name="colorPalette">Palette.</param>
    public void WritePalette(ColorPalette colorPalette)
    {
        // Entries are numbered from zero in palette order. Each becomes one ChannelDescriptor2
        // carrying red, green and blue masked to 0–255 plus that index; alpha is not written.
        int index = 0;
        foreach (System.Drawing.Color clr in colorPalette.Entries)
        {
            var quartet = new ChannelDescriptor2();
            quartet.SetParameterA(clr.R & 0xff);
            quartet.__n6ea1fe67adffc87183e8bfcf(clr.G & 0xff);
            quartet.SetParameterC(clr.B & 0xff);
            quartet.__n816ec3481d15ce6abbb7ce52(index);
            quartet.IsEnabled = true;
            resources.efxo(quartet);
            index++;
        }
    }

    private void WriteBitmapData(byte[] data, Bitmap img)
    {
        // Non-indexed images pass bitmapFlipped true to the row routines, while indexed images
        // write their palette first and pass false.
        bool bitmapFlipped = true;
        if (IsIndexedPixelFormat(img.PixelFormat))
        {
            var palette = img.Palette;
            WritePalette(palette);
            bitmapFlipped = false;
        }

        // Records go out in a fixed order: type record 3, operator index 0, the first row,
        // operator index 3, then one record per remaining row.
        var commentStart = new BitmapTypeRecord();
        commentStart.__nb8d23b597b0607c6a5b7a796(3);
        commentStart.IsEnabled = true;
        resources.efxo(commentStart);

        var bitmapStart = new IndexedOperator2();
        bitmapStart.SetIndex(0);
        bitmapStart.IsEnabled = true;
        resources.efxo(bitmapStart);

        var stream = new MemoryStream(data);
        var bmpStream = new BitmapFile(new ExtendedBinaryReader2(stream));
        // pixelSize is treated as bits per pixel: the row length rounds width × pixelSize up to
        // whole bytes, and pixelSize / 8 is passed on as bytes per pixel.
        int pixelSize = bmpStream.GetBytesPerRow();
        int bitmapLineLength = (bmpStream.GetWidth() * pixelSize + 7) / 8;
        // Rows are padded to a multiple of four bytes. For example, width 10 at 24 bits gives (240
        // + 7) / 8 = 30 bytes and padSize 2, so rows lie 32 bytes apart.
        int padding = 4;
        int padSize = 0;
        if (bitmapLineLength % padding > 0)
            padSize = padding - bitmapLineLength % padding;

        // The first row written is the last full stride of the array, taken without its padding;
        // the same row also seeds the compressor below.
        var line = BitmapCompressor.Reorder(data, data.Length - (bitmapLineLength + padSize),
            bitmapLineLength, bitmapFlipped, pixelSize / 8);

        var colourMapping = new IntegerValue3();
        colourMapping.SetValue(bitmapLineLength);
        colourMapping.SetBytes(line);
        colourMapping.IsEnabled = true;
        resources.efxo(colourMapping);

        var commentEnd = new IndexedOperator2();
        commentEnd.SetIndex(3);
        commentEnd.IsEnabled = true;
        resources.efxo(commentEnd);

        // pos starts one stride before the first row and moves back one stride per pass, so rows
        // are read from the end of the array towards its start.
        int pos = data.Length - 2 * (bitmapLineLength + padSize);
        var image_decoder = new BitmapCompressor(bitmapLineLength, line);

        // Runs Height − 1 times because the first row is already written; an image one pixel high
        // writes only that row.
        for (int i = 1; i < img.Height; i++)
        {
            var buffer = image_decoder.Encode(data, pos, bitmapFlipped, pixelSize / 8);
            pos -= bitmapLineLength + padSize;
            var colourMapping2 = new IntegerValue3
            {
                IsEnabled = true
            };
            // The first row's record carries the row length, but these records carry the encoded
            // buffer's own length.
            colourMapping2.SetValue(buffer.Length);
            colourMapping2.SetBytes(buffer);
            resources.efxo(colourMapping2);
        }
    }

    /// <summary>
    /// Emits a RangeHeader with the remapped rotation, then a PenWidth holding X and a FloatTag
    /// holding Y.
    /// </summary>
    private void WritePosition(EditableImage source, TransformInfo transform)
    {
        float offsetX = transform.GetOffsetX();
        float offsetY = transform.GetOffsetY();
        int num = (int)transform.GetRotationAngleSafe();
        var rwidth = 0.32f;
        var rheight = 0.32f;

        // The angle is remapped: 90 becomes 270, 270 becomes 90, and 0 and 180 stay as they are.
        // An angle that is not a multiple of 90 is replaced by its integer quotient, so 135
        // becomes 1 and 45 becomes 0.
        if (num == 90)
        {
            num = 270;
        }
        else if (num == 270)
        {
            num = 90;
        }
        else if (num % 90 != 0)
        {
            num /= 90;
        }

        // Offsets are scaled by 0.32 before the transform's scale is folded into rwidth and
        // rheight, so offsets are not affected by that scale.
        offsetX *= rwidth;
        offsetY *= rheight;

        var setFontValue = new RangeHeader();
        setFontValue.SetNumber(num);
        setFontValue.IsEnabled = true;
        resources.efxo(setFontValue);

        rwidth *= transform.GetScaleX();
        rheight *= transform.GetScaleY();

        // These sign flips test the raw angle, not num: a raw 90 negates the Y factor and a raw
        // 270 negates the X factor.
        if (transform.GetRotationAngle() == 90f)
        {
            rheight = -rheight;
        }
        else if (transform.GetRotationAngle() == 270f)
        {
            rwidth = -rwidth;
        }

        var num3 = source.GetLocation().X * rwidth * 10;
        var num4 = source.GetLocation().Y * rheight * 10;
        float num5 = context.__n55fc6c46e4fb4d2c60825836().dgrt().__nebc8517a2912363ac14f976c()
            .__n284b7cf87f96b5c1007783b1();
        float num6 = context.__n55fc6c46e4fb4d2c60825836().dgrt().__nebc8517a2912363ac14f976c()
            .__n3cba5878f4ae0707c74c53ac() - num5;
        float num7 = context.__nbd9c9ff99b07b1a50b8f95ad().Y;
        float num8 = context.__n55fc6c46e4fb4d2c60825836().dgrt().__nebc8517a2912363ac14f976c()
                         .__n2d43c9d32c48e99358875338() -
                     (float)context.__n55fc6c46e4fb4d2c60825836().dgrt().__na4d814c4ca9eeb2fdb38bb6a().Y +
                     context.__n55fc6c46e4fb4d2c60825836().dgrt().__nebc8517a2912363ac14f976c()
                         .__n1fde5f979a9251ab3b1e2e9a();
        float num9 = context.__n55fc6c46e4fb4d2c60825836().dgrt().__nebc8517a2912363ac14f976c()
            .__n2d43c9d32c48e99358875338();
        // With no rotation, offsetX 100, num5 0 and location X 0, X becomes 0 + (32 − 0) × 10 =
        // 320.
        float newXValue = num3 + (offsetX - num5) * 10;
        float newYValue = num4 + (offsetY - num7) * 10;
        // These branches test the remapped angle, so the num == 90 branch runs for a raw 270 and
        // the num == 270 branch runs for a raw 90.
        if (num == 90)
        {
            newXValue = (num9 - offsetY) * 10 - num3;
            newYValue = offsetX * 10 + num4;
        }
        else if (num == 180)
        {
            newXValue = (num6 - offsetX) * 10 - num3;
            newYValue = (num8 - offsetY) * 10 - num4;
        }
        else if (num == 270)
        {
            newXValue = offsetY * 10 - num3;
            newYValue = (num6 - offsetX) * 10 - num4;
        }

        var mark = new PenWidth();
        mark.Width(newXValue);
        mark.IsSet(true);
        mark.IsEnabled = true;
        resources.efxo(mark);

        var measureString = new FloatTag();
        measureString.SetValue(newYValue);
        measureString.SetIsExplicit(true);
        measureString.IsEnabled = true;
        resources.efxo(measureString);
    }

    private void FinishImage(EditableImage source, TransformInfo transform)
    {
        context.__n3bef568648a27c78c9b51d07();
    }

    /// <summary>
    /// Uses the same angle remapping as WritePosition, but emits the position records before the
    /// rotation record. x and y are only multiplied by 0.32 and then by 10, so x = 50 gives 160.
    /// </summary>
    private void WritePositionAndRotation(float x, float y, bool rotate, int a, float height, float width)
    {
        var rwidth = 0.32f;
        var rheight = 0.32f;
        if (a == 90)
        {
            a = 270;
        }
        else if (a == 270)
        {
            a = 90;
        }
        else if (a % 90 != 0)
        {
            a /= 90;
        }

        _ = context.__n55fc6c46e4fb4d2c60825836().dgrt().__nebc8517a2912363ac14f976c()
            .__n1fde5f979a9251ab3b1e2e9a() / 0.75f;
        _ = context.__n55fc6c46e4fb4d2c60825836().dgrt().__na4d814c4ca9eeb2fdb38bb6a().Y /
            0.75f;
        var deviceInfo_ = context.__n55fc6c46e4fb4d2c60825836().dgrs();
        var num7 = (int)deviceInfo_.Width - 2f *
            context.__n55fc6c46e4fb4d2c60825836().dgrt().__nebc8517a2912363ac14f976c().__n1c3d75263ded8aafc332d671();
        PageGeometry.ScaleByPointTwentyFour(num7);
        deviceInfo_ = context.__n55fc6c46e4fb4d2c60825836().dgrs();
        var num8 = (int)deviceInfo_.Height -
            context.__n55fc6c46e4fb4d2c60825836().dgrt().__nebc8517a2912363ac14f976c().__n02f44bf42cedb52d80b0113e();
        PageGeometry.ScaleByPointTwentyFour(num8);
        x *= rwidth;
        y *= rheight;
        var mark = new PenWidth();
        mark.Width(x * 10);
        mark.IsSet(true);
        mark.IsEnabled = true;
        resources.efxo(mark);

        var measureString = new FloatTag();
        measureString.SetValue(y * 10);
        measureString.SetIsExplicit(true);
        measureString.IsEnabled = true;
        resources.efxo(measureString);

        var setFontValue = new RangeHeader();
        setFontValue.SetNumber(a);
        setFontValue.IsEnabled = true;
        resources.efxo(setFontValue);
    }

    /// <summary>
    /// Opens one hard-coded input file and writes its palette flags (when a palette exists),
    /// pixel-format tests, resolution, size, raw format and physical dimension to the console. It
    /// then saves a BMP copy to a hard-coded output path.
    /// </summary>
    public static void PrintBitmapInfo(string[] args)
    {
        using (var fileStream = new FileStream(
            "C:\\Web\\ProductDemos\\NetProductDemo\\Common\\Media\\Input\\Car.rf",
            FileMode.Open, FileAccess.Read))
        using (var image = (Bitmap)Image.FromStream(fileStream))
        {

        ColorPalette palette = image.Palette;
        if (palette != null)
            Console.Out.WriteLine("Flags=" + palette.Flags);

        Console.Out.WriteLine("Pixel Format=" + image.PixelFormat);
        Console.Out.WriteLine("Flags=" + image.Flags);

        Console.Out.WriteLine("HorizontalResolution=" + image.HorizontalResolution);
        Console.Out.WriteLine("VerticalResolution=" + image.VerticalResolution);
        Console.Out.WriteLine("Width=" + image.Width);
        Console.Out.WriteLine("Height=" + image.Height);
        Console.Out.WriteLine("PixelFormatSize=" +
                              Image.GetPixelFormatSize(image.PixelFormat));
        Console.Out.WriteLine("IsIndexedPixelFormat=" +
                              IsIndexedPixelFormat(image.PixelFormat));
        Console.Out.WriteLine("IsAlphaPixelFormat=" +
                              Image.IsAlphaPixelFormat(image.PixelFormat));

        Console.Out.WriteLine("IsCanonicalPixelFormat=" +
                              Image.IsCanonicalPixelFormat(image.PixelFormat));
        Console.Out.WriteLine("IsExtendedPixelFormat=" +
                              Image.IsExtendedPixelFormat(image.PixelFormat));
        Console.Out.WriteLine("RawFormat=" + image.RawFormat);
        Console.Out.WriteLine("PhysicalDimension.Width=" +
                              image.PhysicalDimension.Width);
        Console.Out.WriteLine("PhysicalDimension.Height=" +
                              image.PhysicalDimension.Height);
        image.Save("C:\\Web\\ProductDemos\\NetProductDemo\\Common\\Media\\Output\\car.bmp",
            ImageFormat.Bmp);
        }
    }
}
