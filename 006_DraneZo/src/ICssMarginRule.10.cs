/*
 * Read-only, script-facing CSS rule registered as CSSMarginRule that exposes a name and its style
 * declaration.
 */
using System.Runtime.InteropServices;

#nullable disable




[ComVisible(true)]
[DomAttribute]
[ApiName("CSSMarginRule")]
[ComponentVersion(AttributeTarget.All)]
internal interface ICssMarginRule : ICSSRule
{
  [ApiName("name")]
  string Name { get; }

  [ApiName("style")]
  ICssStyleDeclaration Style { get; }
}
