/*
 * Blends a source colour over a backdrop one channel at a time, using the separable colour-burn
 * formula in premultiplied form. Both overloads premultiply each channel by its alpha and pass the
 * pair through the same compose delegate. They combine the alphas as sa + ba − sa·ba, so sa 0.5
 * and ba 0.5 give 0.75. The output colours stay premultiplied. The Vector4 overload reads alpha
 * from W and returns red, green, blue and alpha in X through W.
 */
using System;

internal sealed class ColorBlendMode : TransformBase
{
    public override void Transform(float sourceR, float sourceG, float sourceB, float sourceAlpha, float backdropR, float backdropG, float backdropB, float backdropAlpha, out float resultR, out float resultG, out float resultB, out float resultAlpha)
    {
        Func<float, float, float> compose =
            delegate (float sourceValue, float backdropValue)
            {
                // There are three special branches. A zero source with a backdrop channel equal to
                // its alpha gives sa·ba plus the uncovered backdrop. Any other zero source keeps
                // only backdrop·(1 − sa). A negative source returns 1.
                if (sourceValue == 0f && backdropValue == backdropAlpha)
                {
                    return sourceAlpha * backdropAlpha + backdropValue * (1f - sourceAlpha);
                }
                if (sourceValue == 0f)
                {
                    return backdropValue * (1f - sourceAlpha);
                }
                if (sourceValue > 0f)
                {
                    // Example with both alphas at 1: source 0.5 and backdrop 0.75 give (1 −
                    // 0.75)·1/0.5 = 0.5, so the result is 1 − 0.5 = 0.5. With backdrop 0.5 the Min
                    // clamps to 1 and the result is 0.
                    return sourceAlpha * backdropAlpha * (1f - Math.Min(1f, (1f - backdropValue / backdropAlpha) * sourceAlpha / sourceValue)) + sourceValue * (1f - backdropAlpha) + backdropValue * (1f - sourceAlpha);
                }
                return 1f;
            };
        resultR = compose(sourceR * sourceAlpha, backdropR * backdropAlpha);
        resultG = compose(sourceG * sourceAlpha, backdropG * backdropAlpha);
        resultB = compose(sourceB * sourceAlpha, backdropB * backdropAlpha);
        resultAlpha = sourceAlpha + backdropAlpha - sourceAlpha * backdropAlpha;
    }

    public override System.Numerics.Vector4 Transform(System.Numerics.Vector4 source, System.Numerics.Vector4 backdrop)
    {
        float sourceAlpha = source.W;
        float backdropAlpha = backdrop.W;
        // Uses the same branches as the float overload and captures this call's alphas taken from
        // W.
        Func<float, float, float> compose =
            delegate (float sourceValue, float backdropValue)
            {
                if (sourceValue == 0f && backdropValue == backdropAlpha)
                {
                    return sourceAlpha * backdropAlpha + backdropValue * (1f - sourceAlpha);
                }
                if (sourceValue == 0f)
                {
                    return backdropValue * (1f - sourceAlpha);
                }
                if (sourceValue > 0f)
                {
                    return sourceAlpha * backdropAlpha * (1f - Math.Min(1f, (1f - backdropValue / backdropAlpha) * sourceAlpha / sourceValue)) + sourceValue * (1f - backdropAlpha) + backdropValue * (1f - sourceAlpha);
                }
                return 1f;
            };
        System.Numerics.Vector3 sourceColor = new System.Numerics.Vector3(source.X, source.Y, source.Z) * sourceAlpha;
        System.Numerics.Vector3 backdropColor = new System.Numerics.Vector3(backdrop.X, backdrop.Y, backdrop.Z) * backdropAlpha;
        float red = compose(sourceColor.X, backdropColor.X);
        float green = compose(sourceColor.Y, backdropColor.Y);
        float blue = compose(sourceColor.Z, backdropColor.Z);
        return new System.Numerics.Vector4(red, green, blue, sourceAlpha + backdropAlpha - sourceAlpha * backdropAlpha);
    }
}
