/*
 * Dictionary node that exposes selected entries as typed wrappers, each looked up by an encoded
 * key. Most getters build their wrapper through PdfObjectFactory on the first call and keep it in
 * a field, so later calls return the same object. GetStream2 instead reads its entry on every call
 * and returns null when the key is absent.
 */
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
internal sealed class FontResource3 : DictionaryNode, IAttributeMap, INamedValueMap, IStreamObject, DocumentContext, IEnumerable<KeyValuePair<string, IStreamObject>>, IEnumerable
{
	private INamedValueMapEx font;

	private IAttributeMap widths;

	private IAttributeMap alternateWidths;

	private IPageContext fontFile;

	private IAxisRange metrics;

	[SpecialName]
	public INamedValue GetStream2()
	{
		if (ContainsKey(StringDecoder2.GetString(1580725613)))
		{
			return GetChild(StringDecoder2.GetString(1580725613)).GetYuv();
		}
		return null;
	}

	[SpecialName]
	public INamedValueMapEx GetFont()
	{
		// Only this getter checks for the key first. When the entry is missing it returns null and
		// leaves the field unset, so a later call tries again.
		if (ContainsKey(StringDecoder2.GetString(1580565898)) && font == null)
		{
			font = PdfObjectFactory.CreateFontFile(GetChild(StringDecoder2.GetString(1580565898)).GetNamedValueMap());
		}
		return font;
	}

	[SpecialName]
	public IAttributeMap GetWidths()
	{
		// Unlike GetFont, this getter calls GetChild without checking the key. A null result from
		// the factory is not remembered, so the factory runs again on the next call.
		if (widths == null)
		{
			widths = PdfObjectFactory.CreateEmbeddedFile(GetChild(StringDecoder2.GetString(1580565994)).GetNamedValueMap());
		}
		return widths;
	}

	[SpecialName]
	public IAttributeMap GetAlternateWidths()
	{
		if (alternateWidths == null)
		{
			alternateWidths = PdfObjectFactory.CreateEmbeddedFile(GetChild(StringDecoder2.GetString(1580565994)).GetNamedValueMap());
		}
		return alternateWidths;
	}

	[SpecialName]
	public IPageContext GetFontFile()
	{
		if (fontFile == null)
		{
			fontFile = PdfObjectFactory.CreateFormField(GetChild(StringDecoder2.GetString(1580727666)).GetWav());
		}
		return fontFile;
	}

	[SpecialName]
	public IAxisRange GetMetrics()
	{
		if (metrics == null)
		{
			metrics = PdfObjectFactory.CreateRectangle(GetChild(StringDecoder2.GetString(1580666656)).GetSdl());
		}
		return metrics;
	}
}
