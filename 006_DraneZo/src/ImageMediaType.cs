/*
 * Image category values; Default is zero, and Last closes the list.
 */
#nullable disable
internal enum ImageMediaType
{
  Default,
  Picture,
  Photo,
  Graph,
  Last,
}
