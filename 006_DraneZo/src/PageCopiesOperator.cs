/*
 * Collects a PageCopies attribute and writes it out followed by operator 68. On apply it sets the
 * context's page copy count to the attribute's integer value, or to 0 when no attribute was
 * captured.
 */
using Aspose.Pcl.Creader.Attr;

internal sealed class PageCopiesOperator : AttributeValue2
{
  private Attribute3 pageCopies;

  public override void ApplyEntry(RenderContext2 A_0)
  {
    ((IIndexedCollection) A_0).SetPageCopies(this.pageCopies != null ? AttributeValue2.GetIntValue(this.pageCopies) : 0);
  }

  public override string OperatorName() => AttributeValue2.ToHexString(68);

  public override void WriteTo(Emitter4 A_0)
  {
    AttributeValue2.WriteAttribute(this.pageCopies, A_0);
    A_0.WriteOperator(68);
  }

  protected internal override void VisitNode(Attribute3 A_0)
  {
    if (A_0.GetName() != AttrName.PageCopies)
      return;
    this.pageCopies = A_0;
  }

  public Attribute3 GetPageCopiesAttr() => this.pageCopies;

  public void SetPageCopiesAttr(Attribute3 A_0) => this.pageCopies = A_0;
}
