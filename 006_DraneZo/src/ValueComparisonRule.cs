/// <summary>
/// True when the resolver's value equals the source style's Option15 number.
/// </summary>
internal class ValueComparisonRule : ResolvedNode
{
    public override bool Evaluate(ValueContext context)
    {
        return GetResolver().GetValue() == context.GetSource().GetStyle().GetNumber(TagKind.Option15);
    }
}
