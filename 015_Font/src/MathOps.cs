/*
 * Exposes basic double arithmetic as static methods with no added checks, so IEEE 754 rules apply:
 * Divide by zero gives an infinity or NaN, and SquareRoot of a negative number gives NaN.
 */
using System;

internal sealed class MathOps
{
    public static double Add(double left, double right)
    {
        return left + right;
    }

    public static double Subtract(double left, double right)
    {
        return left - right;
    }

    public static double Abs(double x)
    {
        return Math.Abs(x);
    }

    public static double Negate(double x)
    {
        return -x;
    }

    public static double Divide(double left, double right)
    {
        return left / right;
    }

    public static double Multiply(double left, double right)
    {
        return left *right;
    }

    public static double SquareRoot(double x)
    {
        return Math.Sqrt(x);
    }
}
