/// <summary>
/// Writes an element tree depth first inside a named wrapper. Visit writes an element, recurses
/// into a container's children in index order and then makes one trailing writer call. Process ends
/// with two final writer calls.
/// </summary>
sealed class TreeWriter
{
  private ElementWriter2 writer;

  public TreeWriter(ElementWriter2 a) => this.writer = a;

  public void Process(Element4 a)
  {
    this.writer.elfj().elmn(StringTable5.Lookup(-844176554));
    this.Visit(a);
    this.writer.dhbc().ehzm();
    this.writer.elfj().elmp();
  }

  public void Visit(Element4 a)
  {
    this.writer.dhbd(a).ahxg(a, this.writer);
    if (a is Container3 e)
      this.Visit(e);
    this.writer.elfj().elmo();
  }

  private void Visit(Container3 a)
  {
    for (int index = 0; index < a.__n64eb089132e564ee1e3fe61e(); ++index)
      this.Visit(a[index]);
  }
}
