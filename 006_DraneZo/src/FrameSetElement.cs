/*
 * Scriptable frameset DOM element that sets its display mode when it is created. It exposes the
 * cols and rows attributes as strings that default to empty. Three helpers gather the descendants
 * matched by a tag name into a new list of frames, framesets or plain elements.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;

[ComVisible(true)]
[Scriptable]
[Tag("HTMLFrameSetElement")]
[Scope(ElementKind.Element)]
internal sealed class FrameSetElement : DomElement
{
	internal FrameSetElement(QualifiedName name, DomDocument document)
		: base(name, document)
	{
		Accessors.SetDisplayMode(this, NameList.FrameSet);
	}

	[Tag("cols")]
	public string Cols
	{
		get
		{
			return GetAttribute(Config2.CatalogKeys.CatalogKey051, string.Empty);
		}
		set
		{
			SetAttribute(Config2.CatalogKeys.CatalogKey051, value);
		}
	}

	[Tag("rows")]
	public string Rows
	{
		get
		{
			return GetAttribute(Config2.CatalogKeys.CatalogKey052, string.Empty);
		}
		set
		{
			SetAttribute(Config2.CatalogKeys.CatalogKey052, value);
		}
	}

	internal IList<HTMLFrameElement> GetFrameChildren()
	{
		IList<HTMLFrameElement> frames = new List<HTMLFrameElement>();
		// The foreach casts each match to HTMLFrameElement, so a match of another type throws
		// InvalidCastException.
		foreach (HTMLFrameElement frame in GetElementsByTagName(StringDecoder2.GetString(1580394276)))
		{
			frames.Add(frame);
		}
		return frames;
	}

	internal IList<FrameSetElement> GetFrameSets()
	{
		IList<FrameSetElement> frameSets = new List<FrameSetElement>();
		foreach (FrameSetElement frameSet in GetElementsByTagName(StringDecoder2.GetString(1580393526)))
		{
			frameSets.Add(frameSet);
		}
		return frameSets;
	}

	internal IList<DomElement> GetFrameSetElements()
	{
		// The list is typed as DomElement, but each item still passes through a FrameSetElement
		// cast.
		IList<DomElement> elements = new List<DomElement>();
		foreach (FrameSetElement frameSet in GetElementsByTagName(StringDecoder2.GetString(1580367376)))
		{
			elements.Add(frameSet);
		}
		return elements;
	}
}
