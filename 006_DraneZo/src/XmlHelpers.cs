/*
 * Small inlined helpers. One adds namespace b with c to a PdfDocument's brfe member. The other two
 * fetch a style declaration through the tag scope returned by AttributeAccessor.cudz, either
 * without a name or for the name given.
 */
using System.Runtime.CompilerServices;

#nullable disable
internal sealed class XmlHelpers
{
  [MethodImpl(MethodImplOptions.AggressiveInlining)]
  public static void AddXmlNamespace(PdfDocument a, string b, string c)
  {
    a.brfe.AddNamespace(b, c);
  }

  [MethodImpl(MethodImplOptions.AggressiveInlining)]
  public static CssStyleDeclaration GetAttribute(Element6 a)
  {
    return (CssStyleDeclaration) (object) ((ITagScope) (ObjectCast) (object) AttributeAccessor.cudz(a)).__n284e8decb7265d19e9efcd8f();
  }

  [MethodImpl(MethodImplOptions.AggressiveInlining)]
  public static CssStyleDeclaration GetAttribute(Element6 a, string b)
  {
    ObjectCast scope = (ObjectCast) (object) AttributeAccessor.cudz(a);
    return (CssStyleDeclaration) (object) ((ITagScope) scope).__n284e8decb7265d19e9efcd8f(b);
  }
}
