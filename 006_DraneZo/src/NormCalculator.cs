/*
 * Returns the Euclidean length of the three-component vector (a, b, c).
 */
using System;

internal sealed class NormCalculator : ITernaryFunction
{
   public double Evaluate(double a, double b, double c)
   {
      return Math.Sqrt(a * a + b * b + c * c);
   }
}
