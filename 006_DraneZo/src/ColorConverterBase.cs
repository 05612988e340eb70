/// <summary>
/// Base class for color converters. Subclasses supply the abstract conversion overloads, which fill
/// a caller-given output array, and describe their space through the header, filter, bit-count,
/// decode and resource accessors. On top of the conversions, this class builds one-bit
/// thresholding, grayscale reduction and an interleaved per-pixel transform. GetColorSpace lazily
/// builds a name from GetFilter and caches it. The scratch arrays are instance fields that every
/// call reuses, so an instance carries buffer state from one call to the next.
/// </summary>
internal abstract class ColorConverterBase : IImageProcessor
{
    /// <summary>
    /// Set on the first GetColorSpace call and returned unchanged on every later call.
    /// </summary>
    protected INamedValue lookupTable;

    [System.Runtime.CompilerServices.SpecialName]
    public abstract ColorSpaceKind2 GetHeader();

    [System.Runtime.CompilerServices.SpecialName]
    public abstract ColorSpaceKind GetFilter();

    [System.Runtime.CompilerServices.SpecialName]
    public abstract int GetBitsPerComponent();

    [System.Runtime.CompilerServices.SpecialName]
    public abstract IDataSource2 GetDecodeParms();

    [System.Runtime.CompilerServices.SpecialName]
    public abstract IStreamObject GetResources();

    public abstract double[] __n05f0079fdac83213de485c42(double[] p0, double[] p1);

    public abstract byte[] __n05f0079fdac83213de485c42(byte[] p0, byte[] p1);

    public abstract double[] __n3a9334e1486605e731d6eaad(double[] p0, double[] p1, int p2);

    public abstract byte[] __n3a9334e1486605e731d6eaad(byte[] p0, byte[] p1, int p2);

    /// <summary>
    /// Scratch outputs sized for one, three and four components, in both double and byte form. They
    /// are passed to the conversions so that no array is allocated per pixel.
    /// </summary>
    protected double[] scalarBuffer = new double[1];
    protected double[] tripleBuffer = new double[3];
    protected double[] quadBuffer = new double[4];
    protected byte[] byteScalarBuffer = new byte[1];
    protected byte[] byteTripleBuffer = new byte[3];
    protected byte[] byteQuadBuffer = new byte[4];

    protected ColorConverterBase()
    {
    }

    [System.Runtime.CompilerServices.SpecialName]
    public virtual INamedValue GetColorSpace()
    {
        // Once cached, the name no longer follows GetFilter, even if a later call would return a
        // different value.
        if (lookupTable == null)
        {
            lookupTable = PdfObjectFactory.CreateName(PdfUtility.ColorSpaceName(GetFilter()));
        }

        return this.lookupTable;
    }

    public virtual byte[] Multiply(double[] input, byte[] output)
    {
        var afterConvert = __n05f0079fdac83213de485c42(input, tripleBuffer);
        // The result is 0 only when all three converted components are below 0.35, and 1
        // otherwise. For example, (0.2, 0.3, 0.1) gives 0, while (0.2, 0.5, 0.1) gives 1.
        if (afterConvert[0] < 0.35 && (afterConvert[1] < 0.35 && afterConvert[2] < 0.35))
        {
            output[0] = 0x00;
            return output;
        }
        output[0] = 0x01;
        return output;
    }

    public virtual byte[] Blend(double[] input, byte[] output, int pixelCount)
    {
        // One byte is written per pixel into output[0] to output[pixelCount-1], so output needs at
        // least pixelCount entries. A pixelCount of zero returns output untouched.
        for (int pixel = 0; pixel < pixelCount; pixel++)
        {
            var afterConvert = __n05f0079fdac83213de485c42(input, tripleBuffer);
            if (afterConvert[0] < 0.35 && (afterConvert[1] < 0.35 && afterConvert[2] < 0.35))
            {
                output[pixel] = 0x00;
                continue;
            }
            output[pixel] = 0x01;
        }
        return output;
    }

    public virtual byte[] Multiply(byte[] input, byte[] output)
    {
        var afterConvert = __n05f0079fdac83213de485c42(input, this.byteTripleBuffer);
        if (afterConvert[0] < 0.35 && (afterConvert[1] < 0.35 && afterConvert[2] < 0.35))
        {
            output[0] = 0x00;
            return output;
        }
        output[0] = 0x01;
        return output;
    }

    public virtual byte[] Blend(byte[] input, byte[] output, int pixelCount)
    {
        // Uses the same threshold rule as the double overload, converting through the shared byte
        // triple buffer.
        byte[] buffer = this.byteTripleBuffer;
        for (int pixel = 0; pixel < pixelCount; pixel++)
        {
            var afterConvert = __n05f0079fdac83213de485c42(input, buffer);
            if (afterConvert[0] < 0.35 && (afterConvert[1] < 0.35 && afterConvert[2] < 0.35))
            {
                output[pixel] = 0x00;
                continue;
            }
            output[pixel] = 0x01;
        }
        return output;
    }

    /// <summary>
    /// For each pixel, inputLen components are copied into source, converted, and three values are
    /// appended to output. For example, pixelCount 2 with inputLen 4 reads input[0..7] and writes
    /// output[0..5]. Both source and output must be large enough for this.
    /// </summary>
    protected double[] TransformInterleaved(double[] input, double[] output, int pixelCount, double[] source, int inputLen)
    {
        double[] rgb = this.tripleBuffer;
        int inp, ot;
        int inputIndex = 0;
        ot = 0;
        for (int pixel = 0; pixel < pixelCount; pixel++)
        {
            for (inp = 0; inp < inputLen; inp++)
            {
                source[inp] = input[inputIndex++];
            }
            // rgb takes whatever array the conversion returns and serves as the output for the
            // next pixel.
            rgb = __n05f0079fdac83213de485c42(source, rgb);
            output[ot++] = rgb[0];
            output[ot++] = rgb[1];
            output[ot++] = rgb[2];
        }
        return output;
    }

    public virtual double[] Subtract(double[] input, double[] output)
    {
        // Converts to three components in the shared triple buffer, then reduces them to gray in
        // output.
        GrayscaleConverter.ToGray(__n05f0079fdac83213de485c42(input, tripleBuffer), output);
        return output;
    }

    public virtual double[] Filter(double[] input, double[] output, int pixelCount)
    {
        // This buffer is allocated on every call rather than taken from the scratch fields because
        // its size depends on pixelCount. Ten pixels need 30 entries.
        double[] rgb = new double[3 * pixelCount];
        GrayscaleConverter.ToGrayRange(this.__n3a9334e1486605e731d6eaad(input, rgb, pixelCount), output, pixelCount);
        return output;
    }

    protected virtual bool IsValidInput(double[] inputPixel)
    {
        // Input is valid only when it is non-null and its length equals GetBitsPerComponent. A
        // converter reporting 3 accepts only three-element arrays.
        if (inputPixel == null || inputPixel.Length != GetBitsPerComponent())
        {
            return false;
        }
        return true;
    }
}
