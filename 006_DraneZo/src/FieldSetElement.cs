/*
 * Element type registered for scripts under the DOM name HTMLFieldSetElement, taking its behaviour
 * from HtmlElementBase and adding one private context field.
 */
using System.Runtime.InteropServices;

#nullable disable
[ComVisible(true)]
[Exposed]
[DomName("HTMLFieldSetElement")]
[ApiVersion(ApiVersionKind.Level1)]
internal sealed class FieldSetElement : HtmlElementBase
{
  private ElementContext2 context;
}
