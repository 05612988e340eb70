using System;
#pragma warning disable 0618
#pragma warning disable 0612

internal sealed class ArcTangentOperator : ValueValidator2
{
    public override void Accept(OperandStack m)
    {
        double num1 = (double)m.Pop();
        double num2 = (double)m.Pop();
        // Divides the second-popped value by the first-popped value. Multiplying by
        // 57.29577951308232 (180/π) gives degrees, so 1 and 1 produce 45. Math.Atan returns only
        // -90 to 90, and a zero divisor gives ±90.
        m.Push((VariantValue)(Math.Atan(num2 / num1) * 57.29577951308232));
    }
}
