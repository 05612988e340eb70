/*
 * A render node that finds markup starts through HtmlLexer and lets the markup rule it reads scan
 * the context.
 */
using System.Diagnostics.CodeAnalysis;

internal sealed class TypeLookupHandler : RenderNode
{
	public override bool IsNewLine(ParseContext2 context)
	{
		return HtmlLexer.IsMarkupStart(context);
	}
	public override StatusKey ScanNewLine(ParseContext2 context)
	{
		HtmlLexer.HtmlMarkupRule rule = HtmlLexer.ReadMarkup(context);
		if (rule == null)
		{
			// When no markup rule is read, the result is StatusKey.Empty.
			return StatusKey.Empty;
		}
		return rule.Read(context);
	}
}
