/*
 * Script-visible menu element with a write-only Compact flag, stored as an element attribute under
 * a catalog key.
 */
using DraneZo;
using System.Runtime.InteropServices;

[ComVisible(true)]
[Scriptable]
[Tag("HTMLMenuElement")]
[Scope((ElementKind) 1)]
internal sealed class
#nullable disable
CompactMenuElement : DomElement
{
  [Tag("compact")]
  public bool Compact
  {
    set => this.SetAttribute(Config2.CatalogKeys.CatalogKey043, value);
  }
}
