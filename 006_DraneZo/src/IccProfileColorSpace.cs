/*
 * Color space backed by an ICC profile stream, whose entries drive every lookup. With no alternate
 * entry, the component count picks a device space; otherwise the entry supplies the space by name
 * or array. Decode ranges default to 0..1 per component. Convert routes gray, Lab and CMYK through
 * the alternate descriptor, and RGB through a lazily loaded ColorTransform5 with a per-instance
 * result cache. Descriptor and decode ranges are computed on first request and then kept.
 */
using System;
using System.Reflection;
using DraneZo;

internal sealed class IccProfileColorSpace : ColorConverterBase, IDescriptorSource
{
    /// <summary>
    /// Required non-null; it also serves as the source dictionary and as the resources.
    /// </summary>
    private readonly PdfStream stream;
    private IImageProcessor descriptor;
    private double[] decodeRanges;
    private ColorTransform5 transform;
    private ResultCache2 cache;
    /// <summary>
    /// Guards only the one-time creation of transform.
    /// </summary>
    private object syncRoot = new object();

    public IccProfileColorSpace(PdfStream stream)
    {
        if (stream == null)
        {
            throw new ArgumentNullException(StringDecoder2.GetString(1581161520));
        }
        this.stream = stream;
    }

    public IccProfileColorSpace(PdfStream stream, INamedValue key) : this(stream)
    {
        // The key is kept in the inherited lookupTable field.
        lookupTable = key;
    }

    public INamedValueMap GetSourceSpace()
    {
        return stream;
    }

    public INumericValue GetColorSpaceInfo()
    {
        // Reads the numeric entry that GetDescriptor treats as the component count, expecting 1, 3
        // or 4.
        return GetSourceSpace().GetChild(StringDecoder2.GetString(1580565994)).GetSm();
    }

    [System.Runtime.CompilerServices.SpecialName]
    public IImageProcessor GetDescriptor()
    {
        if (descriptor == null)
        {
            IStreamObject entry = GetSourceSpace().GetChild(StringDecoder2.GetString(1581161669));
            // An absent entry, or one that is a ValueProvider2, falls back to a device space
            // chosen by component count, so 3 yields DeviceRGB and any unlisted count throws.
            if (entry == null || entry is ValueProvider2)
            {
                switch (GetColorSpaceInfo().IntValue())
                {
                    case 1:
                        descriptor = PdfObjectFactory.CreateColorSpaceByKind(ColorSpaceKind.DeviceGray);
                        break;
                    case 3:
                        descriptor = PdfObjectFactory.CreateColorSpaceByKind(ColorSpaceKind.DeviceRGB);
                        break;
                    case 4:
                        descriptor = PdfObjectFactory.CreateColorSpaceByKind(ColorSpaceKind.DeviceCMYK);
                        break;
                    default:
                        throw new InvalidOperationException(StringDecoder2.GetString(1581161685));
                }
            }
            else if (entry.GetYuv() != null)
            {
                ColorSpaceKind kind = PdfUtility.ResolveColorSpace(entry.GetYuv());
                if (kind != ColorSpaceKind.Unknown)
                {
                    descriptor = PdfObjectFactory.CreateColorSpaceByKind(kind);
                }
                else
                {
                    throw new InvalidOperationException(StringDecoder2.GetString(1581161499));
                }
            }
            else if (entry.GetSdl() != null)
            {
                descriptor = PdfObjectFactory.CreateColorSpaceFromArray(entry.GetSdl(), null);
            }
        }

        return descriptor;
    }

    public double[] GetDecodeRanges()
    {
        if (decodeRanges == null)
        {
            // An explicit entry is copied element by element as doubles, keeping its own length.
            if (GetSourceSpace().ContainsKey(StringDecoder2.GetString(1580232522)))
            {
                IMutableNodeList ranges = GetSourceSpace().GetChild(StringDecoder2.GetString(1580232522)).GetSdl();
                decodeRanges = new double[ranges.GetCount()];
                for (int i = 0; i < ranges.GetCount(); i++)
                {
                    decodeRanges[i] = ranges[i].GetSm().DoubleValue();
                }
            }
            else
            {
                // Without that entry, each component gets the range 0 to 1, so 3 components give
                // {0, 1, 0, 1, 0, 1}.
                decodeRanges = new double[GetColorSpaceInfo().IntValue() * 2];
                for (int i = 0; i < GetColorSpaceInfo().IntValue(); i++)
                {
                    decodeRanges[i * 2] = 0;
                    decodeRanges[(i * 2) + 1] = 1;
                }
            }
        }

        return decodeRanges;
    }

    public PdfStream GetAlternateSpace()
    {
        return GetSourceSpace().GetLayout();
    }

    public override double[] Convert(double[] input, double[] output)
    {
        // Dispatches on the kind of the alternate descriptor, not on the ICCBased kind of this
        // space.
        ColorSpaceKind kind = GetDescriptor().GetFilter();
        switch (kind)
        {
            case ColorSpaceKind.DeviceGray:
            case ColorSpaceKind.Lab:
                output = GetDescriptor().Convert(input, output);
                break;
            case ColorSpaceKind.DeviceRGB:
                if (cache == null)
                {
                    cache = new ResultCache2();
                }

                if (transform == null)
                {
                    // Double-checked locking makes concurrent callers build the transform once,
                    // and the outer null test skips the lock after it exists.
                    lock (syncRoot)
                    {
                        if (transform == null)
                        {
                            string resourceName = StringDecoder2.GetString(1581158928);
                            Assembly assembly = typeof(Document).GetTypeInfo().Assembly;
                            transform = new ColorTransform5();
                            // Any exception while loading is caught, so transform stays assigned
                            // and later calls use it as loaded.
                            try
                            {
                                // The profile embedded in this stream is loaded first, then one
                                // read from an assembly resource.
                                transform.LoadProfile(GetResources().GetAbma().GetData().GetStream());
                                transform.LoadProfile(Environment2.OpenResource(resourceName, StringDecoder2.GetString(1581210390), assembly));
                            }
                            catch
                            {
                            }
                        }
                    }
                }

                // A cache hit fills output directly; on a miss the transform computes output and
                // the pair is stored for later identical inputs.
                if (!cache.TryLookup(input, output))
                {
                    transform.Transform(input, output);
                    cache.Save(input, output);
                }

                break;
            case ColorSpaceKind.DeviceCMYK:
                output = GetDescriptor().Convert(input, output);
                break;
            default:
                // Any other alternate kind, such as Unknown, throws ArgumentOutOfRangeException.
                throw new ArgumentOutOfRangeException();
        }

        return output;
    }

    public override double[] ConvertBatch(double[] input, double[] output, int count)
    {
        // The scratch array is sized by the descriptor's GetBitsPerComponent and passed, with
        // count, to the inherited interleaved transform.
        int components = GetDescriptor().GetBitsPerComponent();
        double[] array = new double[components];
        return TransformInterleaved(input, output, count, array, components);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override ColorSpaceKind2 GetHeader()
    {
        return ColorSpaceKind2.IccBased;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override ColorSpaceKind GetFilter()
    {
        return ColorSpaceKind.ICCBased;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override int GetBitsPerComponent()
    {
        return GetDescriptor().GetBitsPerComponent();
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override IDataSource2 GetDecodeParms()
    {
        // Builds a zero-filled value with one entry per GetBitsPerComponent, bound to this space.
        double[] values = new double[GetBitsPerComponent()];
        return new ColorArrayValue(values, this);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override IStreamObject GetResources()
    {
        return stream;
    }

    protected override bool IsValidInput(double[] values)
    {
        if (!base.IsValidInput(values))
        {
            return false;
        }

        // Beyond the base check, the input must hold exactly one value per component, as counted
        // by GetColorSpaceInfo.
        if (values.Length != GetColorSpaceInfo().IntValue())
        {
            return false;
        }

        return true;
    }
}
