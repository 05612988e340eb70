/*
 * Holds a host, an item dictionary, a culture and a localizer that are read and replaced
 * independently. The host can be attached only while none is set.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.CompilerServices;
internal sealed class ResourceContext2
{
	private System.Collections.Generic.Dictionary<AttributeKey2, object> items = new System.Collections.Generic.Dictionary<AttributeKey2, object>();

	private ColorValue4 host;

	private CultureInfo culture;

	private ContainerRef localizer;

	private string name = string.Empty;

	public ResourceContext2(ColorValue4 value)
	{
		AttachHost(value);
	}

	public void AttachHost(ColorValue4 value)
	{
		// The constructor already attaches one, so a later call throws unless the constructor was
		// given null.
		if (host != null)
		{
			throw new InvalidOperationException(StringTable5.Lookup(-843823816));
		}
		host = value;
	}

	public ColorValue4 Host()
	{
		return host;
	}

	/// <summary>
	/// Returns the stored dictionary itself, so changes a caller makes show up in GetItem.
	/// </summary>
	public Dictionary<AttributeKey2, object> Items()
	{
		return items;
	}

	/// <summary>
	/// Gives null both for a missing key and for a key stored with a null value.
	/// </summary>
	public object GetItem(AttributeKey2 key)
	{
		if (!items.ContainsKey(key))
		{
			return null;
		}
		return items[key];
	}

	public void SetItems(Dictionary<AttributeKey2, object> value)
	{
		// Null becomes a new empty dictionary, so Items never returns null.
		if (value != null)
		{
			items = value;
		}
		else
		{
			items = new Dictionary<AttributeKey2, object>();
		}
	}

	public void ResetItems()
	{
		SetItems(null);
	}

	public void SetCulture(CultureInfo value)
	{
		culture = value;
	}

	public CultureInfo Culture()
	{
		return culture;
	}

	public void SetLocalizer(ContainerRef value)
	{
		localizer = value;
	}

	public void ResetLocalizer()
	{
		SetLocalizer(null);
	}

	public ContainerRef Localizer()
	{
		return localizer;
	}

	private void SetName(string value)
	{
		name = value;
	}

	private string GetName()
	{
		return name;
	}
}
