/*
 * Gets and sets a SourceReference and returns a ContainerElement.
 */
#nullable disable
internal interface ISourceHolder : ISourceProvider
{
  SourceReference GetSource();

  void SetSource(SourceReference p0);

  ContainerElement GetContainer();
}
