/*
 * Wraps a page's group dictionary and reads or writes its color space and isolated entries. When
 * the page has no such dictionary, the constructor creates one, puts it into the page's owner, and
 * seeds it with two name entries and DeviceRGB. The properties then work on that same dictionary.
 */
using System;
using DraneZo.Annotations;

namespace DraneZo;

public sealed class Group
{
	private readonly INamedNodeCollection dictionary;

	public ColorSpace ColorSpace
	{
		get
		{
			IDocumentNode node = dictionary.Get(StringTable.bcuv(516368533));
			if (node is INamedItem)
			{
				return ColorSpaceConverter.dono(node.ToString());
			}
			// Only a name entry can be converted to a color space; any other entry throws here.
			throw new NotImplementedException();
		}
		set
		{
			INamedItem name = FontLoader.apqz(ColorSpaceConverter.donn(value));
			dictionary.Set(StringTable.bcuv(516368533), (IDocumentNode)name);
		}
	}

	public Group(Page page)
	{
		dictionary = page.hhjn.__ne8c2fbaffcc3ce4989dce0a5().__nbcab1c17e1201288819a6350();
		if (dictionary == null)
		{
			dictionary = FontLoader.aprg((INodeBase)page.hhjn, null);
			page.hhjn.GetOwner2().Set(StringTable.bcuv(516512212), (IDocumentNode)dictionary);
			dictionary.Set(StringTable.bcuv(516014273), (IDocumentNode)FontLoader.apqz(StringTable.bcuv(516512212)));
			dictionary.Set(StringTable.bcuv(516134080), (IDocumentNode)FontLoader.apqz(StringTable.bcuv(516543766)));
			ColorSpace = ColorSpace.DeviceRGB;
		}
	}

	internal bool IsTransparencyGroup()
	{
		return dictionary.Get(StringTable.bcuv(516134080)) is INamedItem;
	}

	/// <summary>
	/// Three-state result: a missing entry gives Undefined, and otherwise the stored value chooses
	/// between False and True.
	/// </summary>
	internal ExtendedBoolean GetIsolated()
	{
		if (!dictionary.Contains(StringTable.bcuv(516134032)))
		{
			return ExtendedBoolean.Undefined;
		}
		if (!dictionary.Get(StringTable.bcuv(516134032)).GetRoot().GetDescription())
		{
			return ExtendedBoolean.False;
		}
		return ExtendedBoolean.True;
	}

	internal void SetIsolated(ExtendedBoolean isolated)
	{
		// Undefined never writes a PdfBoolean; only True and False are stored as values.
		if (isolated == ExtendedBoolean.Undefined)
		{
			dictionary.__n686f5e18fc2a85a7c781adfd(StringTable.bcuv(516134032));
			return;
		}
		bool value = isolated == ExtendedBoolean.True;
		dictionary.Set(StringTable.bcuv(516134032), (IDocumentNode)new PdfBoolean(value));
	}
}
