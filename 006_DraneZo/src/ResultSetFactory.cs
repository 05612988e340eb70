/// <summary>
/// Pairs two FontFile2 values through qef, sizes efao to one FontFormat2 slot, and builds its style
/// factory as a gus from efaq and efar.
/// </summary>
internal sealed class ResultSetFactory : qef<FontFile2>
{
	public ResultSetFactory(FontFile2 first, FontFile2 second)
		: base(first, second)
	{
		efao = new FontFormat2[1];
	}

	protected override IStyleFactory<FontFile2> __n5495fafa3b94283dc1efa739()
	{
		return new gus(efaq, efar);
	}
}
