/*
 * Holds a float in a value wrapper with type code 19 that can take its value from wrappers of
 * other numeric kinds. CompositeNode is an abstract CSS node that keeps a list of child elements
 * and writes them one after another with newline or space separators.
 */
using System;
using System.IO;

internal sealed class FloatValue : ValueWrapper
{
	private float value;
	public FloatValue() : base(19)
	{

	}
	public float Value() => this.value;
	public void Value(float newValue) => this.value = newValue;
	[global::System.Runtime.CompilerServices.SpecialName]
	public override object GetValue5() => this.Value();
	[global::System.Runtime.CompilerServices.SpecialName]
	public override void SetValue2(object newValue) => this.Value(Convert.ToSingle(newValue));
	/// <summary>
	/// The copy carries both the number and the value type.
	/// </summary>
	public override ValueWrapper Clone()
	{
		FloatValue copy = new FloatValue();
		copy.Value(this.value);
		copy.SetValueType(this.GetValueType());
		return copy;
	}
	/// <summary>
	/// Copies the value type of other onto this wrapper first, then converts other's value to float
	/// according to its type code and returns this same instance. Integer and double sources can
	/// lose precision: a long of 16777217 becomes 16777216. An unknown type code throws
	/// ArgumentOutOfRangeException after the value type has already been replaced.
	/// </summary>
	public override ValueWrapper Merge(ValueWrapper other)
	{
		this.SetValueType(other.GetValueType());
		switch (other.GetTypeCode())
		{
			case 19:
			{
				this.Value(((FloatValue)other).Value());
				break;
			}

			case 10:
			{
				this.Value((float)((ByteValue)other).GetByteValue());
				break;
			}

			case 25:
			{
				this.Value((float)((ShortValue)other).Value());
				break;
			}

			case 1:
			{
				this.Value((float)((IntValue)other).GetValue2());
				break;
			}

			case 26:
			{
				this.Value((float)((LongValue)other).GetLongValue());
				break;
			}

			case 3:
			{
				this.Value((float)((SByteValue)other).Value());
				break;
			}

			case 17:
			{
				this.Value((float)((UShortValue)other).GetValue3());
				break;
			}

			case 23:
			{
				this.Value((float)((UnsignedValue)other).GetValue4());
				break;
			}

			case 9:
			{
				this.Value((float)((ULongValue)other).GetUnsignedValue());
				break;
			}

			case 20:
			{
				this.Value((float)((DoubleValue)other).GetNumber());
				break;
			}

			case 13:
			{
				this.Value(Convert.ToSingle(((EnumPropertyValue)other).GetEnumValue()));
				break;
			}

			case 8:
			{
				this.Value((float)((ObjectValue)other).GetStoredValue());
				break;
			}

			default:
			{
				throw new ArgumentOutOfRangeException();
			}
		}

		return this;
	}
}
internal abstract class CompositeNode : ChainNodeBase, IVisitable, CssItem, Element2, IStringSerializable, System.IEquatable<CssItem>
{
	public abstract bool Equals(CssItem other);
	public abstract string Serialize(ISerializationOptions options);
	public abstract void SerializeTo(ISerializationOptions options, TextWriter writer);
	private readonly System.Collections.Generic.List<Element2> children = new System.Collections.Generic.List<Element2>();
	protected CompositeNode()
	{

	}
	public System.Collections.Generic.List<Element2> Children() => this.children;
	/// <summary>
	/// Writes each child followed by a separator, a newline when pretty printing and a space
	/// otherwise, and the last child gets one too. At least one child must be present, because the
	/// final write reads index Count - 1.
	/// </summary>
	protected void WriteChildren(ISerializationOptions options, TextWriter writer)
	{
		for (int index = 0; index < this.Children().Count - 1; index++)
		{
			((IStringSerializable)this.Children()[index]).SerializeTo(options, writer);
			if (options.IsPrettyPrint())
			{
				writer.WriteLine();
			}
			else
			{
				writer.Write(' ');
			}
		}

		((IStringSerializable)this.Children()[this.Children().Count - 1]).SerializeTo(options, writer);
		if (options.IsPrettyPrint())
		{
			writer.WriteLine();
			return;
		}

		writer.Write(' ');
	}
}
