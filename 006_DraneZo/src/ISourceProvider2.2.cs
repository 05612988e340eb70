/// <summary>
/// Returns a syk source through GetSource.
/// </summary>
internal interface ISourceProvider2
{
  syk GetSource();
}
