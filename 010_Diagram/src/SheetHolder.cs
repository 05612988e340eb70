/// <summary>
/// Owns a component collection and a named-item cache, both created with the object, and passes
/// itself to a visitor through VisitAmr.
/// </summary>
internal sealed class SheetHolder
{
 private ComponentCollection components  = new ComponentCollection();
 private NamedItemCollection5 cache  = new NamedItemCollection5();
 public SheetHolder()
 {
 }
 public /* getter */ ComponentCollection GetSheet()
 {
  return components;
 }

 public /* getter */ NamedItemCollection5 GetCache()
 {
  return cache;
 }


 public void Accept( ContentVisitor visitor)
 {
  visitor.VisitAmr( this);
 }
}
