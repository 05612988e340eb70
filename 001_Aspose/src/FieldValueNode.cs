/*
 * Wraps a reflected field together with a value and an optional owner. It tags itself with kind 18
 * through the base constructor, so AssignFrom can recognise another node of the same kind.
 */
using Aspose.Cells;
using System;
using System.Reflection;

internal sealed class FieldValueNode : IntegerValueBase
{
	private object value;

	private FieldInfo field;

	private IntegerValueBase owner;

	public FieldValueNode(FieldInfo field, object value)
		: this()
	{
		this.SetField(field);
		this.SetValue(value);
	}

	public FieldValueNode(FieldInfo field, object value, IntegerValueBase owner)
		: this(field, value)
	{
		this.SetOwner(owner);
	}

	private FieldValueNode()
		: base(18)
	{
	}

	public object GetValue()
	{
		return value;
	}

	private void SetValue(object value)
	{
		this.value = value;
	}

	public FieldInfo GetField()
	{
		return field;
	}

	private void SetField(FieldInfo field)
	{
		this.field = field;
	}

	public IntegerValueBase GetOwner()
	{
		return owner;
	}

	private void SetOwner(IntegerValueBase owner)
	{
		this.owner = owner;
	}

	/// <summary>
	/// The agxa value is copied before the kind check, so a source of another kind has already
	/// changed it when the exception is thrown; the owner is never taken from the source.
	/// </summary>
	public override VariantBase AssignFrom(VariantBase source)
	{
		agxb(source.agxa());
		if (source.agwz() == 18)
		{
			FieldValueNode node = (FieldValueNode)source;
			SetValue(node.GetValue());
			SetField(node.GetField());
		}
		else
		{
			throw new ArgumentOutOfRangeException();
		}
		return this;
	}

	/// <summary>
	/// Unlike AssignFrom, the clone also takes the owner; the value and field are the same
	/// references, not copies.
	/// </summary>
	public override VariantBase Clone()
	{
		FieldValueNode node = new FieldValueNode();
		node.SetValue(GetValue());
		node.SetField(GetField());
		node.SetOwner(GetOwner());
		node.agxb(agxa());
		return node;
	}
}
