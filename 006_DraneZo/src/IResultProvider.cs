/// <summary>
/// Parses an AttributeReader into a ParseResult.
/// </summary>
internal interface IResultProvider
{
  ParseResult Parse(AttributeReader reader);
}
