/// <summary>
/// Builds an ITextSource2 from five strings passed in a fixed order.
/// </summary>
internal interface IEnvelopeBuilder
{
    ITextSource2 Build(string first, string second, string third, string fourth, string fifth);
}
