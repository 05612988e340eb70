/*
 * Drops the text's first character, emits and commits the pending font run, emits an empty run
 * when no text remains, and switches the writer to section acfe.
 */
using Aspose.Cells;
internal sealed class PrefixStripper : PathResolverBase
{
	public PrefixStripper(HeaderFooterWriter writer)
	{
		resolverContext = writer;
	}

	public override BreakAction ResolvePath(ref string text)
	{
		text = text.Substring(1);
		resolverContext.EmitFontRun();
		resolverContext.Commit();
		if (text.Length < 1)
		{
			resolverContext.acfl = string.Empty;
			resolverContext.EmitFontRun();
		}
		resolverContext.currentSection = resolverContext.acfe;
		return BreakAction.Continue;
	}
}
