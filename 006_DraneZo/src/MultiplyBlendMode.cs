/*
 * Multiplies the source color by the product of both alphas and uses that product as the output
 * alpha. The backdrop color channels are not read. For example, a source red of 0.8 with csa = 0.5
 * and cba = 0.5 gives 0.2, with alpha 0.25.
 */
using System.Numerics;

internal sealed class MultiplyBlendMode
        : TransformBase
{
    public override void Transform(
            float cbr,
            float cbg,
            float cbb,
            float cba,
            float csr,
            float csg,
            float csb,
            float csa,
            out float cor,
            out float cog,
            out float cob,
            out float coa)
    {

        cor = csa * csr * cba;
        cog = csa * csg * cba;
        cob = csa * csb * cba;
        coa = csa * cba;
    }

    public override Vector4 Transform(Vector4 Cb, Vector4 Cs)
    {
        float backdropAlpha = Cb.W;
        float sourceAlpha = Cs.W;
        return new Vector4(
                new Vector3(Cs.X, Cs.Y, Cs.Z)
                        * (backdropAlpha
                                * sourceAlpha),
                sourceAlpha * backdropAlpha);
    }
}
