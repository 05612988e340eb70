/*
 * Builds and runs a color transform between a profile's device color space and its connection
 * space. CreateTransform picks a lookup-table, matrix/curve or monochrome subclass from the
 * profile's tags and header. It then calls Initialize, which stores the profile, direction and
 * intent; the other members read these, so Initialize must run first. ComputeAdaptation fills the
 * shared scale and offset arrays, optionally adjusted once by a black point stage, and
 * ApplyScaling later applies them to each color. ApplyChromaticAdaptation rebuilds a white-point
 * adaptation from the profile's adaptation matrix on every call. Matrices are 4x4 arrays that use
 * only indices 1 to 3.
 */
using System;

/// <summary>
/// This class transforms color values between a device dependent color space and a device independent color space.
/// </summary>
internal abstract class ColorTransform2
{
    private IccProfile profile;
    private bool forward;
    private ColorIntent intent;
    private bool adaptationEnabled;
    private float[] whitePoint;
    /// <summary>
    /// Created by Initialize only when black point compensation is requested, then consumed and
    /// cleared by the first ComputeAdaptation call.
    /// </summary>
    private IVectorOps blackPointStage;

    public abstract void Transform(float[] values);

    /// <summary>
    /// Defaults to true, but Initialize always overwrites it with the caller's choice.
    /// </summary>
    protected bool blackPointCompensation = true;
    /// <summary>
    /// Per-channel gain and offset written by ComputeAdaptation; they stay zero unless a branch
    /// there fills them, and they are read only when adaptationEnabled is set.
    /// </summary>
    private readonly float[] scale = new float[3];
    private readonly float[] offset = new float[3];
    /// <summary>
    /// All zeros unless a subclass fills it.
    /// </summary>
    protected float[] defaultWhitePoint = new float[3];

    /// <summary>
    /// Initializes a new instance of the <see cref="ColorTransform2"/> class.
    /// </summary>
    protected ColorTransform2()
    {
    }

    /// <summary>
    /// Creates the specified instance of the <see cref="ColorTransform2"/> class based on data provided in the <see cref="IccProfile"/>.
    /// </summary>
    /// <param name="profile"><see cref="IccProfile"/> from which to take the transform's data.</param>
    /// <param name="forward">Used to specify the color transform direction.</param>
    /// <param name="intent">Used to specify a <see cref="ColorIntent"/>.</param>
    /// <param name="blackPointCompensation">Indicates whether to use black point compensation.</param>
    /// <param name="usePerceptualRenderingIntentGamutTag">Indicates whether to use perceptual rendering intent gamut tag.</param>
    /// <returns>The instance of the specified <see cref="ColorTransform2"/>.</returns>
    public static ColorTransform2 CreateTransform(IccProfile profile, bool forward, ColorIntent intent, bool blackPointCompensation, bool
    usePerceptualRenderingIntentGamutTag)
    {
        ColorTransform2 transform = null;
        // The absolute colorimetric intent reads the relative colorimetric tables; the real intent
        // still goes to Initialize, so ComputeAdaptation can add the media-white scaling
        // afterwards.
        ColorIntent tagIntent = intent;
        if (tagIntent == ColorIntent.AbsoluteColorimetric)
        {
            tagIntent = ColorIntent.RelativeColorimetric;
        }

        RecordEntry4 gamutTag = usePerceptualRenderingIntentGamutTag
            ? profile.FindTag(IccTagSignature.PerceptualRenderingIntentGamutTag)
            : null;
        RecordEntry4 lutTag;

        if (forward)
        {
            // Adds the intent's numeric value to a base signature to pick the per-intent table,
            // falling back to the intent-0 table when that one is absent.
            lutTag = profile.FindTag((IccTagSignature)(0x41324230 + (int)tagIntent));
            if (lutTag == null)
            {
                lutTag = profile.FindTag(IccTagSignature.AtoB0Tag);
            }

            if (lutTag != null)
            {
                // Three-channel device spaces get a 3D table and four-channel spaces a 4D table;
                // any other space throws.
                switch (profile.Header().ColorSpace)
                {
                    case ColorSpaceSignature.N3ColorData:
                    case ColorSpaceSignature.CmyData:
                    case ColorSpaceSignature.HlsData:
                    case ColorSpaceSignature.HsvData:
                    case ColorSpaceSignature.LabData:
                    case ColorSpaceSignature.LuvData:
                    case ColorSpaceSignature.RgbData:
                    case ColorSpaceSignature.XyzData:
                    case ColorSpaceSignature.YCbCrData:
                    case ColorSpaceSignature.YxyData:
                        transform = TransformFactory.CreateTransform(ProfileElementKind.N3DLut, lutTag, gamutTag);
                        break;
                    case ColorSpaceSignature.N4ColorData:
                    case ColorSpaceSignature.CmykData:
                        transform = TransformFactory.CreateTransform(ProfileElementKind.N4DLut, lutTag, gamutTag);
                        break;
                    default:
                        throw new NotSupportedException(string.Format(StringDecoder2.GetString(1580215388), (object)profile.Header().ColorSpace));
                }
            }
        }
        else
        {
            lutTag = profile.FindTag((IccTagSignature)(0x42324130 + (int)tagIntent));
            if (lutTag == null)
            {
                lutTag = profile.FindTag(IccTagSignature.BtoA0Tag);
            }

            if (lutTag != null)
            {
                ColorSpaceSignature connectionSpace = profile.Header().ConnectionSpace;
                // The reverse direction starts from the connection space, so only Lab or XYZ is
                // accepted.
                if (connectionSpace == ColorSpaceSignature.LabData || connectionSpace == ColorSpaceSignature.XyzData)
                {
                    transform = TransformFactory.CreateTransform(ProfileElementKind.N3DLut, lutTag, gamutTag);
                }
                else
                {
                    throw new NotSupportedException(string.Format(StringDecoder2.GetString(1580217785), (object)profile.Header().ConnectionSpace));
                }
            }
        }

        // With no table in either direction, gray profiles use a monochrome transform and RGB
        // profiles a matrix/curve transform; every other space throws InvalidFormatException.
        if (lutTag == null)
        {
            ColorSpaceSignature colorSpace = profile.Header().ColorSpace;
            if (colorSpace == ColorSpaceSignature.GrayData)
            {
                transform = TransformFactory.CreateTransform(ProfileElementKind.Monochrome, null, gamutTag);
            }
            else if (colorSpace == ColorSpaceSignature.RgbData)
            {
                transform = TransformFactory.CreateTransform(ProfileElementKind.MatrixTrc, null, gamutTag);
            }
            else
            {
                throw new InvalidFormatException();
            }
        }

        if (transform == null)
        {
            throw new NullTransformException();
        }

        transform.Initialize(profile, forward, intent, blackPointCompensation);
        return transform;
    }

    public virtual void ComputeAdaptation()
    {
        // Perceptual intent takes the fixed-coefficient branch below; absolute colorimetric scales
        // by media white over illuminant; the other intents set nothing here, and only the black
        // point stage can affect them.
        ColorIntent intent = this.intent;
        if (intent != ColorIntent.Perceptual)
        {
            if (intent == ColorIntent.AbsoluteColorimetric)
            {
                object mediaWhitePointTag = profile.FindTag(IccTagSignature.MediaWhitePointTag);
                if (mediaWhitePointTag == null || !(mediaWhitePointTag is ColorOperandReader))
                {
                    throw new MissingTagException();
                }

                ColorOperandReader xyzTag = (ColorOperandReader)mediaWhitePointTag;

                // Scaling is skipped when the media white equals the header illuminant, because
                // every ratio would then be 1.
                if (xyzTag.GetColorValue() != profile.Header().Illuminant
                    && ColorMath3.IsProfileConnectionSpace(profile.Header().ConnectionSpace))
                {
                    adaptationEnabled = true;

                    // For example, a media white X of 0.95 over an illuminant X of 0.9642 gives a
                    // scale of about 0.9853; the reverse direction uses the reciprocal, about
                    // 1.0149.
                    scale[0] = xyzTag.GetColorValue().X / profile.Header().Illuminant.X;
                    scale[1] = xyzTag.GetColorValue().Y / profile.Header().Illuminant.Y;
                    scale[2] = xyzTag.GetColorValue().Z / profile.Header().Illuminant.Z;

                    if (!forward)
                    {
                        scale[0] = 1.0f / scale[0];
                        scale[1] = 1.0f / scale[1];
                        scale[2] = 1.0f / scale[2];
                    }

                    offset[0] = 0.0f;
                    offset[1] = 0.0f;
                    offset[2] = 0.0f;
                }
            }
        }
        else if (profile.Header().Version < 0x04000000
            && ColorMath3.IsProfileConnectionSpace(profile.Header().ConnectionSpace)
            && profile.Header().ProfileClass != DeviceClass.Abstract)
        {
            adaptationEnabled = true;

            scale[0] = 0.9965153f;
            scale[1] = 0.9965269f;
            scale[2] = 0.9965208f;
            offset[0] = 0.0016800256f;
            offset[1] = 0.0017365766f;
            offset[2] = 0.0014350219f;

            // Inverts y = s*x + o into x = (1/s)*y - o/s; for channel 0 that gives a scale of
            // about 1.003497 and an offset of about -0.001686.
            if (!forward)
            {
                scale[0] = 1.0f / scale[0];
                scale[1] = 1.0f / scale[1];
                scale[2] = 1.0f / scale[2];

                offset[0] = -offset[0] * scale[0];
                offset[1] = -offset[1] * scale[1];
                offset[2] = -offset[2] * scale[2];
            }
        }

        // The stage receives the current scale and offset arrays and is then dropped, so repeated
        // calls run it only once; adaptation is switched on even if no branch above ran.
        if (blackPointStage != null)
        {
            blackPointStage.Transform(scale, offset);
            blackPointStage = null;
            adaptationEnabled = true;
        }
    }

    /// <summary>
    /// Runs the adaptation only when the transform is forward; ApplyReverse below runs it only when
    /// it is reverse.
    /// </summary>
    public void ApplyForward(float[] values)
    {
        if (forward)
        {
            ApplyChromaticAdaptation(values);
        }
    }

    public void ApplyReverse(float[] values)
    {
        if (!forward)
        {
            ApplyChromaticAdaptation(values);
        }
    }

    public void ApplyChromaticAdaptation(float[] values)
    {
        // Without an adaptation tag the values are left unchanged; when the tag is present it is
        // cast directly, so a tag of another type throws InvalidCastException.
        object adaptationTag = profile.FindTag(IccTagSignature.ChromaticAdaptationTag);
        if (adaptationTag == null)
        {
            return;
        }

        ColorMatrix2 adaptationMatrix = (ColorMatrix2)adaptationTag;
        float[] elements = adaptationMatrix.GetMatrix();
        // Row and column 0 stay zero; the nine tag elements fill indices 1 to 3 in row-major
        // order.
        float[,] matrix = new float[4, 4];
        matrix[1, 1] = elements[0];
        matrix[1, 2] = elements[1];
        matrix[1, 3] = elements[2];
        matrix[2, 1] = elements[3];
        matrix[2, 2] = elements[4];
        matrix[2, 3] = elements[5];
        matrix[3, 1] = elements[6];
        matrix[3, 2] = elements[7];
        matrix[3, 3] = elements[8];

        float[,] inverse = ColorMath3.InvertMatrix(matrix);
        float[] sourceWhite = GetSourceWhitePoint(inverse);
        float[] pcsWhite = new float[] { profile.Header().Illuminant.X, profile.Header().Illuminant.Y, profile.Header().Illuminant.Z };
        bool isFloat = false;

        // For a Lab connection space the values are converted before the matrix math and converted
        // back at the end, with the direction of each conversion chosen by UsesLabEncoding.
        if (profile.Header().ConnectionSpace == ColorSpaceSignature.LabData)
        {
            if (UsesLabEncoding())
            {
                LabPcsConverter.EncodeLab(values, isFloat, GetWhitePoint());
            }
            else
            {
                LabPcsConverter.XyzToLab(values, isFloat, GetWhitePoint());
            }
        }

        float x = values[0];
        float y = values[1];
        float z = values[2];
        // Undoes the profile's adaptation matrix, taking the values back toward the source white.
        values[0] = inverse[1, 1] * x + inverse[1, 2] * y + inverse[1, 3] * z;
        values[1] = inverse[2, 1] * x + inverse[2, 2] * y + inverse[2, 3] * z;
        values[2] = inverse[3, 1] * x + inverse[3, 2] * y + inverse[3, 3] * z;

        float[,] bradford = GetBradfordMatrix();
        float[,] inverseBradford = ColorMath3.InvertMatrix(bradford);
        // Projects both white points through the fixed matrix; the ratios of these responses form
        // a diagonal scaling, and the conversion becomes inverse matrix times scaling times
        // matrix.
        float sourceL = bradford[1, 1] * sourceWhite[0] + bradford[1, 2] * sourceWhite[1] + bradford[1, 3] * sourceWhite[2];
        float sourceM = bradford[2, 1] * sourceWhite[0] + bradford[2, 2] * sourceWhite[1] + bradford[2, 3] * sourceWhite[2];
        float sourceS = bradford[3, 1] * sourceWhite[0] + bradford[3, 2] * sourceWhite[1] + bradford[3, 3] * sourceWhite[2];
        float destinationL = bradford[1, 1] * pcsWhite[0] + bradford[1, 2] * pcsWhite[1] + bradford[1, 3] * pcsWhite[2];
        float destinationM = bradford[2, 1] * pcsWhite[0] + bradford[2, 2] * pcsWhite[1] + bradford[2, 3] * pcsWhite[2];
        float destinationS = bradford[3, 1] * pcsWhite[0] + bradford[3, 2] * pcsWhite[1] + bradford[3, 3] * pcsWhite[2];

        float[,] scaling = new float[4, 4];
        // If the source white equals the header illuminant, each ratio is 1, so the scaling is the
        // identity on indices 1 to 3; a zero source response would divide by zero.
        scaling[1, 1] = destinationL / sourceL;
        scaling[2, 2] = destinationM / sourceM;
        scaling[3, 3] = destinationS / sourceS;

        float[,] conversion = ColorMath3.MultiplyMatrices(inverseBradford, scaling);
        conversion = ColorMath3.MultiplyMatrices(conversion, bradford);

        // Reads the values again, because the first matrix product already replaced them.
        x = values[0];
        y = values[1];
        z = values[2];
        values[0] = conversion[1, 1] * x + conversion[1, 2] * y + conversion[1, 3] * z;
        values[1] = conversion[2, 1] * x + conversion[2, 2] * y + conversion[2, 3] * z;
        values[2] = conversion[3, 1] * x + conversion[3, 2] * y + conversion[3, 3] * z;

        if (profile.Header().ConnectionSpace == ColorSpaceSignature.LabData)
        {
            // DecodeLab returns early so that LabToXyz does not run on the same values as well.
            if (UsesLabEncoding())
            {
                LabPcsConverter.DecodeLab(values, isFloat, GetWhitePoint());
                return;
            }

            LabPcsConverter.LabToXyz(values, isFloat, GetWhitePoint());
        }
    }

    public ColorSpaceSignature GetSourceSpace()
    {
        // Forward means device space to connection space; reverse swaps the two, and
        // GetDestinationSpace mirrors this.
        return forward ? profile.Header().ColorSpace : profile.Header().ConnectionSpace;
    }

    public ColorSpaceSignature GetDestinationSpace()
    {
        return forward ? profile.Header().ConnectionSpace : profile.Header().ColorSpace;
    }

    public CurveInterpolator2 GetCurve(IccTagSignature signature)
    {
        object tag = profile.FindTag(signature);
        // An absent tag and a tag of another type both throw MissingTagException.
        if (tag == null || !(tag is CurveInterpolator2))
        {
            throw new MissingTagException();
        }

        return (CurveInterpolator2)tag;
    }

    public CurveInterpolator2 BuildLookupTable(IccTagSignature signature)
    {
        CurveInterpolator2 curve = GetCurve(signature);
        // Resets the curve before sampling so that every lookup starts from the same state.
        curve.Reset();
        LookupTable5 table = new LookupTable5();
        table.SetSamples(new float[2048]);
        // Samples 2048 evenly spaced inputs i/2047, so entry 0 solves for 0 and entry 2047 for
        // exactly 1.
        for (int i = 0; i < 2048; i++)
        {
            table.GetSamples()[i] = curve.SolveFor(i / 2047f);
        }

        return table;
    }

    private void Initialize(IccProfile profile, bool forward, ColorIntent intent, bool blackPointCompensation)
    {
        this.profile = profile;
        this.forward = forward;
        this.intent = intent;
        this.blackPointCompensation = blackPointCompensation;
        // The white point is fixed and does not depend on the profile's data.
        whitePoint = GetPcsWhitePoint(profile);
        if (blackPointCompensation)
        {
            blackPointStage = new ColorAdaptationStage(this.profile, this);
        }
    }

    /// <summary>
    /// Prefers the media white point tag; without one, it maps the header illuminant through the
    /// inverted adaptation matrix.
    /// </summary>
    private float[] GetSourceWhitePoint(float[,] inverseAdaptation)
    {
        float[] white = new float[] { profile.Header().Illuminant.X, profile.Header().Illuminant.Y, profile.Header().Illuminant.Z };
        object mediaWhitePointTag = profile.FindTag(IccTagSignature.MediaWhitePointTag);
        if (mediaWhitePointTag != null && mediaWhitePointTag is ColorOperandReader)
        {
            ColorOperandReader xyzTag = (ColorOperandReader)mediaWhitePointTag;
            white[0] = xyzTag.GetColorValue().X;
            white[1] = xyzTag.GetColorValue().Y;
            white[2] = xyzTag.GetColorValue().Z;
            return white;
        }

        float x = white[0];
        float y = white[1];
        float z = white[2];
        white[0] = inverseAdaptation[1, 1] * x + inverseAdaptation[1, 2] * y + inverseAdaptation[1, 3] * z;
        white[1] = inverseAdaptation[2, 1] * x + inverseAdaptation[2, 2] * y + inverseAdaptation[2, 3] * z;
        white[2] = inverseAdaptation[3, 1] * x + inverseAdaptation[3, 2] * y + inverseAdaptation[3, 3] * z;
        return white;
    }

    private void ApplyScaling(float[] values)
    {
        // As in ApplyChromaticAdaptation, a Lab connection space is converted before the
        // arithmetic and converted back afterwards.
        bool isFloat = false;
        if (profile.Header().ConnectionSpace == ColorSpaceSignature.LabData)
        {
            if (UsesLabEncoding())
            {
                LabPcsConverter.EncodeLab(values, isFloat, GetWhitePoint());
            }
            else
            {
                LabPcsConverter.XyzToLab(values, isFloat, GetWhitePoint());
            }
        }

        // Computes value*scale + offset per channel and passes the result through
        // ClampNonNegative; for example, with the perceptual forward coefficients, 0.5 on channel
        // 0 becomes about 0.49994.
        values[0] = ColorMath3.ClampNonNegative(values[0] * scale[0] + offset[0]);
        values[1] = ColorMath3.ClampNonNegative(values[1] * scale[1] + offset[1]);
        values[2] = ColorMath3.ClampNonNegative(values[2] * scale[2] + offset[2]);

        if (profile.Header().ConnectionSpace == ColorSpaceSignature.LabData)
        {
            if (UsesLabEncoding())
            {
                LabPcsConverter.DecodeLab(values, isFloat, GetWhitePoint());
                return;
            }

            LabPcsConverter.LabToXyz(values, isFloat, GetWhitePoint());
        }
    }

    private float[] GetPcsWhitePoint(IccProfile profile)
    {
        // Ignores the profile argument and returns a new array on each call, so callers can change
        // the result freely.
        return new float[] { 0.9642f, 1f, 0.8249f };
    }

    protected void ApplyAdaptationForward(float[] values)
    {
        // Scales only when adaptation was enabled and the transform runs in reverse;
        // ApplyAdaptationReverse scales only in the forward case.
        if (adaptationEnabled && !forward)
        {
            ApplyScaling(values);
        }
    }

    protected void ApplyAdaptationReverse(float[] values)
    {
        if (adaptationEnabled && forward)
        {
            ApplyScaling(values);
        }
    }

    public IccProfile GetProfile()
    {
        return profile;
    }

    public bool IsForward()
    {
        return forward;
    }

    public ColorIntent GetRenderingIntent()
    {
        return intent;
    }

    public float[] GetWhitePoint()
    {
        return whitePoint;
    }

    /// <summary>
    /// Subclasses override this to choose the encoded Lab conversion path in ApplyScaling and
    /// ApplyChromaticAdaptation.
    /// </summary>
    public virtual bool UsesLabEncoding()
    {
        return false;
    }

    public virtual float[] GetDefaultWhitePoint()
    {
        return defaultWhitePoint;
    }

    private float[,] GetBradfordMatrix()
    {
        float[,] matrix = new float[4, 4];
        matrix[1, 1] = 0.8951f;
        matrix[1, 2] = 0.2664f;
        matrix[1, 3] = -0.1614f;
        matrix[2, 1] = -0.7502f;
        matrix[2, 2] = 1.7135f;
        matrix[2, 3] = 0.0367f;
        matrix[3, 1] = 0.0389f;
        matrix[3, 2] = -0.0685f;
        matrix[3, 3] = 1.0296f;
        return matrix;
    }
}
