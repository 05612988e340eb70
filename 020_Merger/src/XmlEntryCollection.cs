using System.Collections.ObjectModel;
using System.Security;
using System.Text;
using System.Xml;

/// <summary>
/// Represents an ordered list of option entries that can be written as XML.
/// </summary>
internal sealed class XmlEntryCollection: Collection<OptionValues>
{
	/// <summary>
	/// Builds the XML text of all entries.
	/// </summary>
	public string BuildXml ()
	{
		// The result is built as one string, with an opening part added before the per-entry text
		// and a closing part after it.
		var sb = new StringBuilder(ResourceStrings.bap(-1934662996));
		sb.Append(ResourceStrings.bap(-1934663047));

		foreach (var pageSetup in this)
		{
			sb.Append(ResourceStrings.bap(-1934662660));
			// Title, author and description are written only when set, so a null leaves that
			// element out rather than writing it empty.
			if (pageSetup.GetTitle() != null)
			{
				// The text values are XML-escaped, while the number and flag values go through
				// XmlConvert.
				sb.Append(ResourceStrings.bap(-1934662763) + SecurityElement.Escape(pageSetup.GetTitle()) + ResourceStrings.bap(-1934662733));
			}
			// XmlConvert writes the flag in lowercase, as "true" or "false".
			sb.Append(ResourceStrings.bap(-1934662738) + XmlConvert.ToString(pageSetup.GetIsEnabled()) + ResourceStrings.bap(-1934662840));
			if (pageSetup.GetAuthor() != null)
			{
				sb.Append(ResourceStrings.bap(-1934662805) + SecurityElement.Escape(pageSetup.GetAuthor()) + ResourceStrings.bap(-1934662892));
			}
			sb.Append(ResourceStrings.bap(-1934662906) + XmlConvert.ToString(pageSetup.GetOffset()) + ResourceStrings.bap(-1934662856));

			sb.Append(ResourceStrings.bap(-1934663469) + XmlConvert.ToString(pageSetup.GetScale()) + ResourceStrings.bap(-1934663488));

			sb.Append(ResourceStrings.bap(-1934663434) + XmlConvert.ToString(pageSetup.GetLimit()) + ResourceStrings.bap(-1934663447));
			if (pageSetup.GetDescription() != null)
			{
				sb.Append(ResourceStrings.bap(-1934663551) + SecurityElement.Escape(pageSetup.GetDescription()) + ResourceStrings.bap(-1934663498));
			}
			sb.Append(ResourceStrings.bap(-1934663516)); 
			sb.Append(ResourceStrings.bap(-1934663587));
		}
		sb.Append(ResourceStrings.bap(-1934663557));

		return sb.ToString();
	}
}
