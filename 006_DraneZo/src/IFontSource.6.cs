/// <summary>
/// Gives a name, a gib descriptor and IIndexedText metrics.
/// </summary>
internal interface IFontSource
{
  string GetName();

  gib GetDescriptor();

  IIndexedText GetMetrics();
}
