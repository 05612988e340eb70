/*
 * Wraps a string so that it hashes like that string. It compares equal to another StringKey or to
 * a plain string with the same text.
 */
using System;

internal sealed class StringKey
{
	private string value;

	public StringKey(string value)
	{
		this.value = value;
	}

	public override int GetHashCode()
	{
		return value.GetHashCode();
	}

	public override bool Equals(object other)
	{
		return other is StringKey ? value.Equals(((StringKey)other).value) : value.Equals((string)other);
	}

	public override string ToString()
	{
		return value;
	}
}
