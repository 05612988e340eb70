using System;
#pragma warning disable 0618
#pragma warning disable 0612

internal sealed class ArcTangentOperator : ValueValidator2
{
    public override void Accept(OperandStack m)
    {
        double num1 = (double)m.Pop();
        double num2 = (double)m.Pop();
        // The second-popped value is the numerator, the first-popped the denominator. Multiplying
        // by 57.29577951308232 (180/π) gives degrees, so 1 and 1 produce 45. The signs of both
        // give the quadrant, and the angle is given between 0 and 360.
        m.Push((VariantValue)((Math.Atan2(num2, num1) * 57.29577951308232 + 360) % 360));
    }
}
