/// <summary>
/// Decides whether the cmap check may be skipped by looking at the length of the array reached
/// through CmapFont. A length of zero reports a failure and returns false, and a length of one
/// returns true. A greater length returns true only if FindCmapTable finds a First-type table.
/// Otherwise it reports a failure and returns false. Both reports go through Context.fllg with the
/// same key string and differ in their message and their final flag (false, then true).
/// </summary>
internal class FontEncodingValidator : SymbolicFontCmapHandler
{
	protected override bool ShouldSkipCmap()
	{
		int num = CmapFont.__ndb064bcc0e5abdf50b6df8d6().eddd().dryl().Length;
		if (num == 0)
		{
			string text = string.Format(StringDecoder2.GetString(1581145311), Context.flle.__nbb4e4400fd47125570dfa427().__n5c62e47334614764bac0b47c());
			Context.fllg.__nd6f52228beca0a50d98c7ffd(StringDecoder2.GetString(1580487510), efpe, Context.flle.__nbb4e4400fd47125570dfa427().__n36ed031f86baed71a7a0b0b7(), Context.fllf, text, false);
			return false;
		}
		if (num == 1)
		{
			return true;
		}
		var val = FindCmapTable(CmapFont, DraneZo.PdfASymbolicFontEncodingStrategy.QueueItem.CMapEncodingTableType.First);
		if (val != null)
		{
			return true;
		}
		string text2 = string.Format(StringDecoder2.GetString(1581145257), Context.flle.__nbb4e4400fd47125570dfa427().__n5c62e47334614764bac0b47c());
		Context.fllg.__nd6f52228beca0a50d98c7ffd(StringDecoder2.GetString(1580487510), efpe, Context.flle.__nbb4e4400fd47125570dfa427().__n36ed031f86baed71a7a0b0b7(), Context.fllf, text2, true);
		return false;
	}
}
