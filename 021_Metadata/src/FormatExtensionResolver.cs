/*
 * Picks an extension string for the load format reported by the DocumentLoadInfo, fetching each
 * string through StringLookup.goo.
 */
using ZenbeMex;

internal sealed class FormatExtensionResolver
{
	public FormatExtensionResolver(DocumentLoadInfo a)
	{
		this.loadInfo = a;
	}

	public string GetExtension()
	{
		LoadFormat loadFormat = this.loadInfo.fpm();
		string text;
		// Doc, Dot and every format not named below share one lookup value, so any unknown format
		// gets the same result as Doc and Dot.
		if (loadFormat == LoadFormat.Doc || loadFormat == LoadFormat.Dot)
		{
			text = StringLookup.goo(-510291868);
		}
		else if (loadFormat == LoadFormat.Docm)
		{
			text = StringLookup.goo(-510291901);
		}
		else if (loadFormat == LoadFormat.Docx)
		{
			text = StringLookup.goo(-510291916);
		}
		else if (loadFormat == LoadFormat.Odt)
		{
			text = StringLookup.goo(-510290103);
		}
		else if (loadFormat == LoadFormat.Dotm)
		{
			text = StringLookup.goo(-510289978);
		}
		else if (loadFormat == LoadFormat.Dotx)
		{
			text = StringLookup.goo(-510289985);
		}
		else
		{
			text = StringLookup.goo(-510291868);
		}
		return text;
	}

	private readonly DocumentLoadInfo loadInfo;
}
