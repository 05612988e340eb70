/// <summary>
/// Fluent text builder that adds plain text, or text with four int or float numbers.
/// </summary>
internal interface ITextBuilder : IServiceHub
{
    ITextBuilder AddText(string p0);
    ITextBuilder AddTextRect(string p0, int p1, int p2, int p3, int p4);
    ITextBuilder AddTextRect(string p0, float p1, float p2, float p3, float p4);
}
