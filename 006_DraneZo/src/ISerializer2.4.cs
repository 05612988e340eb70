/*
 * Serializes a CSS style sheet, a rule list, a single rule, or an element with its resource
 * context to a TextWriter; each form has an overload that also takes IConfigurable options.
 */
using DraneZo;
using System.IO;


#pragma warning disable 1591

internal interface ISerializer2
{
	void Serialize(CSSStyleSheet sheet, TextWriter writer);
	void Serialize(CSSStyleSheet sheet, TextWriter writer, IConfigurable options);
	void Serialize(CssRuleList rules, TextWriter writer);
	void Serialize(CssRuleList rules, TextWriter writer, IConfigurable options);
	void Serialize(ICssRule rule, TextWriter writer);
	void Serialize(ICssRule rule, TextWriter writer, IConfigurable options);
	void SerializeElement(Element4 element, ResourceContext context, TextWriter writer);
	void SerializeElement(Element4 element, ResourceContext context, TextWriter writer, IConfigurable options);
}

#pragma warning restore 1591
