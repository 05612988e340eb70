internal sealed class LabPcsConverter {
    private static float[] whitePoint;
    private bool labEncoded;
    private ColorSpaceSignature currentSpace = ColorSpaceSignature.UnknownData;

    public LabPcsConverter() {
        labEncoded = false;
        currentSpace = ColorSpaceSignature.UnknownData;
    }

    public void SetSpace(ColorSpaceSignature space, bool encoded) {
        // Values count as encoded only when the space is a profile connection space and encoded is
        // true. The non-short-circuit & means IsProfileConnectionSpace is always called.
        labEncoded = ColorMath3.IsProfileConnectionSpace(space) & encoded;
        currentSpace = space;
    }

    public void Process(float[] values, ColorTransform2 transform) {
        ColorSpaceSignature source = transform.GetSourceSpace();
        bool usesLabEncoding = transform.UsesLabEncoding();
        bool targetEncoded = usesLabEncoding && source == ColorSpaceSignature.LabData;
        bool clamp = true;
        // Three cases. Values encoded but the transform does not expect encoding: they are scaled
        // up, plus the XyzToLab step when the source is XYZ. Values not encoded but the transform
        // expects them encoded: the LabToXyz step if the current space is XYZ, then scaling down.
        // Neither case: only a plain Lab/XYZ mismatch is converted.
        if (labEncoded && !targetEncoded) {
            ScaleUpV2(values, clamp);
            if (source == ColorSpaceSignature.XyzData) {
                XyzToLab(values, clamp);
            }
        }
        else if (!labEncoded & targetEncoded) {
            if (currentSpace == ColorSpaceSignature.XyzData) {
                LabToXyz(values, clamp);
            }

            ScaleDownV2(values, clamp);
        }
        else if (currentSpace != source) {
            if (currentSpace == ColorSpaceSignature.XyzData && source == ColorSpaceSignature.LabData) {
                LabToXyz(values, clamp);
            }
            else if (currentSpace == ColorSpaceSignature.LabData && source == ColorSpaceSignature.XyzData) {
                XyzToLab(values, clamp);
            }
        }

        // After processing, the values count as the transform's output space. They are encoded
        // only if the transform uses Lab encoding and outputs Lab.
        currentSpace = transform.GetDestinationSpace();
        labEncoded = usesLabEncoding && currentSpace == ColorSpaceSignature.LabData;
    }

    /// <summary>
    /// Unlike Process, this changes only the values and leaves currentSpace and labEncoded as they
    /// were.
    /// </summary>
    public void ConvertTo(float[] values, ColorSpaceSignature target) {
        bool clamp = true;
        // Encoded values are always scaled up first. The XyzToLab step runs only for an XYZ
        // target.
        if (labEncoded) {
            ScaleUpV2(values, clamp);
            if (target == ColorSpaceSignature.XyzData) {
                XyzToLab(values, clamp);
                return;
            }
        }
        else {
            if (currentSpace == target) {
                return;
            }

            if (currentSpace == ColorSpaceSignature.XyzData && target == ColorSpaceSignature.LabData) {
                LabToXyz(values, clamp);
                return;
            }

            if (currentSpace == ColorSpaceSignature.LabData && target == ColorSpaceSignature.XyzData) {
                XyzToLab(values, clamp);
            }
        }
    }

    /// <summary>
    /// Expands unit-range values to L 0..100 and a/b -128..127. It then runs LabToXyzCore and
    /// scales the result by 32768/65535. With L=1, a=b=128/255 the core step returns whitePoint,
    /// which is then halved roughly.
    /// </summary>
    public static void XyzToLab(float[] values, bool clamp) {
        UnitRangeToLab(values);
        LabToXyzCore(values);
        ApplyToHalfScale(values);
        if (clamp) {
            ColorMath3.Clamp01(values);
        }
    }

    public static void XyzToLab(float[] values, bool clamp, float[] reference) {
        UnitRangeToLab(values);
        LabToXyzCore(values, reference);
        ApplyToHalfScale(values);
        if (clamp) {
            ColorMath3.Clamp01(values);
        }
    }

    /// <summary>
    /// The reverse order of the steps above: scale up from half scale, run XyzToLabCore, then
    /// squeeze the result back into the 0..1 range. Clamping happens both before and after.
    /// </summary>
    public static void LabToXyz(float[] values, bool clamp) {
        if (clamp) {
            ColorMath3.Clamp01(values);
        }

        ApplyFromHalfScale(values);
        XyzToLabCore(values);
        LabToUnitRange(values);
        if (clamp) {
            ColorMath3.Clamp01(values);
        }
    }

    public static void LabToXyz(float[] values, bool clamp, float[] reference) {
        if (clamp) {
            ColorMath3.Clamp01(values);
        }

        ApplyFromHalfScale(values);
        XyzToLabCore(values, reference);
        LabToUnitRange(values);
        if (clamp) {
            ColorMath3.Clamp01(values);
        }
    }

    public static void EncodeLab(float[] values, bool clamp, float[] reference) {
        ScaleUpV2(values, clamp);
        XyzToLab(values, clamp, reference);
    }

    public static void EncodeLab(float[] values, bool clamp) {
        ScaleUpV2(values, clamp);
        XyzToLab(values, clamp);
    }

    public static void DecodeLab(float[] values, bool clamp, float[] reference) {
        LabToXyz(values, clamp, reference);
        ScaleDownV2(values, clamp);
    }

    public static void DecodeLab(float[] values, bool clamp) {
        LabToXyz(values, clamp);
        ScaleDownV2(values, clamp);
    }

    public static void ScaleUpV2(float[] values, bool clamp) {
        // Stretches the 0..65280 range to 0..65535. For example, 0.5 becomes about 0.50195, and
        // 65280/65535 (about 0.99611) becomes exactly 1.
        values[0] = (values[0] * 65535f) / 65280f;
        values[1] = (values[1] * 65535f) / 65280f;
        values[2] = (values[2] * 65535f) / 65280f;
        if (clamp) {
            ColorMath3.Clamp01(values);
        }
    }

    /// <summary>
    /// The clamp argument is not used here. Shrinking by 65280/65535 keeps values that were in 0..1
    /// inside 0..1.
    /// </summary>
    public static void ScaleDownV2(float[] values, bool clamp) {
        values[0] = (values[0] * 65280f) / 65535f;
        values[1] = (values[1] * 65280f) / 65535f;
        values[2] = (values[2] * 65280f) / 65535f;
    }

    public static void LabToUnitRange(float[] values) {
        // Maps L 0..100 to 0..1 and a/b -128..127 to 0..1. For example, L=50, a=0 gives 0.5 and
        // 128/255 (about 0.50196).
        values[0] /= 100f;
        values[1] = (values[1] + 128f) / 255f;
        values[2] = (values[2] + 128f) / 255f;
    }

    public static void UnitRangeToLab(float[] values) {
        values[0] *= 100f;
        values[1] = (values[1] * 255f) - 128f;
        values[2] = (values[2] * 255f) - 128f;
    }

    public static float[] LabToLch(float[] lab) {
        float[] lch = new float[3];
        float chroma = (float)global::System.Math.Sqrt((lab[1] * lab[1]) + (lab[2] * lab[2]));
        // Atan2 returns degrees in (-180, 180], so the loop adds 360 at most once. For example,
        // a=0, b=-10 gives -90, which becomes 270.
        float hue = (float)(global::System.Math.Atan2(lab[2], lab[1]) * 180.0 / global::System.Math.PI);
        for (; hue < 0.0; hue += 360f) {
            ;
        }

        lch[0] = lab[0];
        lch[1] = chroma;
        lch[2] = hue;
        return lch;
    }

    public static float[] LchToLab(float[] lch) {
        float[] lab = new float[3];
        lab[0] = lch[0];
        lab[1] = (float)(lch[1] * global::System.Math.Cos(lch[2] * global::System.Math.PI / 180.0));
        lab[2] = (float)(lch[1] * global::System.Math.Sin(lch[2] * global::System.Math.PI / 180.0));
        return lab;
    }

    public static float ToHalfScale(float value) {
        // For example, 1.0 becomes 32768/65535, about 0.500008. FromHalfScale is its exact
        // inverse.
        return (value * 32768f) / 65535f;
    }

    public static float FromHalfScale(float value) {
        return (value * 65535f) / 32768f;
    }

    public static void ApplyToHalfScale(float[] values) {
        for (int i = 0; i < 3; i++) {
            values[i] = ToHalfScale(values[i]);
        }
    }

    public static void ApplyFromHalfScale(float[] values) {
        for (int i = 0; i < 3; i++) {
            values[i] = FromHalfScale(values[i]);
        }
    }

    public static void LabToXyzCore(float[] values) {
        // Uses the CIE inverse formula. With L=100, a=b=0, fy is 1, and each component comes out
        // equal to its white-point value.
        float fy = (values[0] + 16f) / 116f;
        values[0] = InverseCurve((values[1] / 500f) + fy) * whitePoint[0];
        values[1] = InverseCurve(fy) * whitePoint[1];
        values[2] = InverseCurve(fy - (values[2] / 200f)) * whitePoint[2];
    }

    public static void XyzToLabCore(float[] values) {
        // With XYZ equal to the white point, fx, fy and fz are all 1, giving L=100 and a=b=0.
        float fx = ForwardCurve(values[0] / whitePoint[0]);
        float fy = ForwardCurve(values[1] / whitePoint[1]);
        float fz = ForwardCurve(values[2] / whitePoint[2]);
        values[0] = (116f * fy) - 16f;
        values[1] = 500f * (fx - fy);
        values[2] = 200f * (fy - fz);
    }

    public static void LabToXyzCore(float[] values, float[] reference) {
        if (reference == null) {
            // A null reference falls back to the static whitePoint.
            reference = whitePoint;
        }

        float fy = (values[0] + 16f) / 116f;
        values[0] = InverseCurve((values[1] / 500f) + fy) * reference[0];
        values[1] = InverseCurve(fy) * reference[1];
        values[2] = InverseCurve(fy - (values[2] / 200f)) * reference[2];
    }

    public static void XyzToLabCore(float[] values, float[] reference) {
        if (reference == null) {
            // A null reference falls back to the static whitePoint.
            reference = whitePoint;
        }

        float fx = ForwardCurve(values[0] / reference[0]);
        float fy = ForwardCurve(values[1] / reference[1]);
        float fz = ForwardCurve(values[2] / reference[2]);
        values[0] = (116f * fy) - 16f;
        values[1] = 500f * (fx - fy);
        values[2] = 200f * (fy - fz);
    }

    private static float ForwardCurve(float t) {
        // This is the CIE f(t). Above the 0.008856 threshold it takes the cube root, for example
        // f(1)=1. Below it, it uses the linear part, for example f(0.001) is about 0.1457.
        if (t > 0.008856451679) {
            return (float)global::System.Math.Pow((double)t, 0.3333333333333333);
        }

        return (float)((7.787037037037037 * t) + 0.13793103448275862);
    }

    private static float InverseCurve(float t) {
        // Above about 0.2069 the value is cubed, for example 0.5 gives 0.125. Between 16/116 and
        // that point, the linear part is undone, for example 0.15 gives about 0.00155. Anything at
        // or below 16/116 becomes 0, so the result is never negative.
        if (t > 0.20689303448275861) {
            return (t * t) * t;
        }

        if (t > 0.13793103448275862) {
            return (float)((t - 0.13793103448275862) / 7.787037037037037);
        }
        return 0f;
    }
}
