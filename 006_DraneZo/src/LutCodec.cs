/*
 * Builds ColorProfile objects and their colour tables, either as fixed defaults or from big-endian
 * byte buffers. Decode reads a six-byte header, lets the builder kind choose which reader fills
 * the remaining values, then builds a table and sets its offset from the colour mode. The other
 * Read methods each fill one further part of an existing profile from a separate buffer, returning
 * early when the buffer length is outside what they accept.
 */
using System;

internal sealed class LutCodec
{
    /// <summary>
    /// Type -3 pairs a ColorTable2 with Extended and type 3 a ColorPalette2 with Basic; any other
    /// type sets neither before the final step.
    /// </summary>
    public static ColorProfile CreateDefault(int type)
    {
        ColorProfile screen = new ColorProfile(true);
        if (type == -3)
        {
            screen.__nb3cd3c5e671bebb6edf96a32(new ColorTable2());
            screen.__n17774efe8e4231c4ea330c2e(BuilderKind.Extended);
        }
        else if (type == 3)
        {
            screen.__nb3cd3c5e671bebb6edf96a32(new ColorPalette2());
            screen.__n17774efe8e4231c4ea330c2e(BuilderKind.Basic);
        }
        // Stores, into the same slot that Decode fills from the third header byte, a value read
        // back from the profile's table.
        screen.__n318bfec7e2de0c293b126cb2(screen.__ndb70e8caaf9924570e1e2a73().__nb1c74beb0f58dda794ef0217());
        return screen;
    }

    public static ColorProfile Decode(byte[] data)
    {
        ColorProfile screen = new ColorProfile(false);
        if (data == null)
        {
            return null;
        }
        BigEndianReader stream = new BigEndianReader(new System.IO.MemoryStream(data));
        // Each header byte is masked to 0..255: the first selects the builder kind, the second the
        // colour mode, and the third is both stored and later used as the table exponent.
        int type = stream.beej() & 0xFF;
        screen.__n17774efe8e4231c4ea330c2e((BuilderKind)type);
        int frequencyUnit = stream.beej() & 0xFF;
        screen.__n19de0d5939f4fb3e7484355f((ColorMode)frequencyUnit);
        int frequency = stream.beej() & 0xFF;
        screen.__n318bfec7e2de0c293b126cb2(frequency);
        int angle = stream.beej() & 0xFF;
        screen.__nfb39b029612da81b2b6fc4aa(angle);
        int x = stream.beej() & 0xFF;
        int y = stream.beej() & 0xFF;
        // Bytes five and six must both equal the fourth, so a header 1, 0, 8, 5, 5, 5 passes while
        // 1, 0, 8, 5, 5, 6 throws before any body values are read.
        if (angle != x || angle != y)
        {
            throw new System.SystemException(StringTable5.Lookup(-844202943));
        }
        if (screen.__n1e0809580ac8a24a0009a78f().Equals(BuilderKind.Basic) ||
            screen.__n1e0809580ac8a24a0009a78f().Equals(BuilderKind.Extended))
        {
            ReadBasicValues(screen, stream);
        }
        else if (screen.__n1e0809580ac8a24a0009a78f().Equals(BuilderKind.VariantA))
        {
            ReadVariantA(screen, stream);
        }
        else if (screen.__n1e0809580ac8a24a0009a78f().Equals(BuilderKind.VariantB))
        {
            ReadVariantB(screen, stream);
        }
        else if (screen.__n1e0809580ac8a24a0009a78f().Equals(BuilderKind.VariantC))
        {
            ReadVariantC(screen, stream);
        }

        ItemSlice colorModel = null;
        // Basic and Extended with an exponent of at most 8 use the fixed palette classes; every
        // other case builds a table from six values read back from the profile.
        if ((screen.__n1e0809580ac8a24a0009a78f().Equals(BuilderKind.Basic) ||
             screen.__n1e0809580ac8a24a0009a78f().Equals(BuilderKind.Extended)) && frequency <= 8)
        {
            colorModel = CreateTable(frequency, screen.__n1e0809580ac8a24a0009a78f());
        }
        else
        {
            colorModel = CreateTable(frequency, screen.__na16e68cc72638f7344908b4a(),
                                     screen.__n781032869c4b613dabeb21ed(),
                                     screen.__nee01ce3975d7b5169aae9b7d(),
                                     screen.__n7de0acb364684cac2162f5f1(),
                                     screen.__nef2c259d1376ab05fd574a63(),
                                     screen.__na042c31eb5e75ec7a19e5a0c());
        }

        // For Indexed or Gray modes the offset is one stored value; for other modes it is three
        // times another, so a stored 4 gives an offset of 12.
        if (screen.__n5ffaef56b090a3049b7421e3().Equals(ColorMode.Indexed) ||
            screen.__n5ffaef56b090a3049b7421e3().Equals(ColorMode.Gray))
        {
            colorModel.SetOffset(screen.__nbe198a9f6bc700b27ce8f5eb());
        }
        else
        {
            colorModel.SetOffset(3 * screen.__nc09c18512422ee8307c28258());
        }

        screen.__nb3cd3c5e671bebb6edf96a32(colorModel);
        return screen;
    }

    public static void ReadPatterns(byte[] bytes, ColorProfile screen)
    {
        // Buffers shorter than 7 bytes or longer than 32768 bytes are ignored and the profile is
        // left unchanged.
        int maxBytes = 0x8000; // 32K
        if (bytes == null || bytes.Length < 7 || bytes.Length > maxBytes)
        {
            return;
        }
        BigEndianReader objectStream = new BigEndianReader(new System.IO.MemoryStream(bytes));
        // The first byte is skipped and the second, masked to 0..255, gives the tile count.
        objectStream.beej();
        int size = objectStream.beej() & 0xFF;
        Tile2[] tiles = new Tile2[size];
        try
        {
            for (int i = 0; i < size; i++)
            {
                int width = objectStream.beee();
                int height = objectStream.beee();
                // The product is taken as long so large dimensions cannot overflow; a tile needing
                // more bytes than the whole buffer holds is treated as truncated input.
                if (width < 0 || height < 0 || (long) width * height > bytes.Length)
                {
                    throw new System.IO.EndOfStreamException();
                }
                byte[] pixels = new byte[width * height];
                objectStream.beem(pixels, 0, pixels.Length);
                tiles[i] = new Tile2(width, height, pixels);
            }
        }
        catch (System.IO.IOException exc)
        {
            // EndOfStreamException is an IOException, so the size check above is also rethrown
            // here as a SystemException wrapping the original.
            throw new System.SystemException(exc.Message, exc);
        }
        // Tiles are stored only after all have been read, so a failure partway stores none of
        // them.
        screen.__n7248bbc74df0749ee01f76f5(tiles);
    }

    public static void ReadPair(byte[] bytes, ColorProfile screen)
    {
        // Only a buffer of exactly 8 bytes is read, as two values passed to two setters in order;
        // any other length is ignored.
        if (bytes == null || bytes.Length != 8)
        {
            return;
        }
        BigEndianReader objectStream = new BigEndianReader(new System.IO.MemoryStream(bytes));
        screen.__n3d41ee3b6f6c8106356e3a91(objectStream.beef());
        screen.__nad7859f198768e8dae9d1c8e(objectStream.beef());
    }

    public static void ReadPalette(byte[] bytes, ColorProfile screen)
    {
        if (bytes != null && bytes.Length != 0 && bytes.Length != 770)
        {
            return; // invalid buffer size
        }
        if (bytes == null || bytes.Length == 0)
        {
            screen.__nb8077b020fc3a49ca7dce828(new PaletteEntry2());
            return; // no buffer - use default.
        }
        // A 770-byte buffer is one kind byte, one skipped byte and 768 bytes, three for each of
        // 256 entries.
        BigEndianReader objectStream = new BigEndianReader(new System.IO.MemoryStream(bytes));
        int numComps = objectStream.beej() & 0xFF;
        objectStream.beej();

        byte[] buffer = new byte[256 * 3];
        try
        {
            objectStream.beem(buffer, 0, buffer.Length);
        }
        catch (System.IO.IOException e)
        {
            throw new System.SystemException(e.Message, e);
        }
        screen.__nb8077b020fc3a49ca7dce828(new PaletteEntry2((BuilderKind)numComps, buffer));
    }

    public static void ReadEntry(byte[] bytes, ColorProfile screen)
    {
        if (bytes == null || bytes.Length < 3)
        {
            return;
        }
        BigEndianReader objectStream = new BigEndianReader(new System.IO.MemoryStream(bytes));
        objectStream.beej();
        // The first byte is skipped, the second, masked to 0..255, picks the setter, and the next
        // read is passed unmasked; subtypes other than 0, 1, 3 and 4 are ignored.
        int subtype = (objectStream.beej() & 0xFF);
        int value = objectStream.beej();
        switch (subtype)
        {
            case 0:
                screen.__ndaacf8fb59308e58f2c0bfca(value);
                break;

            case 1:
                screen.__n7d13dcaec62e6bb34d3abaf1(value);
                break;

            case 4:
                screen.__nd31334c93079739adb61f502((khg)value);
                break;

            case 3:
                screen.__ne1ab0ab80986fdd4a03d2433((sdg)value);
                break;
        }
    }

    internal static void ReadBasicValues(ColorProfile halftone, BigEndianReader stream)
    {
        // When the length reported by beea() is at most 6, the header Decode read is all there is,
        // and the six stored values are left unchanged.
        if (stream.beea().Length <= 6L)
        {
            return;
        }
        halftone.__n49fc9ef47bd85a24162ca0ff(stream.beed());
        halftone.__n05130f8fb11cdb73af35ed04(stream.beed());
        halftone.__nb31dd6c4a25de16a472671c8(stream.beed());
        halftone.__nae0b53f41437cb22593ecc40(stream.beed());
        halftone.__nb713d5a287727b36daa1e80b(stream.beed());
        halftone.__n3c7da6c8dac81703c25323e8(stream.beed());
    }

    internal static void ReadVariantA(ColorProfile halftone, BigEndianReader stream)
    {
        // A 6-byte input gets the defaults 0, 100, -100, 100, -100, 100; unlike ReadBasicValues,
        // only a length of exactly 6 triggers them.
        if (stream.beea().Length == 6L)
        {
            halftone.__n49fc9ef47bd85a24162ca0ff(0.0f);
            halftone.__n05130f8fb11cdb73af35ed04(100.0f);
            halftone.__nb31dd6c4a25de16a472671c8(-100.0f);
            halftone.__nae0b53f41437cb22593ecc40(100.0f);
            halftone.__nb713d5a287727b36daa1e80b(-100.0f);
            halftone.__n3c7da6c8dac81703c25323e8(100.0f);
            return;
        }
        halftone.__n49fc9ef47bd85a24162ca0ff(stream.beef());
        halftone.__n05130f8fb11cdb73af35ed04(stream.beef());
        halftone.__nb31dd6c4a25de16a472671c8(stream.beef());
        halftone.__nae0b53f41437cb22593ecc40(stream.beef());
        halftone.__nb713d5a287727b36daa1e80b(stream.beef());
        halftone.__n3c7da6c8dac81703c25323e8(stream.beef());
    }

    internal static void ReadVariantB(ColorProfile halftone, BigEndianReader stream)
    {
        if (stream.beea().Length == 6L)
        {
            halftone.__n49fc9ef47bd85a24162ca0ff(0.0f);
            halftone.__n05130f8fb11cdb73af35ed04(1.0f);
            halftone.__nb31dd6c4a25de16a472671c8(0.0f);
            halftone.__nae0b53f41437cb22593ecc40(1.0f);
            halftone.__nb713d5a287727b36daa1e80b(0.0f);
            halftone.__n3c7da6c8dac81703c25323e8(1.0f);
            return;
        }
        // redCoeffs and greenCoeffs alternate in the stream as r0, g0, r1, g1 and so on, then
        // blueCoeffs and redMajor alternate for three pairs, and the six stored values come last,
        // 20 reads in all.
        float[] redCoeffs = new float[4];
        float[] greenCoeffs = new float[4];
        float[] blueCoeffs = new float[3];
        float[] redMajor = new float[3];
        for (int i = 0; i < 4; i++)
        {
            redCoeffs[i] = stream.beef();
            greenCoeffs[i] = stream.beef();
        }
        halftone.__na6b2208b32d71f2ec5f25de2(redCoeffs);
        halftone.__n75ae9cae60ce6cc93f69f115(greenCoeffs);
        for (int i = 0; i < 3; i++)
        {
            blueCoeffs[i] = stream.beef();
            redMajor[i] = stream.beef();
        }
        halftone.__n02605adc642bc8d955e0b0bd(blueCoeffs);
        halftone.__n311d8fa24136e8b72c997633(redMajor);
        halftone.__n49fc9ef47bd85a24162ca0ff(stream.beef());
        halftone.__n05130f8fb11cdb73af35ed04(stream.beef());
        halftone.__nb31dd6c4a25de16a472671c8(stream.beef());
        halftone.__nae0b53f41437cb22593ecc40(stream.beef());
        halftone.__nb713d5a287727b36daa1e80b(stream.beef());
        halftone.__n3c7da6c8dac81703c25323e8(stream.beef());
    }

    internal static void ReadVariantC(ColorProfile halftone, BigEndianReader stream)
    {
        if (stream.beea().Length == 6L)
        {
            halftone.__n49fc9ef47bd85a24162ca0ff(0.0f);
            halftone.__n05130f8fb11cdb73af35ed04(1.0f);
            halftone.__nb31dd6c4a25de16a472671c8(-0.89f);
            halftone.__nae0b53f41437cb22593ecc40(0.89f);
            halftone.__nb713d5a287727b36daa1e80b(-0.70f);
            halftone.__n3c7da6c8dac81703c25323e8(0.70f);
            return;
        }

        // Unlike ReadVariantB, the nine leading values and the six stored values come before the
        // interleaved pairs, 29 reads in all.
        float[] ranges = new float[9];
        // These five-element arrays receive only four values each, so index 4 keeps its default 0.
        float[] redCoeffs = new float[5];
        float[] greenCoeffs = new float[5];
        float[] blueCoeffs = new float[3];
        float[] redMajor = new float[3];
        for (int i = 0; i < 9; i++)
        {
            ranges[i] = stream.beef();
        }
        halftone.__n2ff080fd297a7459fe81f396(ranges);
        halftone.__n49fc9ef47bd85a24162ca0ff(stream.beef());
        halftone.__n05130f8fb11cdb73af35ed04(stream.beef());
        halftone.__nb31dd6c4a25de16a472671c8(stream.beef());
        halftone.__nae0b53f41437cb22593ecc40(stream.beef());
        halftone.__nb713d5a287727b36daa1e80b(stream.beef());
        halftone.__n3c7da6c8dac81703c25323e8(stream.beef());
        for (int i = 0; i < 4; i++)
        {
            redCoeffs[i] = stream.beef();
            greenCoeffs[i] = stream.beef();
        }
        halftone.__na6b2208b32d71f2ec5f25de2(redCoeffs);
        halftone.__n75ae9cae60ce6cc93f69f115(greenCoeffs);
        for (int i = 0; i < 3; i++)
        {
            blueCoeffs[i] = stream.beef();
            redMajor[i] = stream.beef();
        }
        halftone.__n02605adc642bc8d955e0b0bd(blueCoeffs);
        halftone.dkpq = redMajor;
    }

    public static ItemSlice CreateTable(int size, BuilderKind colorSpace)
    {
        ColorTableBase model = null;
        // Only Basic and Extended are handled, and Decode calls this overload only with those
        // kinds and an exponent of at most 8; size 1 gives a monochrome palette, 2 a kind-specific
        // class, anything else the full palette.
        if (colorSpace.Equals(BuilderKind.Basic))
        {
            if (size == 1)
            {
                model = new MonochromePalette();
            }
            else if (size == 2)
            {
                model = new rmu();
            }
            else
            {
                model = new ColorPalette2();
            }
        }
        else if (colorSpace.Equals(BuilderKind.Extended))
        {
            if (size == 1)
            {
                model = new MonochromePalette();
            }
            else if (size == 2)
            {
                model = new ahi();
            }
            else
            {
                model = new ColorTable2();
            }
        }
        return new ItemSlice(model.__n77590a36b0176a17b6c9ba07());
    }

    /// <summary>
    /// Basic reads three bytes per colour; trailing bytes short of a whole colour are ignored. Gray
    /// repeats one byte into all three channels. Other kinds throw NotSupportedException.
    /// </summary>
    public static ItemSlice CreateFromBytes(int size, BuilderKind colorSpace, byte[] buffer)
    {
        ColorValue[] colors = null;
        if (colorSpace == BuilderKind.Basic)
        {
            // The loop stops when fewer than three bytes remain, so a 7-byte buffer yields colours
            // from bytes 0 to 5 and ignores byte 6.
            colors = new ColorValue[buffer.Length / ColorSpaceHelper.dzij(BuilderKind.Basic)];
            for (int i = 0; i + 2 < buffer.Length; i += 3)
            {
                ColorValue color = new ColorValue(buffer[i] & 0xFF, buffer[i + 1] & 0xFF, buffer[i + 2] & 0xFF);
                colors[i / 3] = color;
            }
        }
        else if (colorSpace == BuilderKind.Gray)
        {
            colors = new ColorValue[buffer.Length / ColorSpaceHelper.dzij(BuilderKind.Gray)];
            // Every byte becomes a colour at its own index, so this relies on the Gray divisor
            // above being 1.
            for (int i = 0; i < buffer.Length; i++)
            {
                ColorValue color = new ColorValue(buffer[i] & 0xFF, buffer[i] & 0xFF, buffer[i] & 0xFF);
                colors[i] = color;
            }
        }
        else
        {
            throw new System.NotSupportedException(StringTable5.Lookup(-844202890));
        }
        ItemSlice colorModel = new ItemSlice(colors);
        colorModel.SetOffset(size);
        return colorModel;
    }

    public static ItemSlice CreateTable(int size, float redMin, float redMax, float greenMin,
                                        float greenMax, float blueMin, float blueMax)
    {
        // Exponents above 8 are clamped to 256 colours; below 8 the result is an array of 2^size
        // entries that are never filled, so only exponents of 8 and up produce colours.
        int numColors = (int) System.Math.Pow(2, size);
        if (numColors > 256)
        {
            numColors = 256;
        }
        else if (numColors < 256)
        {
            return new ItemSlice(new ColorValue[numColors]);
        }

        ColorValue[] colors = new ColorValue[numColors];
        int index = 0;
        // For 256 colours each increment is range/255, n is round(6.35) - 1 = 5, and each step is
        // 256/5 = 51 increments, about range/5, so each axis visits min, min + range/5 and so on
        // up to max: at most 6 values, 216 colours.
        float redIncrement = (redMax - redMin) / (numColors - 1);
        float greenIncrement = (greenMax - greenMin) / (numColors - 1);
        float blueIncrement = (blueMax - blueMin) / (numColors - 1);
        int n = (int) System.Math.Round(System.Math.Pow(numColors, 1.0 / 3.0)) - 1;
        int rIncr = numColors / n, gIncr = numColors / n;
        int bIncr = numColors / n;
        // A max below its min stops the loops at once and yields an empty table; float
        // accumulation may drop the last value of an axis.
        for (float r = redMin; r <= redMax && index < numColors; r += rIncr * redIncrement)
        {
            for (float g = greenMin; g <= greenMax && index < numColors;
                 g += gIncr * greenIncrement)
            {
                for (float b = blueMin; b <= blueMax && index < numColors;
                     b += bIncr * blueIncrement)
                {
                    {
                        colors[index++] = new ColorValue(r, g, b);
                    }
                }
            }
        }
        // With at most 216 colours written, index stays below 255 and the table is trimmed to the
        // entries actually filled.
        if (index < 255)
        {
            ColorValue[] colorArray = new ColorValue[index];
            System.            Array.Copy(colors, 0, colorArray, 0, index);
            colors = colorArray;
        }
        return new ItemSlice(colors);
    }

    public static ItemSlice CreateGrayTable(int size)
    {
        // Exponents below 5 give an array of 2^size entries left unfilled; above 8 the count is
        // clamped to 256.
        int numColors = (int) System.Math.Pow(2, size);
        if (numColors > 256)
        {
            numColors = 256;
        }
        else if (numColors < 32)
        {
            return new ItemSlice(new ColorValue[numColors]);
        }
        ColorValue[] colors = new ColorValue[numColors];
        int index = 0;
        // The step divides 256 exactly for 32 to 256 colours, so exactly numColors grays are
        // written, e.g. size 5 gives 32 grays 0, 8, ..., 248.
        int incr = 256 / numColors;
        for (int i = 0; i < 256; i += incr)
        {
            colors[index++] = new ColorValue(i, i, i);
        }
        // Since index then equals numColors, the copy keeps the same length for 32 to 128 colours,
        // and 256 colours skip it.
        if (index < 255)
        {
            ColorValue[] colorArray = new ColorValue[index];
            System.            Array.Copy(colors, 0, colorArray, 0, index);
            colors = colorArray;
        }
        return new ItemSlice(colors);
    }

    public static ColorTableBase CreateForSize(int size, float redMin, float redMax, float greenMin,
                                               float greenMax, float blueMin, float blueMax)
    {
        if (size == 2)
        {
            return new ColorTable();
        }
        else if (size == 4)
        {
            return new QuadPalette();
        }
        else if (size == 8)
        {
            return new ListPalette();
        }

        int colorModelSize = 1;
        int tempModelSize = size;
        // This loop and the check below give ceil(log2(size)) for sizes of 2 and up: 16 halves to
        // 8, 4, 2, giving 4 with no round-up, while 20 halves to 10, 5, 2, giving 4, and 16 < 20
        // rounds it up to 5.
        while ((tempModelSize = tempModelSize / 2) >= 2)
        {
            colorModelSize++;
        }

        if (System.Math.Pow(2, colorModelSize) < size)
        {
            colorModelSize++;
        }
        // CreateTable fills colours only for exponents of 8 or more, so only counts above 128 get
        // a filled table here.
        return CreateTable(colorModelSize, redMin, redMax,
                           greenMin, greenMax, blueMin, blueMax);
    }

    public static ColorTableBase CopyOf(ColorProfile halftone)
    {
        // Entries are assigned from index 0 up to the shorter of the two arrays; any further
        // entries keep the new ListPalette's own values.
        ColorTableBase function = new ListPalette();
        ColorTableBase thisFunction = halftone.__ndb70e8caaf9924570e1e2a73();
        for (int i = 0; i < thisFunction.__n77590a36b0176a17b6c9ba07().Length && i < function.__n77590a36b0176a17b6c9ba07().Length; i++)
        {
            function.__n77590a36b0176a17b6c9ba07()[i] = thisFunction.__n77590a36b0176a17b6c9ba07()[i];
        }
        return function;
    }

    [STAThread]
    public static void Main(String[] args)
    {
        // Takes square roots of 256 while the result is at least 2 (16, 4, 2), doubling the count
        // each time, so it prints 8.
        int count = 1;
        int size = 256;
        while ((size = (int) System.Math.Sqrt(size)) >= 2)
        {
            count *= 2;
        }
        System.Console.Out.WriteLine(count);
    }
}
