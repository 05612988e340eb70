/*
 * COM-visible window extension exposing getComputedStyle; both overloads share one script name,
 * and the second adds a string argument.
 */
using System.Runtime.InteropServices;

#nullable disable

[ComVisible(true)]
[DomAttribute]
[Definition]
[ComponentVersion(AttributeTarget.All)]
internal interface IComputedStyleSource : IWindowBase
{
  [ApiName("getComputedStyle")]
  ICssStyleDeclaration GetComputedStyle(Element2 p0);

  [ApiName("getComputedStyle")]
  ICssStyleDeclaration GetComputedStyle(Element2 p0, string p1);
}
