/// <summary>
/// Converter base that produces a ConverterResult for a given browsing context.
/// </summary>
internal interface IConverterSource : IConverterBase
{
    ConverterResult GetConverter(BrowsingContext context);
}
