/// <summary>
/// Holds a title and description, takes a new identifier from the store's key store when built, and
/// serializes as one node with catName and worksheet attributes carrying them and type left empty.
/// </summary>
internal sealed class ReferenceNode : FontMetricsBase
{
  private string title;

  private string description;

  public ReferenceNode(BlockStore c)
    : base(c)
  {
    SetIdentifier(c.GetKeyStore().NewIdentifier());
  }

  public string GetTitle()
  {
    return title;
  }

  public void SetTitle(string c)
  {
    title = c;
  }

  public string GetDescription()
  {
    return description;
  }

  public void SetDescription(string c)
  {
    description = c;
  }

  public override void Serialize(PdfWriter2 c)
  {
    c.WriteStartNode(this);
    c.OpenTag();
    c.WriteAttribute("catName", title);
    c.WriteAttribute("worksheet", description);
    c.WriteAttribute("type", "");
    c.CloseTag();
    c.WriteEndNode(this);
  }
}
