/*
 * Carries a byte, a name, a type name, a value, a default value and a field-options schema. The
 * class assigns its fields only in the constructor and exposes them through getters with no
 * setters.
 */
using System.Runtime.CompilerServices;

internal sealed class Record2 : IDataRecord
{
	/// <summary>
	/// Stores each argument exactly as given, with no checks, so null values reach the getters
	/// unchanged.
	/// </summary>
	public Record2(byte byteValue, string name, string typeName, object value, object defaultValue, IFieldOptions schema)
	{
		this.byteValue = byteValue;
		this.name = name;
		this.typeName = typeName;
		this.value = value;
		this.defaultValue = defaultValue;
		this.schema = schema;
	}

	[SpecialName]
	public byte GetByte()
	{
		return this.byteValue;
	}

	[SpecialName]
	public string GetName()
	{
		return this.name;
	}

	[SpecialName]
	public string GetTypeName()
	{
		return this.typeName;
	}

	[SpecialName]
	public object GetValue()
	{
		return this.value;
	}

	[SpecialName]
	public object GetDefault()
	{
		return this.defaultValue;
	}

	[SpecialName]
	public IFieldOptions GetSchema()
	{
		return this.schema;
	}

	private byte byteValue;

	private string name;

	private string typeName;

	private object value;

	private object defaultValue;

	private IFieldOptions schema;
}
