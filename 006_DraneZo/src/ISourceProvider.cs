/// <summary>
/// Returns an lwr source from a single GetSource method.
/// </summary>
internal interface ISourceProvider
{
  lwr GetSource();
}
