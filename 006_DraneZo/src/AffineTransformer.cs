/*
 * Mixes a source color over a fill color by source alpha and scales the result by one overall
 * factor. Two forms are given: separate float channels, and packed four-component vectors where
 * the second operand's W is the factor.
 */
using DraneZo.Tagged;
using System.Runtime.CompilerServices;
using System.Windows.Ink;
using System.Security.Cryptography;
using System.Drawing.Imaging;

internal sealed class AffineTransformer : MatrixTransformBase
{
    public override void Blend(float sR, float sG, float sB, float sA, float fR, float fG, float fB, float transparency, out float oR, out float oG, out float oB, out float oA)
    {
        // Each channel is transparency * (sA * source + (1 - sA) * fill). For example, sA = 0.5,
        // sR = 1, fR = 0 and transparency = 0.8 give oR = 0.4.
        oR = sA * sR * transparency + transparency * fR * (1f - sA);
        oG = sA * sG * transparency + transparency * fG * (1f - sA);
        oB = sA * sB * transparency + transparency * fB * (1f - sA);
        // The terms add up to transparency * (sA + 1 - sA), so oA always equals transparency.
        oA = sA * transparency + transparency * (1f - sA);
    }
    public override Vector4 Blend(Vector4 op1, Vector4 op2)
    {
        float srcAlpha = op1.W;
        float dstAlpha = op2.W;
        Vector3 color = new Vector3(op1.X, op1.Y, op1.Z);
        Vector3 color2 = new Vector3(op2.X, op2.Y, op2.Z);
        // dstAlpha takes the place of transparency here, so the returned W always equals op2.W.
        return new Vector4((color * (srcAlpha * dstAlpha) + color2 * ((1f - srcAlpha) * dstAlpha)), srcAlpha * dstAlpha + dstAlpha * (1f - srcAlpha));
    }
}
