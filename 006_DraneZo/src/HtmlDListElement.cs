/*
 * Defines a script- and COM-visible DOM element whose write-only Compact property stores its value
 * under a catalog attribute key.
 */
using System.Runtime.InteropServices;

[TagAttribute("HTMLDListElement")]
[ScriptableAttribute]
[ScopeAttribute((ElementKind)1)]
[ComVisible(true)]
internal sealed class HtmlDListElement : DomElement
{
	[TagAttribute("compact")]
	public bool Compact
	{
		set
		{
			SetAttribute(Config2.CatalogKeys.CatalogKey043, value);
		}
	}
}
