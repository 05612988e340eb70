/*
 * Filter kinds; None is 0, so default(FilterType2) is None.
 */
#nullable disable
internal enum FilterType2
{
  None = 0,
  Rle = 1,
  Lzw = 2,
  Flate = 3,
}
