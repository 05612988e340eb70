using System;

internal sealed class ArctanOperator : jxc
{
    public override void Execute(xau a)
    {
        // The top of the stack is the divisor. With c=1 and b=1 the result is 45. The signs of both
        // give the quadrant, and the result lies between 0 and 360.
        double b = (double)a.Pop();
        double c = (double)a.Pop();
        a.Push((Math.Atan2(c, b) * (180 / Math.PI) + 360) % 360);
    }
}
