/// <summary>
/// Parser whose value parsing is handed entirely to the base boolean-keyword parser.
/// </summary>
internal sealed class LvuResultFactory : ParserBase2<FillRule3>
{
    protected override FillRule3 ParseValue(Canvas reader, string schemaUrl)
	{
		return ParseBoolKeyword(reader, schemaUrl);
	}
}
