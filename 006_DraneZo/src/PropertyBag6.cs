/*
 * Holds a mode, an offset, a length, a border descriptor and two optional number holders behind
 * plain getters and setters. GetTablesA turns the current values into property entries for display
 * or export. GetTablesB always contributes an empty second table. The setters do no checking, so
 * whatever a caller stores is what the tables report.
 */
using System.Collections.Generic;

internal sealed class PropertyBag6 : IGlyphTables
{
	private grm mode;

	private NumericValue offset;

	private NumericValue length;

	private BorderSide descriptor;

	private NumberHolder primary;

	private NumberHolder secondary;

	/// <summary>
	/// The defaults are mode 3 and zero for offset and length. The descriptor and both number
	/// holders stay null until they are set.
	/// </summary>
	public PropertyBag6()
	{
		mode = (grm)3;
		offset = new NumericValue(0L);
		length = new NumericValue(0L);
	}

	internal BorderSide GetDescriptor()
	{
		return descriptor;
	}

	internal void SetDescriptor(BorderSide A_0)
	{
		descriptor = A_0;
	}

	internal grm GetMode()
	{
		return mode;
	}

	internal void SetMode(grm A_0)
	{
		mode = A_0;
	}

	internal NumericValue GetOffset()
	{
		return offset;
	}

	internal void SetOffset(NumericValue A_0)
	{
		offset = A_0;
	}

	internal NumericValue GetLength()
	{
		return length;
	}

	internal void SetLength(NumericValue A_0)
	{
		length = A_0;
	}

	internal NumberHolder GetPrimary()
	{
		return primary;
	}

	internal void SetPrimary(NumberHolder A_0)
	{
		primary = A_0;
	}

	internal NumberHolder GetSecondary()
	{
		return secondary;
	}

	internal void SetSecondary(NumberHolder A_0)
	{
		secondary = A_0;
	}

	/// <summary>
	/// Always emits four entries in a fixed order: descriptor, mode, offset and length. Each entry
	/// has an empty first field and the same trailing string.
	/// </summary>
	public PropertyEntry2[] GetTablesA()
	{
		List<PropertyEntry2> list = new List<PropertyEntry2>();
		list.Add(new PropertyEntry2(string.Empty, StringDecoder2.GetString(1580274958), BorderSideConverter.ToName(descriptor), StringDecoder2.GetString(1580272275)));
		list.Add(new PropertyEntry2(string.Empty, StringDecoder2.GetString(1580274947), ModeConverter7.ToName(mode), StringDecoder2.GetString(1580272275)));
		list.Add(new PropertyEntry2(string.Empty, StringDecoder2.GetString(1580348735), offset.__nb2dfcad3ec918b60dc5f01c8(), StringDecoder2.GetString(1580272275)));
		list.Add(new PropertyEntry2(string.Empty, StringDecoder2.GetString(1580608630), length.__nb2dfcad3ec918b60dc5f01c8(), StringDecoder2.GetString(1580272275)));
		// The two holders are optional, so the result has 4, 5 or 6 entries. For example, with
		// only the primary set it has 5.
		if (primary != null)
		{
			list.Add(new PropertyEntry2(string.Empty, StringDecoder2.GetString(1580455552), primary.__nb2dfcad3ec918b60dc5f01c8(), StringDecoder2.GetString(1580272275)));
		}
		if (secondary != null)
		{
			list.Add(new PropertyEntry2(string.Empty, StringDecoder2.GetString(1580455579), secondary.__nb2dfcad3ec918b60dc5f01c8(), StringDecoder2.GetString(1580272275)));
		}
		return list.ToArray();
	}

	/// <summary>
	/// Always an empty array, never null.
	/// </summary>
	public ConfigNode2[] GetTablesB()
	{
		return new ConfigNode2[0];
	}
}
