/*
 * Scales the source color by the product of the source and backdrop alphas and returns that
 * product as the alpha, so the backdrop's color channels play no part. The scalar and Vector4
 * overloads give the same result; for example, alphas 0.5 and 0.8 give alpha 0.4.
 */
using System.Numerics;

internal sealed class Evaluator : IColorTransform {
    public override void ConvertColor(float sourceRed, float sourceGreen, float sourceBlue, float sourceAlpha, float backdropRed, float backdropGreen, float backdropBlue, float backdropAlpha, out float red, out float green, out float blue, out float alpha) {
        red = backdropAlpha * sourceAlpha * sourceRed;
        green = backdropAlpha * sourceAlpha * sourceGreen;
        blue = backdropAlpha * sourceAlpha * sourceBlue;
        alpha = sourceAlpha * backdropAlpha;
    }

    public override Vector4 ConvertColor(Vector4 source, Vector4 backdrop) {
        float scalar = source.W * backdrop.W;
        Vector4 result = new Vector4(new Vector3(source.X, source.Y, source.Z) * scalar, scalar);
        return result;
    }
}
