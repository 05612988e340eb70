/*
 * Scans one run of text at the reader's current character: a run of the same '*', '_' or '~'
 * marker, or otherwise plain text. The run is merged into the last child operation when that one
 * ends where the run began, or else added as a new operation.
 */
using System.Linq;

internal sealed class EmphasisInlineParser : InlineParser
{
	public override bool IsValidText(IResourceProvider2 provider)
	{
		return !CharClassifier.ambb(provider.GetImageSource().ahkm());
	}

	public override xwa FilterCharacters(IResourceProvider2 provider)
	{
		CharReader reader = provider.GetImageSource();
		int start = reader.ahkj();
		CharSpan2 span = default(CharSpan2);
		char c = reader.ahkm();
		if (c == '*' || c == '_' || c == '~')
		{
			span = TextScanner2.cadq(reader, new char[1] { c });
		}
		else
		{
			span = TextScanner2.cads(reader);
		}
		ns lastOperation = ((IOutlineTree)provider).GetChildren().LastOrDefault() as ns;
		// Merging only when the last child's fsau value equals the position read before scanning
		// keeps adjacent runs in one operation.
		if (lastOperation != null && lastOperation.__n845e6e628998c971bdc7d787().fsau() == start)
		{
			lastOperation.afsq(span.fsav());
		}
		else
		{
			provider.SetSource((OperationBase)provider.__n05009fecca57b221dc6547e3().egcy(provider.GetFontSource(), span));
		}
		return xwa.gbbx;
	}
}
