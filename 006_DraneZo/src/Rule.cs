/// <summary>
/// At maximum only when its value exactly equals the media width in pixels.
/// </summary>
internal class Rule : RuleBase4
{
    public override bool IsAtMaximum(IDocumentOptions options)
    {
        return GetValue().ToDouble() == options.GetMedia().GetWidth().ConvertTo(Unit.Pixels);
    }
}
