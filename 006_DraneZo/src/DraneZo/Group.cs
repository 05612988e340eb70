using System;

namespace DraneZo;

/// <summary>
/// This is a requirement for a transparency groups
/// </summary>
public sealed class Group
{
	/// <summary>
	/// This wraps the page's group dictionary, and every setter writes into it directly.
	/// </summary>
	private readonly INamedValueMap dictionary;

	/// <summary>
	/// Gets or sets a color space
	/// </summary>
	public ColorSpace ColorSpace
	{
		get
		{
			// The entry must be a name object. A missing entry or any other type throws
			// NotSupportedException.
			IStreamObject value = dictionary.GetChild(MessageLookup.GetString(1580271814));
			if (value is INamedValue)
			{
				return ColorSpaceNames.NameToColorSpace(value.ToString());
			}
			throw new NotSupportedException();
		}
		set
		{
			INamedValue name = PdfObjectFactory.CreateName(ColorSpaceNames.ColorSpaceToName(value));
			dictionary.AddChild(MessageLookup.GetString(1580271814), name);
		}
	}

	/// <summary>
	/// Creates new Group object
	/// </summary>
	public Group(Page page)
	{
		// An existing group dictionary is reused unchanged. Only when the page has none is a new
		// one created, attached to the page and given two name entries and a DeviceRGB colour
		// space.
		dictionary = page.EnginePage.GetGroup().ToDictionary();
		if (dictionary == null)
		{
			dictionary = PdfObjectFactory.CreateStreamDictionary(page.EnginePage, null);
			page.EnginePage.GetDictionary().AddChild(MessageLookup.GetString(1581210437), dictionary);
			dictionary.AddChild(MessageLookup.GetString(1580725613), PdfObjectFactory.CreateName(MessageLookup.GetString(1581210437)));
			dictionary.AddChild(MessageLookup.GetString(1580566002), PdfObjectFactory.CreateName(MessageLookup.GetString(1581237539)));
			ColorSpace = DraneZo.ColorSpace.DeviceRGB;
		}
	}

	/// <summary>
	/// Gets value indicating whether page's group is transparency group.
	/// </summary>
	internal bool HasColorSpaceEntry()
	{
		// This is true only when that entry holds a name object. It is false when the entry is
		// absent or has another type.
		return dictionary.GetChild(MessageLookup.GetString(1580566002)) is INamedValue;
	}

	/// <summary>
	/// Gets value indicating whether group of page is isolated.
	/// </summary>
	/// <returns>null if attribute is not defined</returns>
	internal ExtendedBoolean GetIsolated()
	{
		// A missing key gives Undefined, and a present entry is read as a boolean.
		if (dictionary.ContainsKey(MessageLookup.GetString(1580565954)))
		{
			if (!dictionary.GetChild(MessageLookup.GetString(1580565954)).GetFwk().GetKey())
			{
				return ExtendedBoolean.False;
			}
			return ExtendedBoolean.True;
		}
		return ExtendedBoolean.Undefined;
	}

	/// <summary>
	/// Sets group isolated or removes isolated flag.
	/// </summary>
	internal void SetIsolated(ExtendedBoolean value)
	{
		// Undefined removes the entry, so GetIsolated reports Undefined again afterwards.
		if (value == ExtendedBoolean.Undefined)
		{
			dictionary.RemoveChild(MessageLookup.GetString(1580565954));
			return;
		}
		bool value2 = value == ExtendedBoolean.True;
		dictionary.AddChild(MessageLookup.GetString(1580565954), new PdfBoolean(value2));
	}
}
