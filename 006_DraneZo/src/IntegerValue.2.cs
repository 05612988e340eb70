/*
 * Wraps one int as an ActionTypeBase, exposing it as int, long and double and serializing it
 * together with the inherited byteLength. Equality and hashing use only the stored int, while
 * ordering compares against any ActionTypeBase through its AsInt32.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;

/// <summary>
/// Represents a signed integer value.
/// Serializable.
/// </summary>
[Serializable]
internal sealed class IntegerValue : ActionTypeBase, ISerializable
{
	private int intValue;

	/// <param name="n">value to store</param>
	public IntegerValue(int n) : base(StringTable5.Lookup(-844912100))
	{
		this.intValue = n;
	}

	/// <param name="n">value to store</param>
	/// <param name="size"></param>
	public IntegerValue(int n, int size) : base(StringTable5.Lookup(-844912100), size)
	{
		this.intValue = n;
	}

	/// <summary>
	/// Reads back the int and byteLength under the same two keys that GetObjectData writes; the two
	/// sides must keep using the same lookups, or SerializationInfo.GetValue throws for the missing
	/// name.
	/// </summary>
	public IntegerValue(SerializationInfo info, StreamingContext context) : base(StringTable5.Lookup(-844912100))
	{
		this.intValue = (int)info.GetValue(StringTable5.Lookup(-844755475), typeof(int));
		this.byteLength = (int)info.GetValue(StringTable5.Lookup(-845027185), typeof(int));
	}

    [SpecialName]
    public override string KindName()
    {
        return StringTable5.Lookup(-845022994);
    }

    public int GetInt()
    {
        IntegerValue p = this;
        return p.intValue;
    }

    [SpecialName]
    public override double AsDouble()
    {
        IntegerValue p = this;
        return p.intValue;
    }

    [SpecialName]
    public override int AsInt32()
    {
        IntegerValue p = this;
        return p.GetInt();
    }

    [SpecialName]
    public override long AsInt64()
    {
        IntegerValue p = this;
        return p.intValue;
    }

    /// <summary>
    /// A null argument, or one that is not an ActionTypeBase, throws from the call or the cast;
    /// otherwise the result is always -1, 0 or 1.
    /// </summary>
    public override int CompareTo(object obj)
    {
        int v1 = this.GetInt();
        int v2 = ((ActionTypeBase)obj).AsInt32();

        return (v1 == v2 ? 0 : (v1 < v2 ? -1 : 1));
    }

    public override int GetHashCode()
    {
        IntegerValue p = this;
        return p.intValue;
    }

    /// <summary>
    /// This is stricter than CompareTo: another ActionTypeBase whose AsInt32 is 5 compares as 0
    /// with IntegerValue(5) yet is not equal to it, because only IntegerValue instances can be
    /// equal.
    /// </summary>
    public override bool Equals(object obj)
    {
        if (!(obj is IntegerValue))
        {
            return false;
        }

        IntegerValue p = this;
        return p.intValue == ((IntegerValue)obj).GetInt();
    }

    /// <summary>
    /// The copy is made with the one-argument constructor, so no size is passed to the base.
    /// </summary>
    public override object Clone()
    {
        IntegerValue p = this;
        return new IntegerValue(p.intValue);
	}

	/// <remarks>
	/// Serializable interface implementation.
	/// </remarks>
	public void GetObjectData(SerializationInfo info, StreamingContext context)
	{
		// Serialize own members.
        info.AddValue(StringTable5.Lookup(-844755475), this.intValue, typeof(int));
        info.AddValue(StringTable5.Lookup(-845027185), this.byteLength, typeof(int));
	}

	public override string Describe()
	{
		IntegerValue p = this;
		return p.ToString();
	}

	public override string ToString()
	{
		IntegerValue p = this;
		string str = p.intValue.ToString();
		return str != null ? str : string.Empty;
	}
}
