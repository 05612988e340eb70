/// <summary>
/// Writes one ShapeContext through a PropertyWriter as nested blocks. First come the context's own
/// text, scale, width, height and four style codes, then a block of child texts, then one block per
/// style item with its optional settings and cached shapes. Each block opens with snv and closes
/// with a parameterless snw, and the calls nest in the order __n9ff8581bcbe72cf9463a95f9,
/// WriteChildren, WriteItems, WriteProperties, WriteShapes. Both fields are set once by the
/// constructor and read by every method.
/// </summary>
internal sealed class DocumentWriter: ShapeGeometryBase
{
 private ShapeContext context;
 private PropertyWriter writer;
 public DocumentWriter( ShapeContext shapeContext, PropertyWriter propertyWriter)
 {
  context = shapeContext;
  writer = propertyWriter;
 }
 public override void __n9ff8581bcbe72cf9463a95f9()
 {
  // Opens the outermost block. The parameterless snw at the end of this method closes it, so every
  // value and block written in between belongs to it.
  writer.snv( StringTable.GetString2( -231434739));
  writer.WriteOptional( StringTable.GetString2( -231419173), context.Text());
  writer.snw( StringTable.GetString2( -231394703), context.Scale());
  writer.snw( StringTable.GetString2( -231394748), context.Width());
  writer.snw( StringTable.GetString2( -231394726), context.Height());
  // The four style values are enums cast to int, so their numeric codes are written, not their
  // names.
  writer.snw( StringTable.GetString2( -231394776), ( int)context.Fill());
  writer.snw( StringTable.GetString2( -231394761), ( int)context.Outline());
  writer.snw( StringTable.GetString2( -231394785), ( int)context.Shadow());
  writer.snw( StringTable.GetString2( -231394590), ( int)context.Border());
  // Children are written before items, and both before the closing snw, which fixes the order of
  // blocks in the output.
  WriteChildren();
  WriteItems();
  writer.snw();
 }
 private void WriteChildren()
 {
  // This wrapper is written even when the owner has no children, unlike the settings and shape
  // wrappers, which are skipped when empty.
  writer.snv( StringTable.GetString2( -231414784));
  // Children come from the owner's qfy, not from this context, and only their text is written.
  foreach( ShapeContext child in this.context.Owner().qfy())
  {
   writer.snv( StringTable.GetString2( -231394615));
   writer.WriteOptional( StringTable.GetString2( -231419173), child.Text());
   writer.snw();
  }
  writer.snw();
 }
 private void WriteItems()
 {
  // Items get no enclosing wrapper; each becomes its own block directly inside the outer one.
  foreach( ItemInfo item in this.context.Style())
  {
   writer.snv( StringTable.GetString2( -231394600));
   writer.WriteOptional( StringTable.GetString2( -231419173), item.GetName());
   writer.WriteOptional( StringTable.GetString2( -231394648), item.GetDescription());
   writer.snw( StringTable.GetString2( -231394630),item.GetId());
   // The owner's nck, ncl, ncm and ncn results are merged into one string with a format from the
   // string table and written as a single optional value.
   writer.WriteOptional( StringTable.GetString2( -231373428), string.Format( StringTable.GetString2( -231394675), item.GetOwner().nck(), item.GetOwner().ncl(),
     item.GetOwner().ncm(), item.GetOwner().ncn()));
   WriteProperties( item);
   WriteShapes( item);
   writer.snw();
  }
 }
 private void WriteProperties( ItemInfo item)
 {
  // An empty settings list writes nothing at all, so no empty wrapper block appears.
  if( item.GetSettings().Count == 0)
  {
   return;
  }
  writer.snv( StringTable.GetString2( -231395007));
  foreach( DocumentProperties3 properties in item.GetSettings())
  {
   writer.snv( StringTable.GetString2( -231413240));
   writer.WriteOptional( StringTable.GetString2( -231419173), properties.GetTitle());
   writer.WriteOptional( StringTable.GetString2( -231412614), properties.GetSubject());
   writer.WriteOptional( StringTable.GetString2( -231412947), properties.GetKeywords());
   writer.WriteOptional( StringTable.GetString2( -231412929), properties.GetComments());
   writer.WriteOptional( StringTable.GetString2( -231394990), properties.GetCategory());
   // Level is widened to double and passed with int.MinValue, as a double, as the third argument;
   // the numeric shape values below follow the same pattern.
   writer.snw( StringTable.GetString2( -231394703), ( double)properties.GetLevel(), -2147483648d);
   writer.snw( StringTable.GetString2( -231412740), properties.GetFlag());
   writer.snw();
  }
  writer.snw();
 }
 private void WriteShapes( ItemInfo item)
 {
  // Same empty check as WriteProperties: no cached shapes means no wrapper block.
  if( item.GetCache().Count == 0)
  {
   return;
  }
  writer.snv( StringTable.GetString2( -231395016));
  foreach( ShapeProperties shape in item.GetCache())
  {
   writer.snv( StringTable.GetString2( -231395067));
   writer.WriteOptional( StringTable.GetString2( -231419173), shape.GetName());
   writer.WriteOptional( StringTable.GetString2( -231395051), shape.GetTitle());
   writer.WriteOptional( StringTable.GetString2( -231412614), shape.GetLabel());
   writer.WriteOptional( StringTable.GetString2( -231412643), shape.GetTag());
   writer.snw( StringTable.GetString2( -231412324), ( int)shape.GetFormat());
   writer.snw( StringTable.GetString2( -231420599), shape.GetDepth());
   writer.snw( StringTable.GetString2( -231394846), shape.GetLevel());
   writer.snw( StringTable.GetString2( -231394830), ( double)shape.GetRank(), -2147483648d);
   writer.snw( StringTable.GetString2( -231394877), ( double) shape.GetGroup(), -2147483648d);
   writer.snw( StringTable.GetString2( -231394900), ( double) shape.GetPosition(), -2147483648d);
   writer.snw( StringTable.GetString2( -231456875), shape.GetOrder());
   writer.snw( StringTable.GetString2( -231394881), ( double)shape.GetFlags(), -2147483648d);
   writer.snw( StringTable.GetString2( -231394935), ( double)shape.GetWeight(), -2147483648d);
   writer.WriteOptional( StringTable.GetString2( -231394919), shape.GetText());
   writer.snw();
  }
  writer.snw();
 }
}
