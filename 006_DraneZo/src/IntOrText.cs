/*
 * Holds an integer with optional display text, and the implicit conversion from int leaves the
 * text null. Equality and hashing use only the number, so values with the same number but
 * different text compare equal. ToString prefers the text and falls back to the number.
 */
using System;

internal struct IntOrText : IEquatable<IntOrText>
{
	private readonly int number;

	private readonly string text;

	public IntOrText(int number, string text)
	{
		this.number = number;
		this.text = text;
	}

	public static implicit operator IntOrText(int value)
	{
		return new IntOrText(value, null);
	}

	public static bool operator ==(IntOrText left, IntOrText right)
	{
		return left.Equals(right);
	}

	public static bool operator !=(IntOrText left, IntOrText right)
	{
		return !left.Equals(right);
	}

	internal int GetValue()
	{
		return number;
	}

	internal string GetText()
	{
		return text;
	}

	public override string ToString()
	{
		string result = text;
		if (result == null)
		{
			int value = number;
			result = value.ToString();
		}

		return result;
	}

	public bool Equals(IntOrText other)
	{
		return number == other.number;
	}

	public override bool Equals(object obj)
	{
		if (obj == null)
		{
			return false;
		}

		// A boxed IntOrText unboxes here, while any other type yields an empty Nullable and false.
		Nullable<IntOrText> other = obj as Nullable<IntOrText>;
		if (!other.HasValue)
		{
			return false;
		}

		return Equals(other.Value);
	}

	public override int GetHashCode()
	{
		return number;
	}
}
