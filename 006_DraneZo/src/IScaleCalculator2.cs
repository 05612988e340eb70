/*
 * Computes a double from IState and normalizes an IBounds value.
 */
using System.Resources;
using DraneZo;

internal interface IScaleCalculator2
{
    double Calculate(IState state);
    IBounds Normalize(IBounds bounds);
}
