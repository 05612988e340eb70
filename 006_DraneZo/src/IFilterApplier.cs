/// <summary>
/// Applies a filter to a target and returns a boolean result.
/// </summary>
internal interface IFilterApplier
{
  bool Apply(FilterTarget target);
}
