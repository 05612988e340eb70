/*
 * Holds six object references in named slots, each with its own getter and setter, and reports
 * them as table entries. GetTablesA builds six PropertyEntry2 records in a fixed order, pairing
 * each slot with a decoded name and casting the slot to INameProvider. GetTablesB always reports
 * no entries. No slot is set at construction, so callers fill them through the setters before
 * asking for the tables.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
internal sealed class FieldSet2 : IGlyphTables
{
	private ObjectReference2 primary;

	private ObjectReference2 secondary;

	private ObjectReference2 tertiary;

	private ObjectReference2 quaternary;

	private ObjectReference2 quinary;

	private ObjectReference2 senary;

	internal ObjectReference2 GetPrimary()
	{
		return primary;
	}

	internal void SetPrimary(ObjectReference2 value)
	{
		primary = value;
	}

	internal ObjectReference2 GetSecondary()
	{
		return secondary;
	}

	internal void SetSecondary(ObjectReference2 value)
	{
		secondary = value;
	}

	internal ObjectReference2 GetTertiary()
	{
		return tertiary;
	}

	internal void SetTertiary(ObjectReference2 value)
	{
		tertiary = value;
	}

	internal ObjectReference2 GetQuaternary()
	{
		return quaternary;
	}

	internal void SetQuaternary(ObjectReference2 value)
	{
		quaternary = value;
	}

	internal ObjectReference2 GetQuinary()
	{
		return quinary;
	}

	internal void SetQuinary(ObjectReference2 value)
	{
		quinary = value;
	}

	internal ObjectReference2 GetSenary()
	{
		return senary;
	}

	internal void SetSenary(ObjectReference2 value)
	{
		senary = value;
	}

	/// <summary>
	/// Each explicit cast throws InvalidCastException if the referenced object does not implement
	/// INameProvider; an unset slot passes through as null.
	/// </summary>
	public PropertyEntry2[] GetTablesA()
	{
		List<PropertyEntry2> list = new List<PropertyEntry2>();
		// Entry order follows slot order, primary through senary, so index 0 is always the primary
		// slot.
		list.Add(new PropertyEntry2(StringDecoder2.DecodeString(1580675013), (INameProvider)primary));
		list.Add(new PropertyEntry2(StringDecoder2.DecodeString(1580675038), (INameProvider)secondary));
		list.Add(new PropertyEntry2(StringDecoder2.DecodeString(1580675027), (INameProvider)tertiary));
		list.Add(new PropertyEntry2(StringDecoder2.DecodeString(1580675044), (INameProvider)quaternary));
		list.Add(new PropertyEntry2(StringDecoder2.DecodeString(1580675065), (INameProvider)quinary));
		list.Add(new PropertyEntry2(StringDecoder2.DecodeString(1580675058), (INameProvider)senary));
		return list.ToArray();
	}

	public ConfigNode2[] GetTablesB()
	{
		return new ConfigNode2[0];
	}
}
