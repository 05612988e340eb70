/*
 * Resolves a TextFont from a RunProperties value.
 */
#nullable disable
internal interface IStreamFactory
{
  TextFont GetFont(RunProperties p0);
}
