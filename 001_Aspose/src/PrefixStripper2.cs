/// <summary>
/// Drops the first two characters of the path, which throws for shorter paths, inserts a picture,
/// switches the section to acfe and continues.
/// </summary>
internal sealed class PrefixStripper2 : PathResolverBase
{
	public PrefixStripper2(HeaderFooterWriter writer)
	{
		resolverContext = writer;
	}

	public override BreakAction ResolvePath(ref string path)
	{
		path = path.Substring(2);
		resolverContext.InsertPicture();
		resolverContext.currentSection = resolverContext.acfe;
		return BreakAction.Continue;
	}
}
