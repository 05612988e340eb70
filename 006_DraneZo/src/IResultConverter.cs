/*
 * Converts a SourceReference2 into a FilterResult2 in a single call.
 */
using DraneZo;

internal interface IResultConverter
{
FilterResult2 Convert(SourceReference2 source);
}
