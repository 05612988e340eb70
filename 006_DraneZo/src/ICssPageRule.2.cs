/*
 * COM-visible, script-exposed interface for the DOM CSSPageRule, with a read-write selectorText
 * and a read-only style declaration.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[Exposed]
[DomName("CSSPageRule")]
[ApiVersion(ApiVersionKind.Version3)]
interface ICssPageRule : ICssRule {
	[DomName("selectorText")]
	string SelectorText { get; set; }
	[DomName("style")]
	ICssStyleDeclaration2 Style { get; }
}
