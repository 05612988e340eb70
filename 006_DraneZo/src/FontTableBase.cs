/// <summary>
/// Holds a font table's sources, glyphs, resources, options, priority, two entry flags and logger
/// in public fields, which the getters read back. One constructor takes these values directly and
/// wraps the single name in a one-item list. The other derives them from CSS values: it sets
/// HasDefaultEntry when entries contains CssValues.czi.aytp, sets HasOtherEntry for any other item,
/// and picks mdm.SmallCaps only when logger is aymn. An empty entries list leaves both flags false.
/// </summary>
internal abstract class FontTableBase : IDocumentContext3
{
	public ResultList2 Sources;

	public GlyphTable Glyphs;

	public qls Resources;

	public CharMap2 Options;

	public int Priority;

	public bool HasDefaultEntry;

	public bool HasOtherEntry;

	public mdm Logger;

	protected FontTableBase(string name, int priority, qls resources, CharMap2 options, mdm logger, GlyphTable glyphs, bool hasDefaultEntry, bool hasOtherEntry)
	{
		Sources = new ResultList2(new CssValue[1] { gvv.bxql(name) });
		Priority = priority;
		Resources = resources;
		Options = options;
		Logger = logger;
		Glyphs = glyphs;
		HasDefaultEntry = hasDefaultEntry;
		HasOtherEntry = hasOtherEntry;
	}

	protected FontTableBase(ResultList2 sources, CssValue glyphs, CssValue resources, CssValue options, int priority, ResultList2 entries, CssValue logger)
	{
		Sources = sources;
		Glyphs = njq.dons(glyphs);
		Resources = daw.azts(resources);
		Options = yyq.gkqm(options);
		Priority = priority;
		foreach (CssValue item in entries)
		{
			if (item == (CssValue)CssValues.czi.aytp)
			{
				HasDefaultEntry = true;
			}
			else
			{
				HasOtherEntry = true;
			}
		}
		Logger = (logger == (CssValue)CssValues.czi.aymn) ? mdm.SmallCaps : mdm.Normal;
	}

	public qls GetResources()
	{
		return Resources;
	}

	public CharMap2 GetOptions()
	{
		return Options;
	}

	public int GetPriority()
	{
		return Priority;
	}

	public mdm GetLogger()
	{
		return Logger;
	}
}
