/*
 * Binds a qcf object with one method that forwards a number and a string to bmnx.
 */
using System;
using Aspose.Html.Dom.Svg;


internal sealed class OffsetStopMap : BindingBase<qcf>
{
  [System.Runtime.CompilerServices.SpecialName]
  public override string GetRegistryName()
  {
    return StringTable.xmn(-74622644);
  }

  protected override void RegisterMappings(BindingContext<qcf>.PropertyBuilder a)
  {
    a.fazg(StringTable.xmn(-74622607), new System.Action<qcf, BindingValue[]>(SetValueWithUnits));
  }

  private void SetValueWithUnits(qcf a, BindingValue[] b)
  {
    // The first argument goes through ChangeType to double; the second must be a string or null.
    double c = (double)System.Convert.ChangeType(b[0].abcg(), typeof(double));
    string d = (string)b[1].abcg();
    a.bmnx(c, d);
  }
}
