/// <summary>
/// Element that prints nothing and whose output is a new empty element.
/// </summary>
internal sealed class EmptyElement : ElementBase14
{
  internal override void __n9c43a12c17325f8d2be4e089(DocumentPrinter printer)
  {
  }

  internal override Node2 GetOutput()
  {
    return (Node2) new EmptyElement();
  }
}
