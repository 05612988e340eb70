/*
 * Builds an ITextSource from five string parts.
 */
#nullable disable
internal interface IUrlBuilder
{
  ITextSource Build(string p0, string p1, string p2, string p3, string p4);
}
