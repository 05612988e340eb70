/// <summary>
/// Base for pixel sources that turn raw image samples into output bytes. The constructor sizes
/// per-component and per-row buffers from the color space and image height, then picks a transform
/// mode. ApplyLookup and ApplyMaskedLookup either hand raw bytes straight to the abstract
/// Process/ProcessMasked overloads or first map each byte through the resource's sampler table and
/// pass doubles. Subclasses also get helpers for undoing a blend against a background value,
/// checking samples against decode ranges, and multiplying bytes on a 0–255 scale.
/// </summary>
abstract class ImageFilterBase : PixelSource, IBitmapSource
{
    protected ImageResourceBase resource;
    protected ImageResourceBase.InterpolationTable table;
    protected IImageProcessor colorSpace;
    protected int componentCount;
    protected double[] components, rowComponents, Buffer3;
    protected double[] rgb = new double[3];
    protected byte[] byteBuffer, Indexes, outputBuffer;

    protected bool maxValueDiffers = false, needsConversion = false;
    private bool skipPreTransform = false;
    public ImageFilterBase(ImageResourceBase src, int niSrc, int nSrcComps, int bitDepth, System.Drawing.Imaging.PixelFormat actual_pixel_format, IElementVisitor2 tuple, IVectorSource mod, IIndexSource imm, double BG, double UCR) : base(niSrc, nSrcComps, bitDepth, actual_pixel_format, tuple, mod, imm, BG, UCR)
    {
        resource = src;
        table = resource.CreateSampler();
        // isLayered is only set when BitsPerComponent() returns non-null and its Source2() is
        // true.
        if (resource.BitsPerComponent() != null)
        {
            if (resource.BitsPerComponent().Source2())
            {
                isLayered = true;
            }
        }
        colorSpace = resource.ColorSpace();
        // componentCount is taken from the color space's GetBitsPerComponent and sizes each
        // per-component buffer below.
        componentCount = src.ColorSpace().GetBitsPerComponent();
        
        if(src.ComputeMaxValue() != componentCount)
        {
            maxValueDiffers = true;
        }
        
        components = new double[componentCount];
        // Holds one interleaved row of looked-up values, so a masked source row may hold at most
        // componentCount times the height in samples.
        rowComponents = new double[componentCount * GetHeight()];
        Indexes = new byte[componentCount];

        Buffer3 = new double[3 * GetHeight()];

        // Runs last because it reads table and colorSpace, which are assigned above.
        ConfigureTransform(src.GetState().GetIntent());
    }

    private void ConfigureTransform(int intent)
    {
        SampledFunction pcs = null;
        // The lookup is skipped only for an identity table with an intent other than 1 and a
        // grayscale space, directly or as the base of a SampledFunction.
        if (table.IsIdentity() && intent != 1)
        {
            if (colorSpace is GrayscaleConverter || colorSpace is GrayscaleColorSpace)
            {
                skipPreTransform = true;
            }
            else
            {
                pcs = colorSpace as SampledFunction;
                if (pcs != null)
                {
                    if (pcs.GetBase() is GrayscaleConverter || pcs.GetBase() is GrayscaleConverter)
                    {
                        skipPreTransform = true;
                    }
                }
            }
        }
        // For an ICC space with a grayscale descriptor, conversion is needed when the resource has
        // no profile name or its name differs from one fixed name.
        IccProfileColorSpace icc = colorSpace as IccProfileColorSpace;
        if (icc != null)
        {
            if (icc.GetDescriptor() is GrayscaleConverter)
            {
                if (resource.GetProfileName() != null)
                {
                    needsConversion = resource.GetProfileName().ToString() != StringDecoder2.GetString(1580222255);
                }
                else
                {
                    needsConversion = true;
                }
            }
        }
    }

    protected byte[] ApplyLookup(byte[] src)
    {
        if (skipPreTransform) // do not use preliminary transform
        {
            return Process(src);
        }
        else
        {
            // Only the first componentCount bytes of src are read, each mapped through the table
            // for its own component index.
            for (int k = 0; k < componentCount; k++)
            {
                components[k] = table.Lookup(src[k], k);
            }
            return Process(components);
        }
    }

    protected byte[] ApplyMaskedLookup(byte[] src, byte[] dest, int destSz)
    {
        if (skipPreTransform) // do not use preliminary transform
        {
            return ProcessMasked(src, dest, destSz);
        }
        else
        {
            for (int k = 0; k < src.Length; k++)
            {
                // k % componentCount gives the component of an interleaved sample; with 3
                // components, k = 4 maps through component 1.
                rowComponents[k] = table.Lookup(src[k], k % componentCount);
            }
            return ProcessMasked(rowComponents, dest, destSz);
        }
    }

    protected abstract byte[] Process(double[] data);
    protected abstract byte[] Process(byte[] data);

    protected abstract byte[] ProcessMasked(double[] src, byte[] dest, int destSz);
    protected abstract byte[] ProcessMasked(byte[] src, byte[] dest, int destSz);

    protected void BlendPixel(byte[] dest, byte a, int destIdx)
    {
        if (a != 0)
        {
            // Undoes compositing against the background value alphaMask[0]: c = (c'·255 − bg·(255
            // − a)) / a. For a = 128, bg = 255, c' = 200: (51000 − 32385) / 128 = 145, then
            // clamped to 0–255.
            int sp = alphaMask[0] * (a - 255);
            dest[destIdx] = (byte)PdfUtility.ClampIntToByte(((dest[destIdx]) * 255 + sp) / a);
            dest[destIdx + 1] = (byte)PdfUtility.ClampIntToByte(((dest[destIdx + 1]) * 255 + sp) / a);
            dest[destIdx + 2] = (byte)PdfUtility.ClampIntToByte(((dest[destIdx + 2]) * 255 + sp) / a);
        }
        else
        {
            // With zero alpha the colour cannot be recovered, so the three channels are set to
            // black.
            dest[destIdx] = 0;
            dest[destIdx + 1] = 0;
            dest[destIdx + 2] = 0;
        }
    }

    protected bool InRange(int idx, int len, byte[] src, IIndexSource decode_map)
    {
        bool isDecoded = false;
        // Returns true only when every one of the len samples lies inside its [min, max] pair at
        // ranges[2i] and ranges[2i+1]. A single miss returns false, and len 0 also returns false.
        for (int i = 0; i < len; i++)
        {
            byte a = src[idx + i];
            if (a >= decode_map.GetRanges()[i * 2] && a <= decode_map.GetRanges()[i * 2 + 1])
            {
                isDecoded = true;
            }
            else
            {
                isDecoded = false;
                break;
            }
        }
        return isDecoded;
    }

    public static byte MultiplyBytes(byte a, byte b)
    {
        int t = a * b + 128;
        // Rounded a·b/255 without a division; + binds before >>, so this is (t + (t >> 8)) >> 8.
        // For 255·255, t = 65153 and the result is 255; for 128·128, t = 16512 and the result is
        // 64.
        return (byte)(t + (t >> 8) >> 8);
    }
}
