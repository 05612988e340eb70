/*
 * A parse rule that accepts a run of amba-class characters weighing at least 4 by Escaper.cjaa. It
 * attaches the scanned text's owner to a parse scope, and Emit passes the collected owners on to
 * abfa.gzbf.
 */
using System.Collections.Generic;
using System.Linq;

internal sealed class SymbolRuleHandler : ParseRuleBase
{
	/// <summary>
	/// A first scope whose egaj() is a ResultFactory2 blocks the match outright. Otherwise the
	/// run's weight plus the selection's gvfx() must reach 4, and TextScanner2.cadn must then
	/// report false.
	/// </summary>
	public override bool IsMatch(IDocumentContext2 context)
	{
		ParseScope scope = context.GetFirstNode();
		if (scope != null && scope.egaj() is ResultFactory2)
		{
			return false;
		}
		using CharReader reader = context.GetStyleSheet().ahkn(false);
		CharSpan2 span = TextScanner2.cadr(reader, CharClassifier.amba);
		if (Escaper.cjaa(reader.ahki().gvjc(span)) + context.GetSelection().gvfx() >= 4)
		{
			return !TextScanner2.cadn(reader);
		}
		return false;
	}

	/// <summary>
	/// Attaches the text from the reader's current position to the node found from the selection's
	/// gvfx() value, and always reports gvfp.
	/// </summary>
	public override ParseResult Parse(IDocumentContext2 context)
	{
		using CharReader reader = context.GetStyleSheet().ahkn();
		OwnerRef owner = reader.ahki().gvjc(reader.ahkj());
		context.FindNode(context.__n05009fecca57b221dc6547e3().egby(context.GetSelection().gvfx())).egas(owner);
		return ParseResult.gvfp;
	}

	public override ParseResult TryParse(ParseScope scope, IDocumentContext2 context)
	{
		using CharReader reader = context.GetStyleSheet().ahkn();
		// When cadn holds, the rest of the text is attached without checking the run's weight.
		if (TextScanner2.cadn(reader))
		{
			scope.egas(reader.ahki().gvjc(reader.ahkj()));
			return ParseResult.gvfp;
		}
		int start = reader.ahkj();
		CharSpan2 span = TextScanner2.cadr(reader, CharClassifier.amba);
		// A run weighing under 4 rewinds the reader to start before failing, so a later rule sees
		// unconsumed input.
		if (Escaper.cjaa(reader.ahki().gvjc(span)) < 4)
		{
			reader.__n892d2d02e0b002f0b9e8c022(start);
			return ParseResult.gvfn;
		}
		scope.egas(reader.ahki().gvjc(start));
		return ParseResult.gvfp;
	}

	public override void Emit(ParseScope scope, IDocumentContext2 context)
	{
		global::System.Collections.Generic.ICollection<OwnerRef> collection = scope.egat();
		// With no collected owners nothing is emitted. Otherwise they are merged into one OwnerRef
		// by gvjb and passed with the scope's egaj() value.
		if (collection.Count != 0)
		{
			OwnerRef owner = OwnerRef.gvjb(global::System.Linq.Enumerable.ToArray(collection));
			zem fontState = scope.egaj();
			abfa.gzbf(context, abfa.gzau, owner, fontState);
		}
	}
}
