/*
 * Maps two string-table names as properties, reporting ela as the primary type and
 * ScriptObjectBinder.dpps as the other.
 */
using System;

internal sealed partial class ElementTypeMap : BindingBase
{
  static ElementTypeMap() => ElementTypeMap.bwfa = typeof (ela);

  public override void RegisterMappings()
  {
    this.ecpn(StringTable.aavq(243639394), ComponentKind.Property);
    this.ecpn(StringTable.aavq(244007587), ComponentKind.Property);
  }

  public override Type PrimaryType() => ElementTypeMap.bwfa;

  protected override Type __nabbe45c18e3237e27db31899() => ScriptObjectBinder.dpps;
}
