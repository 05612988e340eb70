/// <summary>
/// Exposes two GlyphRangeTable values, an ItemList6 source, a RowTable2 sink and an index through
/// getters only. It reports a name to NamedEntry2 callers.
/// </summary>
internal sealed class MappingDescriptor : NamedEntry2 {
 private GlyphRangeTable primary;
 private GlyphRangeTable secondary;
 private ItemList6 source;
 private RowTable2 sink;
 private int index;
 public GlyphRangeTable GetPrimary() {
  GlyphRangeTable result = primary;
  return result;
 }
 public GlyphRangeTable GetSecondary() {
  GlyphRangeTable result = secondary;
  return result;
 }
 public ItemList6 GetSource() {
  ItemList6 result = source;
  return result;
 }
 public RowTable2 GetSink() {
  RowTable2 result = sink;
  return result;
 }
 internal override string GetName() {
  // The name is fetched from StringDecoder2 by a fixed key on every call rather than stored in a
  // field.
  return StringDecoder2.GetString(1580479536);
 }
 public int GetIndex() {
  int result = index;
  return result;
 }
}
