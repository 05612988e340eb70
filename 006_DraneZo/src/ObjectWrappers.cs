/*
 * Wraps font-like objects in mapping adapters. The INodeRange overloads first resolve a CMap,
 * using the Primary type for WrapGfo and Secondary for WrapDoh. ResolveCMap reads a name or stream
 * from the wrapper's parent and then from the parent's Wav value. It loads a named map from the
 * factory or builds one from the decoded stream, and returns null if neither is found.
 */
using System;

internal static class ObjectWrappers
{
	public static CharacterMapAdapter WrapGfo(FontBase a)
	{
		return new CharacterMapAdapter(a);
	}
	public static CharacterMapAdapter WrapGfo(INodeRange a)
	{
		// When resolution finds nothing, the adapter is constructed with null.
		return new CharacterMapAdapter((FontBase)(object)ResolveCMap(a, RuleSetBase.Builder2.Primary));
	}
	public static CharacterMapper2 WrapDoh(ChartHost a)
	{
		return new CharacterMapper2(a);
	}
	public static CharacterMapper2 WrapDoh(INodeRange a)
	{
		return new CharacterMapper2((ChartHost)(object)ResolveCMap(a, RuleSetBase.Builder2.Secondary));
	}
	public static CharacterMapper2 WrapBhm(ChartHost a)
	{
		// WrapBhm returns a CharacterConverter typed as CharacterMapper2.
		return new CharacterConverter(a);
	}
	private static RuleSetBase ResolveCMap(INodeRange action, RuleSetBase.Builder2 type)
	{
		PdfFontWrapper a = action as PdfFontWrapper;
		// Anything that is not a PdfFontWrapper with a parent resolves to null.
		if (a == null || a.GetParent() == null)
		{
			return null;
		}
		// Lookup order is the parent's Yuv name, then the parent's Abma stream, then the Wav
		// value's Yuv name, then its Abma stream. Wav is consulted only when the parent has no
		// Abma.
		if (a.GetParent().HasYuv())
		{
			return FromName(a.GetParent().GetYuv().GetName(), type);
		}
		PdfStream uri = null;
		if (a.GetParent().HasAbma())
		{
			uri = a.GetParent().GetAbma();
		}
		else
		{
			if (a.GetParent().HasWav() && a.GetParent().GetWav().Value().HasYuv())
			{
				return FromName(a.GetParent().GetWav().Value().GetYuv().GetName(), type);
			}
			else if (a.GetParent().HasWav() && a.GetParent().GetWav().Value().HasAbma())
			{
				uri = a.GetParent().GetWav().Value().GetAbma();
			}
		}
		if (uri == null)
		{
			return null;
		}
		// The using block disposes the object from the first GetDecodedData call once Create has
		// returned.
		using (uri.GetDecodedData())
		{
			return CMapFactory.Create(type, uri.GetDecodedData().GetStream());
		}
	}
	private static RuleSetBase FromName(string uri, RuleSetBase.Builder2 type)
	{
		// Unknown names fall back to a default map of the requested type rather than null.
		if (CMapFactory.Instance().Contains(uri))
		{
			return CMapFactory.Instance().Get(uri, type);
		}
		else
		{
			return CMapFactory.Create(type);
		}
	}
}
