using System;
using System.Collections.Generic;
using System.IO;

/// <summary>
/// Represents an indexed color space, where each pixel is represented by an index value.
/// </summary>
internal sealed class SampledFunction : ColorConverterBase
{
    private readonly IMutableNodeList colorSpaceArray;
    private IImageProcessor? baseColorSpace;
    private byte[]? lookupData;
    private double[]? componentBuffer;
    private byte[]? byteComponentBuffer;
    private int componentCount;
    private ArrayCache colorCache = new ArrayCache(3);

    /// <summary>
    /// Initializes a new instance of the <see cref="SampledFunction"/> class
    /// </summary>
    /// <param name="indexedColorSpace">
    /// An array, whose first element is the indexed color space name, the second is base color space and
    /// the third is hival.
    /// </param>
    public SampledFunction(IMutableNodeList indexedColorSpace)
    {
        // The array is read by position: index 1 is the base color space, 2 is hival and 3 is the
        // lookup source; a shorter array fails on first access.
        colorSpaceArray = indexedColorSpace ?? throw new ArgumentNullException(StringDecoder2.GetString(1581161721));
        // Despite its name, the base space's GetBitsPerComponent is used as the number of
        // components per palette entry, so each index owns that many bytes.
        componentBuffer = new double[GetBaseColorSpace().GetBitsPerComponent()];
        componentCount = GetBaseColorSpace().GetBitsPerComponent();
    }

    public SampledFunction(IMutableNodeList indexedColorSpace, INamedValue pdfFile) : this(indexedColorSpace)
    {
        // lookupTable is declared outside this file; this overload only adds it to what the
        // single-argument constructor sets up.
        lookupTable = pdfFile;
    }

    /// <summary>
    /// Gets the base color space of the indexed image.
    /// </summary>
    /// <value>
    /// The base color space, which defines the color space of the indexed image
    /// </value>
    /// <returns>The base color space.</returns>
    public IImageProcessor GetBaseColorSpace()
    {
        // The base color space is resolved once and cached, since every pixel conversion asks for
        // it.
        if (baseColorSpace == null)
        {
            // Element 1 is either a bare kind or an array describing the space, and each form goes
            // to its own factory method.
            IStreamObject baseColorSpaceObject = colorSpaceArray[1];
            if (baseColorSpaceObject.HasYuv())
            {
                baseColorSpace = PdfObjectFactory.CreateColorSpaceByKind(baseColorSpaceObject.GetYuv());
            }
            else
            {
                baseColorSpace = PdfObjectFactory.CreateColorSpaceFromArray(baseColorSpaceObject.GetSdl(), null);
            }
        }

        return baseColorSpace;
    }

    /// <summary>
    /// Gets the maximum value of the range of index values that will be present in the index lookup tables.
    /// </summary>
    /// <returns> The highest valid index value.</returns>
    public int GetHival()
    {
        return colorSpaceArray[2].GetSm().__n7796159589c0445f16baeadc();
    }

    /// <summary>
    /// Gets the lookup table itself.
    /// </summary>
    /// <returns>The lookup.</returns>
    public IStreamObject GetLookup()
    {
        return colorSpaceArray[3];
    }

    /// <summary>
    /// Gets the byte array that represents index lookup table .
    /// </summary>
    /// <returns>The lookup table.</returns>
    public byte[] GetLookupTable()
    {
        // The table is built once; later calls return the cached array, including any padding
        // added below.
        if (lookupData == null)
        {
            if (GetLookup().HasAbma()
                || (GetLookup().HasWav() && GetLookup().GetAbma() != null))
            {
                Stream stream = GetLookup().GetAbma().__n4f75e3a1f49340b3f262d0dc().GetReadStream();
                // Rewinding before and after the read keeps the shared stream usable by other
                // readers.
                stream.Seek(0, SeekOrigin.Begin);
                lookupData = new byte[stream.Length];
                stream.Read(lookupData, 0, (int)stream.Length);
                stream.Seek(0, SeekOrigin.Begin);
            }

            // When both a stream and a string are present, the string form is read second and
            // replaces the stream bytes.
            if (GetLookup().HasEpg()
                || (GetLookup().HasWav() && GetLookup().GetEpg() != null))
            {
                ITextCursor cursor = GetLookup().GetEpg();
                // The array is sized from the first ReadLine call and filled from the second, so
                // the two reads must return strings of equal length or the copy can overrun or
                // leave a zero tail.
                lookupData = new byte[cursor.ReadLine().Length];
                int index = 0;
                string data = cursor.ReadLine();
                for (int i = 0; i < data.Length; i++)
                {
                    char ch = data[i];
                    // Each char is truncated to its low byte, treating the string as one byte per
                    // character.
                    lookupData[index++] = (byte)ch;
                }
            }

            if (lookupData != null)
            {
                // update palette data with the equal color count as the "hival" value.
                // "hival" is limited to the range 0..255 by the indexed color space definition.
                int hival = Math.Clamp(GetHival(), 0, 255);
                // For example, with three components and hival 255, the table must hold 3 * 256 =
                // 768 bytes.
                int requiredSize = componentCount * (hival + 1);
                if (lookupData.Length < requiredSize)
                {
                    // A short table is padded with zeros so missing entries read as zero
                    // components instead of being skipped.
                    byte[] newPal = lookupData;
                    lookupData = new byte[requiredSize];
                    for (var i = 0; i < newPal.Length; i++)
                    {
                        lookupData[i] = newPal[i];
                    }
                }
            }
        }

        return lookupData;
    }

    /// <summary>
    /// Gets the color.
    /// </summary>
    /// <param name="index">The index.</param>
    /// <returns>The color.</returns>
    public IDataSource2? GetColor(int index)
    {
        byte[] colorTable = GetLookupTable();
        int n = GetBaseColorSpace().GetBitsPerComponent();
        byte[] toByte = new byte[n];
        // An index outside the table leaves toByte all zeros, so out-of-range indices yield a zero
        // color rather than an exception.
        int start = index * n;

        if (start >= 0 && start < colorTable.Length)
        {
            // Only the available bytes are copied when the last entry is truncated.
            Buffer.BlockCopy(colorTable, start, toByte, 0, Math.Min(n, colorTable.Length - start));
        }

        double[] toDouble = new double[n];
        for (int i = 0; i < n; ++i)
            toDouble[i] = toByte[i] / 255.0d;

        return PdfObjectFactory.CreateColorWithCache(toDouble, GetBaseColorSpace(), false);
    }

    public void GetLookupValues(int index, double[] result)
    {
        byte[] lookuptable = GetLookupTable();
        // Components beyond the table end are left untouched in result, so the caller's previous
        // values remain there.
        int start = index * componentCount;

        for (int i = 0; i < componentCount; ++i)
            if (start >= 0 && (start + i) >= 0 && (start + i) < lookuptable.Length)
            {
                result[i] = lookuptable[start + i] / 255.0d;
            }
    }

    public void GetLookupValues(int index, byte[] result)
    {
        byte[] lookuptable = GetLookupTable();
        int start = index * componentCount;

        for (int i = 0; i < componentCount; ++i)
        {
            if (start >= 0 && (start + i) >= 0 && (start + i) < lookuptable.Length)
            {
                result[i] = lookuptable[start + i];
            }
        }
    }

    /// <summary>
    /// Creates a PNG palette stream object from the colors.
    /// </summary>
    /// <param name="pdfiumBitmap">The document context.</param>
    /// <param name="colors">The colors.</param>
    /// <returns>The created object.</returns>
    public static IChannelState CreatePaletteStream(DocumentContext pdfiumBitmap, IDataSource2[] colors)
    {
        var palData = GetPaletteBytes(colors);
        ByteCodec2 codecPng = ObjectFactory8.Create(ObjectKind3.Png);

        IStreamSession imageCreateOptions = PdfObjectFactory.CreateStreamContent(ResultFactory3.CreateByKind(ObjectKind3.Png), PdfObjectFactory.CreateStreamDictionary(pdfiumBitmap, default(bool?)), codecPng.__n05e90b80aeaa85553735c909(palData, Array.Empty<object>()));
        PdfStream iconResorce = PdfObjectFactory.CreateStream(pdfiumBitmap, imageCreateOptions);
        IChannelState res = PdfObjectFactory.CreateDictionaryWithParent(pdfiumBitmap, pdfiumBitmap.__nbf4de1c10f1baece75e16c6f().__nf1f94fae131207b915e21028(), 0, iconResorce);
        return res;
    }

    private static byte[] GetPaletteBytes(IDataSource2[] colors)
    {
        var res = new List<byte>();
        for (var i = 0; i < colors.Length; i++)
        {
            // Each color must be a ValueMapBase; the cast throws for any other IDataSource2, and a
            // null element fails on ToBytes.
            var color = (ValueMapBase?)colors[i];
            res.AddRange(color.ToBytes());
        }
        return res.ToArray();
    }

    /// <summary>
    /// Returns a string object built from the color palette.
    /// </summary>
    /// <param name="pdfiumBitmap">The document context.</param>
    /// <param name="colors">Array of colors.</param>
    /// <returns>The string object.</returns>
    public static ITextCursor CreatePaletteString(DocumentContext pdfiumBitmap, IDataSource2[] colors)
    {
        IDataSource2[] base85ColorArr = colors;
        // Latin-1 maps each byte 0..255 to one character, so the palette bytes survive as a
        // string.
        string colorSpaceStream = PdfUtility.BytesToLatin1String(GetPaletteBytes(base85ColorArr));

        return PdfObjectFactory.CreateStringObjectWithFlag(colorSpaceStream, pdfiumBitmap, true);
    }

    /// <summary>
    /// Converts bits from the format in PDF to the format of the output PDF
    /// </summary>
    /// <param name="input">Values of color from input image</param>
    /// <param name="output">Values which will be inserted to output image</param>
    /// <returns>Array of values, which corresponds to the component count of destination color space</returns>
    public override byte[] Multiply(double[] input, byte[] output)
    {
        // Only the first channel is written, truncated from double to byte.
        output[0] = (byte)(input[0]);
        return output;
    }

    /// <summary>
    /// Determines the color of the pixel according to
    /// the specific arithmetical operations and the values specified in decode array.
    /// </summary>
    /// <param name="input">Array of components of the pixel color</param>
    /// <param name="output">Void output array</param>
    /// <returns>Array of output components</returns>
    public override double[] __n05f0079fdac83213de485c42(double[] input, double[] output)
    {
        // The input component is the palette index itself, not a normalized value, and the
        // fraction is dropped.
        var index = (int)input[0];

        // The cache is keyed by index, so the palette lookup and base conversion happen once per
        // distinct index.
        if (!colorCache.TryGet((uint)index, output))
        {
            // componentBuffer is shared across calls, so this method can't be called concurrently.
            GetLookupValues(index, componentBuffer);
            output = GetBaseColorSpace().__n05f0079fdac83213de485c42(componentBuffer, output);
            colorCache.Store((uint)index, output);
        }

        return output;
    }

    /// <summary>
    /// Convert a color component into an 8-bit unsigned fixed-point sample.
    /// </summary>
    /// <param name="input">Pixel color components.</param>
    /// <param name="output">Destination array to store the converted sample.</param>
    /// <returns>Array of converted components.</returns>
    public override byte[] __n05f0079fdac83213de485c42(byte[] input, byte[] output)
    {
        var index = input[0];

        if (!colorCache.TryGet((uint)index, output))
        {
            // The byte buffer is allocated lazily on first byte conversion.
            byteComponentBuffer ??= new byte[componentCount];
            GetLookupValues(index, byteComponentBuffer);
            output = GetBaseColorSpace().__n05f0079fdac83213de485c42(byteComponentBuffer, output);
            colorCache.Store((uint)index, output);
        }

        return output;
    }

    /// <summary>
    /// Convert an array of indexed or bilevel pixels into an array of pixels in the destination color space.
    /// </summary>
    /// <param name="input">Sequential array of pixels in the indexed colorspace.</param>
    /// <param name="output">Destination array to store the results.</param>
    /// <param name="pixelCount">The number of pixels in the source array.</param>
    /// <returns>Array of converted pixels.</returns>
    public override double[] __n3a9334e1486605e731d6eaad(double[] input, double[] output, int pixelCount)
    {
        // The shared scalar and triple buffers make these batch methods non-reentrant.
        double[] tempInput = scalarBuffer;
        double[] tempOutput = tripleBuffer;

        int offset = 0;

        for (int i = 0; i < pixelCount; ++i)
        {
            tempInput[0] = input[i];
            tempOutput = __n05f0079fdac83213de485c42(tempInput, tempOutput);
            // Output is always three values per pixel, so output needs at least 3 * pixelCount
            // slots whatever the base space.
            output[offset++] = tempOutput[0];
            output[offset++] = tempOutput[1];
            output[offset++] = tempOutput[2];
        }

        return output;
    }

    /// <summary>
    /// Convert an array of indexed or bilevel pixels into an array of pixels in the destination color space.
    /// </summary>
    /// <param name="input">Sequential array of pixels in the indexed colorspace.</param>
    /// <param name="output">Destination array to store the results.</param>
    /// <param name="pixelCount">The number of pixels in the source array.</param>
    /// <returns>Array of converted pixels.</returns>
    public override byte[] __n3a9334e1486605e731d6eaad(byte[] input, byte[] output, int pixelCount)
    {
        byte[] inp = byteScalarBuffer;
        byte[] outp = byteTripleBuffer;

        int offset = 0;

        for (int i = 0; i < pixelCount; ++i)
        {
            inp[0] = input[i];
            byte[] converted = __n05f0079fdac83213de485c42(inp, outp);
            output[offset++] = converted[0];
            output[offset++] = converted[1];
            output[offset++] = converted[2];
        }

        return output;
    }

    /// <inheritdoc/>
    public override ColorSpaceKind2 GetHeader()
    {
        return ColorSpaceKind2.Indexed;
    }

    /// <inheritdoc/>
    public override ColorSpaceKind GetFilter()
    {
        return ColorSpaceKind.Indexed;
    }

    /// <inheritdoc/>
    public override int GetBitsPerComponent()
    {
        // An indexed pixel is a single index component.
        return 1;
    }

    /// <inheritdoc/>
    public override IDataSource2? GetDecodeParms()
    {
        return new IndexedColorSpace(0, this);
    }

    /// <inheritdoc/>
    public override IStreamObject GetResources()
    {
        return colorSpaceArray;
    }
}
