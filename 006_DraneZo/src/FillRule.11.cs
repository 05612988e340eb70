/*
 * Names the two fill rules, EvenOdd (0) and NonZero (1).
 */
using System.Resources;

internal enum FillRule
{
    EvenOdd,
    NonZero
}
