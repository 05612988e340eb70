/*
 * Wraps a rendition dictionary, reading its name from the N entry and its type from the S entry.
 * FromDictionary uses that same S entry to choose between MediaRendition and SelectorRendition.
 */
using System;

namespace DraneZo.Annotations;

public class Rendition
{
	internal INamedValueMap renditionDictionary;

	public string Name
	{
		get
		{
			string text = null;
			// Returns null when the dictionary, the N entry or its text form is missing.
			if (renditionDictionary != null && renditionDictionary.ContainsKey("N") && renditionDictionary["N"].GetEpg() != null)
			{
				text = renditionDictionary["N"].GetEpg().ReadToken();
			}
			return text;
		}
		set
		{
			if (renditionDictionary == null)
			{
				// A rendition without a dictionary has nowhere to store the name.
				throw new ArgumentException("Rendition is not initialized.");
			}
			renditionDictionary.AddChild("N", (IStreamObject)new EncodedText2((DocumentContext)renditionDictionary, value));
		}
	}

	public RenditionType RenditionType
	{
		get
		{
			// An S of "MR" gives Media and "SR" gives Selector; any other value, or a missing
			// entry, leaves Undefined.
			RenditionType result = RenditionType.Undefined;
			if (renditionDictionary != null)
			{
				string text = CommonHelpers.GetTextEntry(renditionDictionary, "S");
				if (text != null)
				{
					if (!(text == "MR"))
					{
						if (text == "SR")
						{
							result = RenditionType.Selector;
						}
					}
					else
					{
						result = RenditionType.Media;
					}
				}
			}
			return result;
		}
	}

	internal Rendition(INamedValueMap dictionary)
	{
		renditionDictionary = dictionary;
	}

	internal static Rendition FromDictionary(INamedValueMap dictionary)
	{
		if (dictionary == null)
		{
			return null;
		}
		string text = null;
		// S may be stored as a name or as text; both forms are read into the same string.
		if (dictionary.ContainsKey("S"))
		{
			IStreamObject entry = dictionary.__na9da9eac0c02df734c1add76()["S"];
			if (entry.GetYuv() != null)
			{
				text = entry.GetYuv().GetKey();
			}
			else if (entry.GetEpg() != null)
			{
				text = entry.GetEpg().ReadToken();
			}
		}
		if (text == "MR")
		{
			return new MediaRendition(dictionary);
		}
		if (text == "SR")
		{
			return new SelectorRendition(dictionary);
		}
		// Also reached when S is missing, because text then stays null.
		throw new ArgumentException("Not supported or invalid rendition type: " + text);
	}
}
