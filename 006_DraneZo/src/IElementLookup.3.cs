/*
 * Script-visible lookup that finds an element by its id, published as getElementById.
 */
using System.Runtime.InteropServices;
using System.Security.Permissions;

[ComVisible(true)]
[bdb]
[Config(ElementFlags.Html | ElementFlags.Svg)]
internal interface IElementLookup
{
	[DomName("getElementById")]
	[efo]
	AttributeContext GetElementById(string id);
}
