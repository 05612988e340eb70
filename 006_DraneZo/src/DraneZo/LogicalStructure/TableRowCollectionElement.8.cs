namespace DraneZo.LogicalStructure
{
  /// <summary>
  /// The table row collection element.
  /// </summary>
  public abstract class TableRowCollectionElement:TableChildElement
  {
    /// <summary>Create a table TR element</summary>
    /// <returns>The element.</returns>
    public virtual TableTRElement CreateTR() => this.AppendChild(this.hgga().CreateTableTRElement(), true) as TableTRElement;
  }
}
