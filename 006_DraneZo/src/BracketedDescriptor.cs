/// <summary>
/// Rendering passes dbrq() and the render context to WriteSecond on gwaw(), but only when gwaw() is
/// an IRecordWriter2; otherwise nothing is written. ToString wraps the base text in "RECT [...]".
/// </summary>
internal sealed class BracketedDescriptor : ContentBase
{
  public override void Render(RenderContext3 p_graph)
  {
    IRecordWriter2 myWriter = null;

    var myStructElem = this.gwaw() as IRecordWriter2;
    myWriter = myStructElem;

    if (myWriter != null)
    {
      myWriter.WriteSecond(this.dbrq(), p_graph);
    }
  }

  /// <inheritdoc/>
  public override bool SupportsChildren() => true;

  /// <inheritdoc/>
  public override string ToString()
  {
    var myText = new System.Text.StringBuilder("RECT [");
    myText.Append(base.ToString());
    myText.Append(']');
    return myText.ToString();
  }
}
