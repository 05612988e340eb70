/*
 * Writes documents, CSS rule lists, single rules and DOM elements as text to a TextWriter. Each
 * form has an overload that also takes an IPageState.
 */
using System.IO;

internal interface IDocumentWriter3
{
	void Render(obh document, TextWriter writer);

	void Render(obh document, TextWriter writer, IPageState state);

	void Render(CSSRuleList rules, TextWriter writer);

	void Render(CSSRuleList rules, TextWriter writer, IPageState state);

	void Render(ICssRule rule, TextWriter writer);

	void Render(ICssRule rule, TextWriter writer, IPageState state);

	/// <summary>
	/// Element rendering also takes erd options, placed before the writer.
	/// </summary>
	void RenderDocument(DomElement element, erd options, TextWriter writer);

	void RenderDocument(DomElement element, erd options, TextWriter writer, IPageState state);
}
