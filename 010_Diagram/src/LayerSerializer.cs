/*
 * Rebuilds a LayerCollection from a token stream. OnEnd reads names until source.dst stops. The
 * layer name creates a new Layer, reads its IX and appends it at once, and every other name
 * applies one value to that most recent Layer. For example, tokens layer, name, color, layer, name
 * give two layers, each name applied to the layer created just before it. WriteAttributeNames
 * registers the same twelve names with one invoker each.
 */
using Aspose.Diagram;

internal sealed class LayerSerializer: TextSheetWriter
{
 /// <summary>
 /// Current layer shared by all handlers. It is null until ReadLayer runs, so any other handler
 /// called first throws.
 /// </summary>
 private Layer layer;
 private LayerCollection layers;
 /// <summary>
 /// The current layer is not set here; only the target collection is stored.
 /// </summary>
 public LayerSerializer( ParentContext context, LayerCollection collection, DisposableBase owner): base( context, owner)
 {
  layers = collection;
 }
 protected override void OnEnd()
 {
  TokenReader reader = new TokenReader();
  reader.ooh( string.Empty);
  while(  source.dst( reader, StringTable.GetString2( -231419257)))
  {
   // Each branch calls ooh again and compares the current name; the layer name is tested first.
   if( reader.ooh() == StringTable.GetString2( -231419251))
    ReadLayer();
   else if( reader.ooh() == StringTable.GetString2( -231419173))
    WriteName();
   else if( reader.ooh() == StringTable.GetString2( -231422051))
    WriteColor();
   else if( reader.ooh() == StringTable.GetString2( -231412568))
    WriteStatus();
   else if( reader.ooh() == StringTable.GetString2( -231412547))
    WriteVisible();
   else if( reader.ooh() == StringTable.GetString2( -231412557))
    WritePrint();
   else if( reader.ooh() == StringTable.GetString2( -231412601))
    WriteActive();
   else if( reader.ooh() == StringTable.GetString2( -231412588))
    WriteLock();
   else if( reader.ooh() == StringTable.GetString2( -231412881))
    WriteSnap();
   else if( reader.ooh() == StringTable.GetString2( -231412894))
    WriteGlue();
   else if( reader.ooh() == StringTable.GetString2( -231412875))
    WriteNameUniv();
   else if( reader.ooh() == StringTable.GetString2( -231423140))
    WriteColorTrans();
  }
 }
 protected void WriteAttributeNames()
 {
  // Registers the same twelve names that OnEnd compares, each with one invoker named by a
  // string-table entry.
  GetOptions().Register( StringTable.GetString2( -231419251), new MethodInvoker[] { new MethodInvoker( this, StringTable.GetString2( -231373379)) });
  GetOptions().Register( StringTable.GetString2( -231419173), new MethodInvoker[] { new MethodInvoker( this, StringTable.GetString2( -231373284)) });
  GetOptions().Register( StringTable.GetString2( -231422051), new MethodInvoker[] { new MethodInvoker( this, StringTable.GetString2( -231422063)) });
  GetOptions().Register( StringTable.GetString2( -231412568), new MethodInvoker[] { new MethodInvoker( this, StringTable.GetString2( -231373086)) });
  GetOptions().Register( StringTable.GetString2( -231412547), new MethodInvoker[] { new MethodInvoker( this, StringTable.GetString2( -231373092)) });
  GetOptions().Register( StringTable.GetString2( -231412557), new MethodInvoker[] { new MethodInvoker( this, StringTable.GetString2( -231373128)) });
  GetOptions().Register( StringTable.GetString2( -231412601), new MethodInvoker[] { new MethodInvoker( this, StringTable.GetString2( -231373160)) });
  GetOptions().Register( StringTable.GetString2( -231412588), new MethodInvoker[] { new MethodInvoker( this, StringTable.GetString2( -231373446)) });
  GetOptions().Register( StringTable.GetString2( -231412881), new MethodInvoker[] { new MethodInvoker( this, StringTable.GetString2( -231373480)) });
  GetOptions().Register( StringTable.GetString2( -231412894), new MethodInvoker[] { new MethodInvoker( this, StringTable.GetString2( -231373506)) });
  GetOptions().Register( StringTable.GetString2( -231412875), new MethodInvoker[] { new MethodInvoker( this, StringTable.GetString2( -231373540)) });
  GetOptions().Register( StringTable.GetString2( -231423140), new MethodInvoker[] { new MethodInvoker( this, StringTable.GetString2( -231423187)) });
 }
 public void ReadLayer()
 {
  this.layer = new Layer( GetOwner());
  // IX is read through dsr, with int.MinValue as the second argument.
  this.layer.IX = GetSource().dsr( StringTable.GetString2( -231419198), int.MinValue);
  // The layer is added before its values are applied, so the handlers that follow change an object
  // already in the collection.
  this.layers.Add( this.layer);
 }
 /// <summary>
 /// Each handler applies one property of the current layer with ApplyValue; a name that repeats
 /// within a layer is applied again.
 /// </summary>
 public void WriteName() { ApplyValue( this.layer.Name); }
 public void WriteColor() { ApplyValue( this.layer.Color); }
 public void WriteStatus() { ApplyValue( this.layer.Status);}
 public void WriteVisible() { ApplyValue( this.layer.Visible);}
 public void WritePrint() { ApplyValue( this.layer.Print);}
 public void WriteActive() { ApplyValue( this.layer.Active);}
 public void WriteLock() { ApplyValue( this.layer.Lock);}
 public void WriteSnap() { ApplyValue( this.layer.Snap);}
 public void WriteGlue() { ApplyValue( this.layer.Glue);}
 public void WriteNameUniv() { ApplyValue( this.layer.NameUniv);}
 public void WriteColorTrans() { ApplyValue( this.layer.ColorTrans);}
}
