/*
 * CSS string token that keeps its quote character and whether it was marked bad. GetParent reports
 * BadStringToken or StringToken accordingly.
 */
using System;
using System.ComponentModel;
using System.Linq;
using GalnoRas.Editor.HtmlCss.Serialization;

internal sealed class QuotedStringToken : NamedDeclarationBase {
	private readonly QuoteType quoteType;
	private readonly bool isBad;
	internal QuotedStringToken(TextSpan span, bool isBad, string value, QuoteType quoteType) : base(span, value) {
		this.isBad = isBad;
		this.quoteType = quoteType;
	}
	public override CssTokenKind GetParent() {
		if (!(isBad)) {
			return CssTokenKind.StringToken;
		}
		return CssTokenKind.BadStringToken;
	}
	public override string ToString() {
		// QuoteType values are cast straight to char, so each enum value is its own quote
		// character. A name abc with a double-quote type prints as abc wrapped in double quotes.
		return string.Concat((char)quoteType, GetName(), (char)quoteType);
	}
	public string Quote(QuoteType quote) {
		// Undefined enum values are rejected with InvalidEnumArgumentException before any text is
		// built.
		if (!Enum.IsDefined(typeof(QuoteType), quote)) {
			throw new InvalidEnumArgumentException(StringResolver.bsm(-1069125089), (int)quote, typeof(QuoteType));
		}
		return string.Concat((char)quote, GetName(), (char)quote);
	}
}
