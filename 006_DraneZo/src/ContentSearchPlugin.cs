/*
 * Reports a frame for a field-set element when at least one matched content item yields no frames
 * from a fresh ContentScanner, unless the field set also has matching child nodes that all carry
 * text. GetItems selects elements from a document by a table string, runs GetFrames on each and
 * wraps every returned frame in a ParameterBinding tied to this plugin.
 */
using System.Collections.Generic;
using System.Linq;

internal sealed class ContentSearchPlugin : ContentProvider, IContentSource, IFrameProvider
{
	public ContentSearchPlugin()
		: base(StringTable2.ezih(936872950), StringTable2.ezih(936878058))
	{
		buzg(StringTable2.ezih(936872844));
		dzze(new string[1] { StringTable2.ezih(936878026) });
	}

	public IList<IMetadataProvider> GetFrames(HtmlElementBase element, bool flag)
	{
		FieldSetElement fieldSet = null;
		List<IMetadataProvider> list = new List<IMetadataProvider>();
		// Any element that is not a FieldSetElement gets an empty list.
		fieldSet = element as FieldSetElement;
		if (fieldSet != null)
		{
			foreach (ContentItem item in fieldSet.__ne28ccbd0a39e4c6596c8df83(string.Join(StringTable2.ezih(936665246), koj.cyqk)))
			{
				// Each item is scanned by a new ContentScanner; only an item that produces no
				// frames leads to the text check below.
				if (!new ContentScanner().GetFrames((HtmlElementBase)(object)item, dzzf()).Any())
				{
					NodeList types = fieldSet.dufb(StringTable2.ezih(936872815));
					// The item is skipped only when matching nodes exist and none has empty text;
					// with no matching nodes, or with one empty, a frame is added.
					if (types.Any() && !types.Any((ContainerElement node) => string.IsNullOrEmpty(node.TextContent)))
					{
						continue;
					}
					list.Add(ResultFactory.feqk(flag, new ContentContext2(fieldSet), buzh()));
					// Stopping here gives each field set at most one frame.
					break;
				}
			}
		}
		return list;
	}

	internal override IList<ParameterBinding> GetItems(ContentDocument document)
	{
		List<ParameterBinding> list = new List<ParameterBinding>();
		NodeList scripts = document.aoay(StringTable2.ezih(936878026));
		foreach (HtmlElementBase element in scripts.Select((ContainerElement node) => node as HtmlElementBase))
		{
			foreach (IMetadataProvider item in GetFrames(element, dzzf()))
			{
				list.Add(new ParameterBinding(this, item));
			}
		}
		return list;
	}
}
