/*
 * Combines a source and a destination color, each with its own alpha, by premultiplying both and
 * keeping the smaller weighted overlap per channel; the float overload and the Vector4 overload
 * compute the same result. The returned color channels stay premultiplied, and only alpha is the
 * usual union of coverages.
 */
using System;
using System.Numerics;

internal sealed class BlendCompositor : TransformBase
{
    public override void Transform(float sourceRed, float sourceGreen, float sourceBlue, float sourceAlpha,
        float destinationRed, float destinationGreen, float destinationBlue, float destinationAlpha,
        out float red, out float green, out float blue, out float alpha)
    {
        BlendContext context = new BlendContext();
        context.destinationAlpha = destinationAlpha;
        context.sourceAlpha = sourceAlpha;
        Func<float, float, float> blend = context.ComputeBlend;
        red = blend(sourceRed * context.sourceAlpha, destinationRed * context.destinationAlpha);
        green = blend(sourceGreen * context.sourceAlpha, destinationGreen * context.destinationAlpha);
        blue = blend(sourceBlue * context.sourceAlpha, destinationBlue * context.destinationAlpha);
        // Union of coverages: alphas 0.5 and 0.5 give 0.5 + 0.5 - 0.25 = 0.75.
        alpha = context.sourceAlpha + context.destinationAlpha - context.sourceAlpha * context.destinationAlpha;
    }

    public override Vector4 Transform(Vector4 source, Vector4 destination)
    {
        float sourceAlpha = source.W;
        float destinationAlpha = destination.W;
        Vector3 sourceColor = new Vector3(source.X, source.Y, source.Z) * sourceAlpha;
        Vector3 destinationColor = new Vector3(destination.X, destination.Y, destination.Z) * destinationAlpha;
        // Per channel this is min(Cs*ad, Cd*as) plus the part of each color outside the other's
        // coverage. Opaque red 1 over opaque red 0.5 gives min(1, 0.5) + 0 + 0 = 0.5.
        Vector3 color = Vector3.Min(sourceColor * destinationAlpha, destinationColor * sourceAlpha)
            + sourceColor * (1f - destinationAlpha)
            + destinationColor * (1f - sourceAlpha);
        return new Vector4(color, sourceAlpha + destinationAlpha - sourceAlpha * destinationAlpha);
    }

    /// <summary>
    /// Carries both alphas so that ComputeBlend can be passed as a two-argument delegate.
    /// </summary>
    private sealed class BlendContext
    {
        public float destinationAlpha;
        public float sourceAlpha;

        internal float ComputeBlend(float source, float destination)
        {
            return Math.Min(source * this.destinationAlpha, destination * this.sourceAlpha)
                + source * (1f - this.destinationAlpha)
                + destination * (1f - this.sourceAlpha);
        }
    }
}
