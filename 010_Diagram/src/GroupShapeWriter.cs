/*
 * Binds a Group shape to the reading and writing of six named values and a deleted flag.
 * WriteAttributes registers each name with two invokers, and ReadElements walks tokens and sends
 * each known name to its Read method. WriteAttributeNames writes the same six names, in the same
 * order, through the Write methods. SelectMode and DisplayMode carry a Ufe part plus an enum
 * value; the other four pass whole properties to fuq.
 */
using Aspose.Diagram;

internal sealed class GroupShapeWriter: ElementBase
{
 private Group group;
 /// <summary>
 /// The base receives shape.adyo(); the group itself is kept for every accessor below.
 /// </summary>
 public GroupShapeWriter( Group shape, DisposableBase2 owner): base( shape.adyo(), owner)
 {
  group = shape;
 }
 protected override void WriteAttributes()
 {
  // Each name is paired with two invokers, whose target methods are named by string-table entries.
  abar().Register( StringTable.GetString2( -231441007), new MethodInvoker[] { new MethodInvoker( this, StringTable.GetString2( -231467692)), new MethodInvoker( this, StringTable.GetString2( -231467605)) });
  abar().Register( StringTable.GetString2( -231412829), new MethodInvoker[] { new MethodInvoker( this, StringTable.GetString2( -231467743)), new MethodInvoker( this, StringTable.GetString2( -231467600)) });
  abar().Register( StringTable.GetString2( -231441310), new MethodInvoker[] { new MethodInvoker( this, StringTable.GetString2( -231467761)), new MethodInvoker( this, StringTable.GetString2( -231467618)) });
  abar().Register( StringTable.GetString2( -231441331), new MethodInvoker[] { new MethodInvoker( this, StringTable.GetString2( -231467754)), new MethodInvoker( this, StringTable.GetString2( -231467931)) });
  abar().Register( StringTable.GetString2( -231441320), new MethodInvoker[] { new MethodInvoker( this, StringTable.GetString2( -231467523)), new MethodInvoker( this, StringTable.GetString2( -231467956)) });
  abar().Register( StringTable.GetString2( -231441369), new MethodInvoker[] { new MethodInvoker( this, StringTable.GetString2( -231467584)), new MethodInvoker( this, StringTable.GetString2( -231467945)) });
 }
 protected override void ReadElements()
 {
  TokenReader reader = new TokenReader();
  // Loops for as long as eyo on abap() returns true for this reader.
  while( abap().eyo( reader, StringTable.GetString2( -231467019)))
  {
   string name;
   // A null name skips the pass, and names matching none of the six are ignored.
   if( ( name = reader.ooh()) != null)
    if( name == StringTable.GetString2( -231441007))
     ReadSelectMode();
    else if( name == StringTable.GetString2( -231412829))
     ReadDisplayMode();
    else if( name == StringTable.GetString2( -231441310))
     ReadIsDropTarget();
    else if( name == StringTable.GetString2( -231441331))
     ReadIsSnapTarget();
    else if( name == StringTable.GetString2( -231441320))
     ReadIsTextEditTarget();
    else if( name == StringTable.GetString2( -231441369))
     ReadDontMoveChildren();
  }
 }
 protected override void WriteAttributeNames()
 {
  WriteSelectMode( StringTable.GetString2( -231441007));
  WriteDisplayMode( StringTable.GetString2( -231412829));
  WriteIsDropTarget( StringTable.GetString2( -231441310));
  WriteIsSnapTarget( StringTable.GetString2( -231441331));
  WriteIsTextEditTarget( StringTable.GetString2( -231441320));
  WriteDontMoveChildren( StringTable.GetString2( -231441369));
 }
 protected override void ReadDeletedFlag()
 {
  // The current Del value is passed to eyo along with the name, and the result replaces Del.
  group.Del = abap().eyo( StringTable.GetString2( -231419205), group.Del);
 }
 protected override void WriteDeletedFlag()
 {
  abaq().snw( StringTable.GetString2( -231419205), group.Del);
 }
 public void ReadSelectMode()
 {
  // The Ufe part is handled first, then the value is read with eyv. Casting an int to an enum does
  // not check that the number is a defined member.
  fuq( group.SelectMode.Ufe);
  group.SelectMode.Value = ( SelectModeValue) abap().eyv();
 }
 public void ReadDisplayMode() 
 {
  fuq( group.DisplayMode.Ufe);
  group.DisplayMode.Value = ( DisplayModeValue) abap().eyv();
 }
 public void ReadIsDropTarget() { fuq( group.IsDropTarget); }
 public void ReadIsSnapTarget() { fuq( group.IsSnapTarget);}
 public void ReadIsTextEditTarget() { fuq( group.IsTextEditTarget);}
 public void ReadDontMoveChildren() { fuq( group.DontMoveChildren);}
 /// <summary>
 /// Writes the enum as its int code, mirroring the cast in ReadSelectMode.
 /// </summary>
 public void WriteSelectMode( string name) { fuq( name, group.SelectMode.Ufe, ( int)group.SelectMode.Value); }
 public void WriteDisplayMode( string name) { fuq( name, group.DisplayMode.Ufe, ( int)group.DisplayMode.Value);}
 public void WriteIsDropTarget( string name) { fuq( name, group.IsDropTarget); }
 public void WriteIsSnapTarget( string name) { fuq( name, group.IsSnapTarget);}
 public void WriteIsTextEditTarget( string name) { fuq( name, group.IsTextEditTarget);}
 public void WriteDontMoveChildren( string name) { fuq( name, group.DontMoveChildren);}
}
