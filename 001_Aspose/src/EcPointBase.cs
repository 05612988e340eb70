/*
 * Checks that a point satisfies y² = x³ + ax + b in whichever coordinate system accx() reports,
 * scaling a, b and the left side by powers of Z. Normalize returns this point when other.acdi()
 * holds and otherwise defers to ldw.
 */
using System;

internal abstract class EcPointBase : CurveBase
{
    protected EcPointBase(Curve curve, FieldElement2 x, FieldElement2 y)
        : base(curve, x, y)
    {
    }

    protected EcPointBase(Curve curve, FieldElement2 x, FieldElement2 y, FieldElement2[] zs)
        : base(curve, x, y, zs)
    {
    }

    protected internal override bool YTildeBit()
    {
        return accz().IsOdd();
    }

    protected override bool CheckRelation()
    {
        FieldElement2 x = acdc();
        FieldElement2 y = acdd();
        FieldElement2 a = accw().siw();
        FieldElement2 b = accw().six();
        FieldElement2 lhs = y.Multiply(y);

        switch (accx())
        {
            // System 0 is affine and uses the equation unchanged.
            case 0:
                break;
            // For system 1 the check becomes Y²Z = X³ + aXZ² + bZ³.
            case 1:
                {
                    FieldElement2 z = acde()[0];
                    // A zero Z skips all scaling and tests the unscaled form.
                    if (!z.IsZero())
                    {
                        FieldElement2 z2 = z.Multiply(z);
                        FieldElement2 z3 = z.Multiply(z2);
                        lhs = lhs.Multiply(z);
                        a = a.Multiply(z2);
                        b = b.Multiply(z3);
                    }
                    break;
                }
            // Systems 2 to 4 check Y² = X³ + aXZ⁴ + bZ⁶.
            case 2:
            case 3:
            case 4:
                {
                    FieldElement2 z = acde()[0];
                    if (!z.IsZero())
                    {
                        FieldElement2 z2 = z.Multiply(z);
                        FieldElement2 z4 = z2.Multiply(z2);
                        FieldElement2 z6 = z2.Multiply(z4);
                        a = a.Multiply(z4);
                        b = b.Multiply(z6);
                    }
                    break;
                }
            default:
                throw new InvalidOperationException(StringTable.xjd(-301851326));
        }

        // Evaluates (x² + a)·x + b, which equals x³ + ax + b with one fewer multiplication.
        FieldElement2 rhs = x.Multiply(x).Add(a).Multiply(x).Add(b);
        return lhs.IsEqual(rhs);
    }

    public override IPoint Normalize(IPoint other)
    {
        if (other.acdi())
        {
            return this;
        }
        return ldw(other.ldz());
    }
}
