/// <summary>
/// Matches when the resolver's dbbp() value is at least the context's Option15 value.
/// </summary>
internal sealed class BrightnessThresholdRule : ValueMatcher
{
  public override bool Evaluate(ValueContext context) => this.GetResolver().dbbp() >= context.__n4c38bc3fc32c89363c7a5371().ccuy().bbms(TagKind.Option15);
}
