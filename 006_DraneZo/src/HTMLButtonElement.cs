/*
 * Exposes an HTML button element to scripts by mapping each tagged property onto a stored
 * attribute, which is looked up by a catalog key.
 */
using System;
using System.Runtime.InteropServices;

[ComVisible(true)]
[Scriptable]
[Tag("HTMLButtonElement")]
[Scope(ElementKind.Html)]
internal sealed class ButtonElement : DomElement
{
	private FormElement2 form;
	[Tag("accessKey")]
	public string AccessKey
	{
		get
		{
			// A missing attribute reads as an empty string, not null.
			return GetAttribute(Config2.CatalogKeys.CatalogKey013, string.Empty);
		}
		set
		{
			SetAttribute(Config2.CatalogKeys.CatalogKey013, value);
		}
	}
	[Tag("disabled")]
	public bool Disabled
	{
		get
		{
			// Presence of the attribute alone makes this true, whatever its value is. The setter
			// passes a nullable bool to ApplyAttribute.
			return Accessors.HasAttributeNode(this, Config2.CatalogKeys.CatalogKey042);
		}
		set
		{
			Accessors.ApplyAttribute(this, Config2.CatalogKeys.CatalogKey042, new bool?(value));
		}
	}
	[Tag("name")]
	public string Name
	{
		get
		{
			return GetAttribute(Config2.CatalogKeys.CatalogKey009, string.Empty);
		}
		set
		{
			SetAttribute(Config2.CatalogKeys.CatalogKey009, value);
		}
	}
	[Tag("tabIndex")]
	public int TabIndex
	{
		// This property has only a setter, so scripts can write it but cannot read it through this
		// class.
		set
		{
			SetAttribute(Config2.CatalogKeys.CatalogKey012, value);
		}
	}
	[Tag("type")]
	public string Type
	{
		get
		{
			return GetAttribute(Config2.CatalogKeys.CatalogKey041, string.Empty);
		}
		set
		{
			SetAttribute(Config2.CatalogKeys.CatalogKey041, value);
		}
	}
	[Tag("value")]
	public string Value
	{
		get
		{
			return GetAttribute(Config2.CatalogKeys.CatalogKey040, string.Empty);
		}
		set
		{
			SetAttribute(Config2.CatalogKeys.CatalogKey040, value);
		}
	}
}
internal sealed class ButtonStatics
{
	internal static void DoNothing()
	{
	}
}
