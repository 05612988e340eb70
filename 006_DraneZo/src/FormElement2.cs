/*
 * Exposes a form element to script through Tag attributes: a collection of its elements, the count
 * of that collection, and string properties that read and write element attributes. Elements is
 * built anew on every read, from a filter over the fixed elementKeys list, and Length reads
 * through it, so each Length read also builds a fresh collection. Each getter passes GetAttribute
 * a second argument next to its key: an empty string for most, and a StringDecoder2 string for
 * acceptCharset and enctype.
 */
using System;
using System.Runtime.InteropServices;

[ComVisible(true)]
[Scriptable]
[Tag("HTMLFormElement")]
[Scope(ElementKind.Window)]
internal sealed class FormElement2 : DomElement, IElementHost
{
	/// <summary>
	/// Static, so every form shares one key list, and each new ElementFilter3 receives this same
	/// array.
	/// </summary>
	private static volatile NullableText[] elementKeys = new NullableText[]
	{
		Config2.ActionKeys.ActionKey093,
		Config2.ActionKeys.ActionKey103,
		Config2.ActionKeys.ActionKey099,
		Config2.ActionKeys.ActionKey100,
		Config2.ActionKeys.ActionKey094,
		Config2.ActionKeys.ActionKey098,
		Config2.ActionKeys.ActionKey092,
		Config2.ActionKeys.ActionKey072
	};

	/// <summary>
	/// Elements will contain all elements .
	/// </summary>
	/// <returns>  </returns>
	[Tag("elements")]
	public HtmlCollection Elements
	{
		get
		{
			// A new ItemList10 is created on each access, so two reads give two different
			// collection objects.
			return new ItemList10(this, new ElementFilter3(elementKeys));
		}
	}

	/// <summary>
	/// Return the number of elements.
	/// </summary>
	/// <returns>  </returns>
	[Tag("length")]
	public int Length
	{
		get
		{
			// Counting builds the whole filtered collection first and then reads its Length.
			return Elements.Length;
		}
	}

	/// <summary>
	/// Name specifier.
	/// </summary>
	/// <returns>  </returns>
	[Tag("name")]
	public string Name
	{
		get
		{
			// Getter and setter use the same key, so a value set here is what a later get looks
			// up.
			return GetAttribute(Config2.CatalogKeys.CatalogKey009, string.Empty);
		}
		set
		{
			SetAttribute(Config2.CatalogKeys.CatalogKey009, value);
		}
	}

	[Tag("acceptCharset")]
	public string AcceptCharset
	{
		get
		{
			// Unlike Name, the second argument here is a StringDecoder2 string rather than empty.
			return GetAttribute(Config2.CatalogKeys.CatalogKey036, StringDecoder2.GetString(1580367369));
		}
		set
		{
			SetAttribute(Config2.CatalogKeys.CatalogKey036, value);
		}
	}

	[Tag("action")]
	public string Action
	{
		get
		{
			return GetAttribute(Config2.CatalogKeys.CatalogKey037, string.Empty);
		}
		set
		{
			SetAttribute(Config2.CatalogKeys.CatalogKey037, value);
		}
	}

	[Tag("enctype")]
	public string Enctype
	{
		get
		{
			// Enctype also passes a StringDecoder2 string as GetAttribute's second argument.
			return GetAttribute(Config2.CatalogKeys.CatalogKey038, StringDecoder2.GetString(1580367114));
		}
		set
		{
			SetAttribute(Config2.CatalogKeys.CatalogKey038, value);
		}
	}

	[Tag("method")]
	public string Method
	{
		get
		{
			return GetAttribute(Config2.CatalogKeys.CatalogKey039, string.Empty);
		}
		set
		{
			SetAttribute(Config2.CatalogKeys.CatalogKey039, value);
		}
	}

	[Tag("target")]
	public string Target
	{
		get
		{
			return GetAttribute(Config2.CatalogKeys.CatalogKey025, string.Empty);
		}
		set
		{
			SetAttribute(Config2.CatalogKeys.CatalogKey025, value);
		}
	}

	[Tag("submit")]
	public void Submit()
	{
	}

	[Tag("reset")]
	public void Reset5()
	{
	}
}
