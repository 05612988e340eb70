/*
 * Report element whose name comes from StringDecoder2; its end step calls LoadBindings on itself,
 * while both node callbacks do nothing.
 */
using DraneZo;
using System.Text;

internal sealed
#nullable disable
class PassthroughHandler : ReportElement
{
  public override string ElementName()
  {
    return (string) StringDecoder2.GetString(1580695228);
  }

  public override void EmitEnd() => LoadBindings(this);

  public override void __n50b323796cabb963a867b9cc(LayoutNode6 node)
  {
  }

  public override void EmitBegin(LayoutNode6 node)
  {
  }
}
