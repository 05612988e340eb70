/// <summary>
/// Derives one scale, repeated on three channels, and three offsets from a colour profile's black
/// point. Transform calls GetValues, which first rejects unsupported intents and profile classes.
/// It then picks the input-side or output-side black point search by the direction of the transform
/// stored with the profile. Both searches run the profile through ColorTransform5 chains, encoding
/// Lab with ToPcs before a transform and decoding with FromPcs after it. Both return XYZ relative
/// to the transform's white point.
/// </summary>
internal sealed class ColorAdaptationStage : IVectorOps {
    private readonly IccProfile profile;
    private readonly ColorTransform2 transform;
    public ColorAdaptationStage(IccProfile iccProfile, ColorTransform2 colorTransform) {
        profile = iccProfile;
        transform = colorTransform;
        // The checks run after assignment; either null argument throws ArgumentNullException, so
        // every later method can dereference both fields.
        if (profile == null) {
            throw new System.ArgumentNullException(StringDecoder2.DecodeString(1580217681));
        }
        if (transform == null) {
            throw new System.ArgumentNullException(StringDecoder2.DecodeString(1580217706));
        }
    }
    /// <summary>
    /// Only blackPoint[1] drives the scale. Example, forward with blackPoint[1] = 0.01: scale =
    /// 0.99653 / 0.99 ≈ 1.00660 on each channel, and offset[0] = (1 − 1.00660) × 0.9642 ≈ −0.00636.
    /// The reverse direction uses the reciprocal ratio, so blackPoint[1] = 0 gives 0.99653 forward
    /// and ≈ 1.00349 reverse, while exactly 1 makes the forward ratio infinite.
    /// </summary>
    public void Transform(float[] scale, float[] offset) {
        float[] blackPoint = GetValues();
        if (transform.IsForward()) {
            scale[0] = (float)(0.9965268999803811 / (1d - blackPoint[1]));
        } else {
            scale[0] = (float)((1d - blackPoint[1]) / 0.9965268999803811);
        }
        scale[1] = scale[0];
        scale[2] = scale[0];
        offset[0] = (float)((1d - scale[0]) * 0.9642000198364258);
        offset[1] = (float)((1d - scale[1]) * 1d);
        offset[2] = (float)((1d - scale[2]) * 0.8248999714851379);
        LabPcsConverter.ApplyToHalfScale(offset);
    }
    /// <summary>
    /// Absolute colorimetric intent and device-link or abstract profiles throw
    /// NotSupportedException before any transform is built.
    /// </summary>
    public float[] GetValues() {
        if (transform.GetRenderingIntent() == ColorIntent.AbsoluteColorimetric) {
            throw new System.NotSupportedException(StringDecoder2.DecodeString(1580217727));
        }
        if (profile.Header().Class == DeviceClass.Link || profile.Header().Class == DeviceClass.Abstract) {
            throw new System.NotSupportedException(StringDecoder2.DecodeString(1580217652));
        }
        float[] blackPoint = new float[3];
        ComputeBlackPoint(blackPoint);
        return blackPoint;
    }
    /// <summary>
    /// Lab PCS takes LabToUnitRange, and XYZ PCS converts to XYZ with the transform's white point
    /// and then applies ApplyToHalfScale; any other PCS leaves the values untouched.
    /// </summary>
    private void ToPcs(float[] values) {
        ColorSpaceSignature pcs = profile.Header().Pcs;
        if (pcs == ColorSpaceSignature.LabData) {
            LabPcsConverter.LabToUnitRange(values);
        } else if (pcs == ColorSpaceSignature.XyzData) {
            LabPcsConverter.LabToXyzCore(values, transform.GetWhitePoint());
            LabPcsConverter.ApplyToHalfScale(values);
        }
    }
    /// <summary>
    /// Undoes ToPcs, applying its steps in reverse order.
    /// </summary>
    private void FromPcs(float[] values) {
        ColorSpaceSignature pcs = profile.Header().Pcs;
        if (pcs == ColorSpaceSignature.LabData) {
            LabPcsConverter.UnitRangeToLab(values);
        } else if (pcs == ColorSpaceSignature.XyzData) {
            LabPcsConverter.ApplyFromHalfScale(values);
            LabPcsConverter.XyzToLabCore(values, transform.GetWhitePoint());
        }
    }
    /// <summary>
    /// Returns the sum of x[i]^xPower · y[i]^yPower over the first count entries; a zero power
    /// drops that factor, and both zero yields count. Example: x = {1, 2}, y = {3, 4}, powers 1 and
    /// 1 give 1·3 + 2·4 = 11.
    /// </summary>
    private float SumOfPowers(float[] x, float[] y, int count, int xPower, int yPower) {
        float sum = 0f;
        if (xPower != 0 && yPower != 0) {
            for (int i = 0; i < count; i++) {
                sum += (float)(System.Math.Pow((double)x[i], (double)xPower) * System.Math.Pow((double)y[i], (double)yPower));
            }
        } else if (xPower != 0) {
            for (int i = 0; i < count; i++) {
                sum += (float)System.Math.Pow((double)x[i], (double)xPower);
            }
        } else if (yPower != 0) {
            for (int i = 0; i < count; i++) {
                sum += (float)System.Math.Pow((double)y[i], (double)yPower);
            }
        } else {
            sum = count;
        }
        return sum;
    }
    /// <summary>
    /// Fits y ≈ c0 + c1·x + c2·x² by least squares through the normal equations, then returns the
    /// root with the + square root, the x where the fitted curve reaches zero. Three or fewer
    /// samples return 0.
    /// </summary>
    private float FitBlackLightness(float[] x, float[] y, int count) {
        float result = 0f;
        if (count > 3) {
            // Only rows and columns 1 to 3 are filled, and the inverse is read back with the same
            // 1-based indices.
            double[,] matrix = new double[4, 4];
            matrix[1, 1] = count;
            matrix[1, 2] = SumOfPowers(x, y, count, 1, 0);
            matrix[1, 3] = SumOfPowers(x, y, count, 2, 0);
            matrix[2, 1] = SumOfPowers(x, y, count, 1, 0);
            matrix[2, 2] = SumOfPowers(x, y, count, 2, 0);
            matrix[2, 3] = SumOfPowers(x, y, count, 3, 0);
            matrix[3, 1] = SumOfPowers(x, y, count, 2, 0);
            matrix[3, 2] = SumOfPowers(x, y, count, 3, 0);
            matrix[3, 3] = SumOfPowers(x, y, count, 4, 0);
            double[,] inverse = ColorMath3.InvertMatrix(matrix);
            double[] rhs = new double[]{SumOfPowers(x, y, count, 0, 1), SumOfPowers(x, y, count, 1, 1), SumOfPowers(x, y, count, 2, 1)};
            double c0 = inverse[1, 1] * rhs[0] + inverse[1, 2] * rhs[1] + inverse[1, 3] * rhs[2];
            double c1 = inverse[2, 1] * rhs[0] + inverse[2, 2] * rhs[1] + inverse[2, 3] * rhs[2];
            double c2 = inverse[3, 1] * rhs[0] + inverse[3, 2] * rhs[1] + inverse[3, 3] * rhs[2];
            // Example: c0 = −0.2, c1 = 0.02, c2 = 0.0001 gives sqrt(0.00048) ≈ 0.021909 and a root
            // of ≈ 9.54. When c2 is zero or the discriminant is negative, the result is infinity
            // or NaN, not an exception.
            result = (float)((-1d * c1 + System.Math.Sqrt(c1 * c1 - 4d * c2 * c0)) / (2d * c2));
        }
        return result;
    }
    private void RunTransform(float[] output, float[] input, bool reverse, ColorIntent intent, ColorSpaceSignature space) {
        ColorTransform5 colorTransform = new ColorTransform5(reverse, space, ColorSpaceSignature.UnknownData);
        colorTransform.AddTransform(profile, intent, false, false);
        colorTransform.Transform(input, output);
    }
    /// <summary>
    /// Device black is Gray 0, RGB (0,0,0) or CMYK all 1; a CMYK output-class profile instead finds
    /// it by sending Lab (0,0,0) through the profile with perceptual intent. The device value is
    /// then mapped back with the current intent and decoded to Lab.
    /// </summary>
    private void ComputeInputBlackPoint(float[] blackPoint) {
        // A colour space matched by no case keeps this 16-entry zero array.
        float[] device = new float[16];
        bool reverse;
        if (profile.Header().ColorSpace == ColorSpaceSignature.CmykData && profile.Header().Class == DeviceClass.Output) {
            reverse = !ColorMath3.IsProfileConnectionSpace(profile.Header().Pcs);
            device = new float[4];
            blackPoint[2] = 0f;
            blackPoint[1] = 0f;
            blackPoint[0] = 0f;
            ToPcs(blackPoint);
            RunTransform(device, blackPoint, reverse, ColorIntent.Perceptual, profile.Header().Pcs);
        } else {
            ColorSpaceSignature space = profile.Header().ColorSpace;
            switch (space) {
            case ColorSpaceSignature.GrayData:
                device = new float[1];
                device[0] = 0f;
                break;
            case ColorSpaceSignature.CmykData:
                device = new float[4];
                int channels = ColorMath3.GetChannelCount(ColorSpaceSignature.CmykData);
                for (int i = 0; i < channels; i++) {
                    device[i] = 1f;
                }
                break;
            case ColorSpaceSignature.RgbData:
                device = new float[3];
                device[0] = 0f;
                device[1] = 0f;
                device[2] = 0f;
                break;
            }
        }
        // Here the reverse flag comes from the device colour space, whereas the CMYK output branch
        // took it from the PCS.
        reverse = !ColorMath3.IsProfileConnectionSpace(profile.Header().ColorSpace);
        RunTransform(blackPoint, device, reverse, transform.GetRenderingIntent(), profile.Header().ColorSpace);
        FromPcs(blackPoint);
        // Example: Lab (62, 3, −4) from a CMYK profile becomes (50, 0, 0) before conversion to
        // XYZ.
        if (profile.Header().ColorSpace == ColorSpaceSignature.CmykData) {
            blackPoint[1] = 0f;
            blackPoint[2] = 0f;
        }
        blackPoint[0] = System.Math.Min(50f, blackPoint[0]);
        LabPcsConverter.LabToXyzCore(blackPoint, transform.GetWhitePoint());
    }
    /// <summary>
    /// Only profiles with a BToA0 tag and a Gray, RGB or CMYK device space take the sampling path;
    /// all others fall back to the input-side search.
    /// </summary>
    private void ComputeOutputBlackPoint(float[] blackPoint) {
        ColorIntent intent = transform.GetRenderingIntent();
        float[] pcsOut = new float[3];
        float[] pcsIn = new float[3];
        if (profile.FindTag(IccTagSignature.BtoA0Tag) != null) {
            if (profile.Header().ColorSpace == ColorSpaceSignature.GrayData || profile.Header().ColorSpace == ColorSpaceSignature.RgbData || profile.Header().ColorSpace == ColorSpaceSignature.CmykData) {
                ColorTransform5 roundTrip = CreateRoundTrip(intent);
                float[] target = new float[3];
                // For other intents the target stays (0,0,0), so probing runs along the neutral
                // axis.
                if (intent == ColorIntent.RelativeColorimetric) {
                    ComputeInputBlackPoint(target);
                    LabPcsConverter.XyzToLabCore(target, transform.GetWhitePoint());
                }
                pcsIn[0] = 0f;
                pcsIn[1] = target[1];
                pcsIn[2] = target[2];
                ToPcs(pcsIn);
                roundTrip.Transform(pcsIn, pcsOut);
                FromPcs(pcsOut);
                float minLightness = pcsOut[0];
                pcsIn[0] = 100f;
                pcsIn[1] = target[1];
                pcsIn[2] = target[2];
                ToPcs(pcsIn);
                roundTrip.Transform(pcsIn, pcsOut);
                FromPcs(pcsOut);
                float maxLightness = pcsOut[0];
                bool straight = false;
                if (intent == ColorIntent.RelativeColorimetric) {
                    ComputeInputBlackPoint(target);
                    LabPcsConverter.XyzToLabCore(target, transform.GetWhitePoint());
                    straight = true;
                    // Example: with a range of 5 to 95 the threshold is 23, so L = 30 mapping to
                    // 35 fails the straightness test.
                    for (float lightness = 0f; lightness < 100.1; lightness++) {
                        pcsIn[0] = lightness;
                        pcsIn[1] = target[1];
                        pcsIn[2] = target[2];
                        ToPcs(pcsIn);
                        roundTrip.Transform(pcsIn, pcsOut);
                        FromPcs(pcsOut);
                        float mapped = pcsOut[0];
                        if (mapped > minLightness + 0.2 * (maxLightness - minLightness) && System.Math.Abs(mapped - lightness) > 4d) {
                            straight = false;
                            break;
                        }
                    }
                }
                if (straight) {
                    blackPoint[0] = target[0];
                    blackPoint[1] = target[1];
                    blackPoint[2] = target[2];
                    LabPcsConverter.LabToXyzCore(blackPoint, transform.GetWhitePoint());
                    return;
                }
                // Every L from 0 to 100 is normalised over the probed range, and only ratios in
                // [low, high) are compacted to the front. Example: an output of 10 over a range of
                // 5 to 95 gives 0.056, which is kept for the default window but dropped for
                // relative colorimetric.
                float[] inputs = new float[101];
                float[] ratios = new float[101];
                float low = 0.03f;
                float high = 0.25f;
                if (intent == ColorIntent.RelativeColorimetric) {
                    low = 0.1f;
                    high = 0.5f;
                }
                for (int i = 0; i < inputs.Length; i++) {
                    inputs[i] = i;
                    pcsIn[0] = inputs[i];
                    pcsIn[1] = target[1];
                    pcsIn[2] = target[2];
                    ToPcs(pcsIn);
                    roundTrip.Transform(pcsIn, pcsOut);
                    FromPcs(pcsOut);
                    ratios[i] = (pcsOut[0] - minLightness) / (maxLightness - minLightness);
                }
                int count = 0;
                for (int i = 0; i < ratios.Length; i++) {
                    if (ratios[i] >= low && ratios[i] < high) {
                        inputs[count] = inputs[i];
                        ratios[count] = ratios[i];
                        count++;
                    }
                }
                if (count == 0) {
                    throw new ColorException(StringDecoder2.DecodeString(1580217740));
                }
                // The root is the input lightness where the fitted output reaches zero; a negative
                // root is clamped to 0.
                blackPoint[0] = FitBlackLightness(inputs, ratios, count);
                if (blackPoint[0] < 0d) {
                    blackPoint[0] = 0f;
                }
                blackPoint[1] = target[1];
                blackPoint[2] = target[2];
                LabPcsConverter.LabToXyzCore(blackPoint, transform.GetWhitePoint());
                return;
            }
        }
        ComputeInputBlackPoint(blackPoint);
    }
    private void ComputeBlackPoint(float[] blackPoint) {
        if (transform.IsForward()) {
            ComputeInputBlackPoint(blackPoint);
            return;
        }
        ComputeOutputBlackPoint(blackPoint);
    }
    /// <summary>
    /// Chains the profile twice from its PCS, first with the requested intent and then with
    /// relative colorimetric; callers decode the result with FromPcs.
    /// </summary>
    private ColorTransform5 CreateRoundTrip(ColorIntent intent) {
        ColorTransform5 roundTrip = new ColorTransform5(false, profile.Header().Pcs, ColorSpaceSignature.UnknownData);
        roundTrip.AddTransform(profile, intent, false, false);
        roundTrip.AddTransform(profile, ColorIntent.RelativeColorimetric, false, false);
        return roundTrip;
    }
}
