/*
 * Declares integer computation from either one argument or two.
 */
using DraneZo;

internal interface IIntFunction
{
    int Compute(int value);
    int Compute(int first, int second);
}
