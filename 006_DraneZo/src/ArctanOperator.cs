using System;

internal sealed class ArctanOperator : jxc
{
    public override void Execute(xau a)
    {
        // The top of the stack is the divisor. With c=1 and b=1 the result is 45. The result stays
        // within -90..90, b=0 gives ±90, and 0/0 gives NaN.
        double b = (double)a.Pop();
        double c = (double)a.Pop();
        a.Push(Math.Atan(c / b) * (180 / Math.PI));
    }
}
