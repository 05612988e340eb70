/*
 * Holds six UintValue settings behind get/set pairs and reports them to IResources consumers as
 * named descriptors. BuildEntries emits all six in fixed order, primary through senary. Each value
 * is paired with a name from StringDecoder2 and is whatever is currently stored, even if it was
 * never set. BuildLinkEntries returns an empty array, so this set adds no link entries.
 */
using System.Collections.Generic;

internal sealed class ParameterSet3 : IResources
{
	public UintValue GetPrimary()
	{
		return this.primary;
	}

	public void SetPrimary(UintValue value)
	{
		this.primary = value;
	}

	public UintValue GetSecondary()
	{
		return this.secondary;
	}

	public void SetSecondary(UintValue value)
	{
		this.secondary = value;
	}

	public UintValue GetTertiary()
	{
		return this.tertiary;
	}

	public void SetTertiary(UintValue value)
	{
		this.tertiary = value;
	}

	public UintValue GetQuaternary()
	{
		return this.quaternary;
	}

	public void SetQuaternary(UintValue value)
	{
		this.quaternary = value;
	}

	public UintValue GetQuinary()
	{
		return this.quinary;
	}

	public void SetQuinary(UintValue value)
	{
		this.quinary = value;
	}

	public UintValue GetSenary()
	{
		return this.senary;
	}

	public void SetSenary(UintValue value)
	{
		this.senary = value;
	}

	public ItemDescriptor2[] BuildEntries()
	{
		List<ItemDescriptor2> list = new List<ItemDescriptor2>();
		// The list is rebuilt on each call, so every array reflects the field values at the moment
		// it is built.
		list.Add(new ItemDescriptor2(StringDecoder2.GetString(1580675013), this.primary));
		list.Add(new ItemDescriptor2(StringDecoder2.GetString(1580675038), this.secondary));
		list.Add(new ItemDescriptor2(StringDecoder2.GetString(1580675027), this.tertiary));
		list.Add(new ItemDescriptor2(StringDecoder2.GetString(1580675044), this.quaternary));
		list.Add(new ItemDescriptor2(StringDecoder2.GetString(1580675065), this.quinary));
		list.Add(new ItemDescriptor2(StringDecoder2.GetString(1580675058), this.senary));
		return list.ToArray();
	}

	public ItemDescriptor4[] BuildLinkEntries()
	{
		// A new zero-length array on every call.
		return new ItemDescriptor4[0];
	}

	private UintValue primary;

	private UintValue secondary;

	private UintValue tertiary;

	private UintValue quaternary;

	private UintValue quinary;

	private UintValue senary;
}
