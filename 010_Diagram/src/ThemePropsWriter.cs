/*
 * Applies ThemeProps values by element name. DispatchName maps a name to an index through a
 * dictionary built on first use and kept in the static LookupTables.abyh. It then switches on that
 * index to one of 23 Write methods, each of which passes one themeProps property to ApplyValue. A
 * null or unknown name does nothing. WriteAttributes registers invokers for only the first 17
 * names; the six sketch entries, indices 17 to 22, are reached only through DispatchName.
 */
using System.Collections.Generic;
using Aspose.Diagram;

internal sealed class ThemePropsWriter: ProcessorBase
{
 private ThemeProps themeProps;
 private string name;
 /// <summary>
 /// The base receives props.Node, and the props are kept so the Write methods can reach their
 /// properties.
 /// </summary>
 public ThemePropsWriter( ThemeProps props, DisposableBase owner)
 : base( props.Node, owner)
 {
  themeProps = props;
 }
 public void DispatchName( string elementName)
 {
  string key;
  // A null name skips both the dictionary build and the lookup.
  if( ( key = elementName) != null)
  {
   // The dictionary is built only when the static field is still null, so every later call of any
   // instance reuses it.
   if( LookupTables.abyh == null)
   {
    // The initial capacity of 23 equals the number of entries added below, so filling the
    // dictionary never resizes it. Dictionary.Add throws if two keys are equal.
    Dictionary< string, int> map = new Dictionary< string, int>( 23);
    map.Add( StringTable.GetString2( -231390747), 0);
    map.Add( StringTable.GetString2( -231390730), 1);
    map.Add( StringTable.GetString2( -231390755), 2);
    map.Add( StringTable.GetString2( -231390816), 3);
    map.Add( StringTable.GetString2( -231390840), 4);
    map.Add( StringTable.GetString2( -231390826), 5);
    map.Add( StringTable.GetString2( -231391112), 6);
    map.Add( StringTable.GetString2( -231391166), 7);
    map.Add( StringTable.GetString2( -231391194), 8);
    map.Add( StringTable.GetString2( -231391224), 9);
    map.Add( StringTable.GetString2( -231391213), 10);
    map.Add( StringTable.GetString2( -231390986), 11);
    map.Add( StringTable.GetString2( -231391020), 12);
    map.Add( StringTable.GetString2( -231391041), 13);
    map.Add( StringTable.GetString2( -231391100), 14);
    map.Add( StringTable.GetString2( -231374994), 15);
    map.Add( StringTable.GetString2( -231374992), 16);
    map.Add( StringTable.GetString2( -231375061), 17);
    map.Add( StringTable.GetString2( -231375014), 18);
    map.Add( StringTable.GetString2( -231375050), 19);
    map.Add( StringTable.GetString2( -231375102), 20);
    map.Add( StringTable.GetString2( -231374871), 21);
    map.Add( StringTable.GetString2( -231374864), 22);
    LookupTables.abyh = map;
   }
   int index;
   // TryGetValue returns false for a name not in the map, so the method returns without applying
   // anything.
   if( LookupTables.abyh.TryGetValue( key, out index))
   {
    // Example: a name mapped to 9 runs WriteQuickStyleLineMatrix, which applies
    // themeProps.QuickStyleLineMatrix.
    switch( index)
    {
    // Indices come only from the map, which holds 0 to 22, and each of those has its own case.
    default: return;

    case 0: WriteThemeIndex(); return;
    case 1: WriteColorSchemeIndex(); return;
    case 2: WriteConnectorSchemeIndex(); return;
    case 3: WriteEffectSchemeIndex(); return;
    case 4: WriteFontSchemeIndex(); return;
    case 5: WriteQuickStyleLineColor(); return;
    case 6: WriteQuickStyleFillColor(); return;
    case 7: WriteQuickStyleShadowColor(); return;
    case 8: WriteQuickStyleFontColor(); return;
    case 9: WriteQuickStyleLineMatrix(); return;
    case 10: WriteQuickStyleFillMatrix(); return;
    case 11: WriteQuickStyleEffectsMatrix(); return;
    case 12: WriteQuickStyleFontMatrix(); return;
    case 13: WriteQuickStyleType(); return;
    case 14: WriteQuickStyleVariation(); return;
    case 15: WriteVariationColorIndex(); return;
    case 16: WriteVariationStyleIndex(); return;
    // Index 17 is SketchAmount and 18 is SketchSeed, the reverse of the order of their Write
    // methods further down.
    case 17: WriteSketchAmount(); return;
    case 18: WriteSketchSeed(); return;
    case 19: WriteSketchEnabled(); return;
    case 20: WriteSketchLineWeight(); return;
    case 21: WriteSketchLineChange(); return;
    case 22: WriteSketchFillChange(); return;

  }
  }
  }
 }
 protected void WriteAttributes()
 {
  // Each name is paired with one invoker whose target method is named by a string-table entry. The
  // keys match map indices 0 to 16 in the same order.
  GetOptions().Register( StringTable.GetString2( -231390747), new MethodInvoker[] { new MethodInvoker( this, StringTable.GetString2( -231282606)) });
  GetOptions().Register( StringTable.GetString2( -231390730), new MethodInvoker[] { new MethodInvoker( this, StringTable.GetString2( -231282625)) });
  GetOptions().Register( StringTable.GetString2( -231390755), new MethodInvoker[] { new MethodInvoker( this, StringTable.GetString2( -231282686)) });
  GetOptions().Register( StringTable.GetString2( -231390816), new MethodInvoker[] { new MethodInvoker( this, StringTable.GetString2( -231282463)) });
  GetOptions().Register( StringTable.GetString2( -231390840), new MethodInvoker[] { new MethodInvoker( this, StringTable.GetString2( -231282491)) });
  GetOptions().Register( StringTable.GetString2( -231390826), new MethodInvoker[] { new MethodInvoker( this, StringTable.GetString2( -231282513)) });
  GetOptions().Register( StringTable.GetString2( -231391112), new MethodInvoker[] { new MethodInvoker( this, StringTable.GetString2( -231282547)) });
  GetOptions().Register( StringTable.GetString2( -231391166), new MethodInvoker[] { new MethodInvoker( this, StringTable.GetString2( -231282541)) });
  GetOptions().Register( StringTable.GetString2( -231391194), new MethodInvoker[] { new MethodInvoker( this, StringTable.GetString2( -231282829)) });
  GetOptions().Register( StringTable.GetString2( -231391224), new MethodInvoker[] { new MethodInvoker( this, StringTable.GetString2( -231282863)) });
  GetOptions().Register( StringTable.GetString2( -231391213), new MethodInvoker[] { new MethodInvoker( this, StringTable.GetString2( -231282896)) });
  GetOptions().Register( StringTable.GetString2( -231390986), new MethodInvoker[] { new MethodInvoker( this, StringTable.GetString2( -231282921)) });
  GetOptions().Register( StringTable.GetString2( -231391020), new MethodInvoker[] { new MethodInvoker( this, StringTable.GetString2( -231282703)) });
  GetOptions().Register( StringTable.GetString2( -231391041), new MethodInvoker[] { new MethodInvoker( this, StringTable.GetString2( -231282736)) });
  GetOptions().Register( StringTable.GetString2( -231391100), new MethodInvoker[] { new MethodInvoker( this, StringTable.GetString2( -231282759)) });
  GetOptions().Register( StringTable.GetString2( -231374994), new MethodInvoker[] { new MethodInvoker( this, StringTable.GetString2( -231282785)) });
  GetOptions().Register( StringTable.GetString2( -231374992), new MethodInvoker[] { new MethodInvoker( this, StringTable.GetString2( -231283075)) });
 }
 /// <summary>
 /// Every Write method passes exactly one themeProps property to ApplyValue and reads nothing else.
 /// </summary>
 public void WriteThemeIndex() { ApplyValue( themeProps.ThemeIndex); }
 public void WriteColorSchemeIndex() { ApplyValue( themeProps.ColorSchemeIndex); }
 public void WriteConnectorSchemeIndex() { ApplyValue( themeProps.ConnectorSchemeIndex); }
 public void WriteEffectSchemeIndex() { ApplyValue( themeProps.EffectSchemeIndex); }
 public void WriteFontSchemeIndex() { ApplyValue( themeProps.FontSchemeIndex); }
 public void WriteQuickStyleLineColor() { ApplyValue( themeProps.QuickStyleLineColor); }
 public void WriteQuickStyleFillColor() { ApplyValue( themeProps.QuickStyleFillColor); }
 public void WriteQuickStyleShadowColor() { ApplyValue( themeProps.QuickStyleShadowColor);}
 public void WriteQuickStyleFontColor() { ApplyValue( themeProps.QuickStyleFontColor);}
 public void WriteQuickStyleLineMatrix() { ApplyValue( themeProps.QuickStyleLineMatrix);}
 public void WriteQuickStyleFillMatrix() { ApplyValue( themeProps.QuickStyleFillMatrix);}
 public void WriteQuickStyleEffectsMatrix() { ApplyValue( themeProps.QuickStyleEffectsMatrix);}
 public void WriteQuickStyleFontMatrix() { ApplyValue( themeProps.QuickStyleFontMatrix);}
 public void WriteQuickStyleType() { ApplyValue( themeProps.QuickStyleType); }
 public void WriteQuickStyleVariation() { ApplyValue( themeProps.QuickStyleVariation); }
 public void WriteVariationColorIndex() { ApplyValue( themeProps.VariationColorIndex); }
 public void WriteVariationStyleIndex() { ApplyValue( themeProps.VariationStyleIndex); }
 public void WriteSketchSeed() { ApplyValue( themeProps.SketchSeed); }
 public void WriteSketchAmount() { ApplyValue( themeProps.SketchAmount); }
 public void WriteSketchEnabled() { ApplyValue( themeProps.SketchEnabled); }
 public void WriteSketchLineWeight() { ApplyValue( themeProps.SketchLineWeight); }
 public void WriteSketchLineChange() { ApplyValue( themeProps.SketchLineChange); }
 public void WriteSketchFillChange() { ApplyValue( themeProps.SketchFillChange); }
}
