/// <summary>
/// Parses a stream for one page index into a list of pqf items.
/// </summary>
internal interface IPageParser {
  System.Collections.Generic.List<pqf> Parse(System.IO.Stream stream, int pageIndex);
}
