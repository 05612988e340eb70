/// <summary>
/// Treats the deadline as passed once the measured value reaches or exceeds the configured deadline
/// converted to points.
/// </summary>
internal sealed class DeadlineRule : Rule
{
    public override bool IsPastDeadline(IDocumentOptions options)
    {
        return GetMeasure().GetValue() >= options.GetSettings().GetDeadline().ConvertTo(Unit.Point);
    }
}
