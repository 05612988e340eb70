/// <summary>
/// Receives an fnh filter and applies it to the implementing object.
/// </summary>
internal interface IFilterTarget
{
  void ApplyFilter(fnh filter);
}
