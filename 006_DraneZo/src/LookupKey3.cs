/*
 * Value-type key wrapping an integer that Create takes from a static counter, with each key's name
 * kept in a static dictionary that ToString reads. Equality and hashing use only the integer, so
 * two keys made with the same name still differ. The static key fields call Create in textual
 * order when the type initializes.
 */
using System;
using System.Collections.Generic;

using System.IO;
using System.ComponentModel.Design;


internal readonly struct LookupKey3 : IEquatable<LookupKey3>
{
	public bool Equals(LookupKey3 other)
	{
		return this._value == other._value;
	}

	public override bool Equals(object obj)
	{
		if (obj == null)
		{
			return false;
		}
		if (obj is LookupKey3)
		{
			return this.Equals((LookupKey3)obj);
		}
		return false;
	}

	public override int GetHashCode()
	{
		return this._value;
	}

	public static bool operator ==(LookupKey3 lookupKey, LookupKey3 lookupKey2)
	{
		return lookupKey.Equals(lookupKey2);
	}

	public static bool operator !=(LookupKey3 lookupKey, LookupKey3 lookupKey2)
	{
		return !lookupKey.Equals(lookupKey2);
	}

	private string GetFieldTypeName()
	{
		// The default struct value holds 0, which Create never assigns, so calling ToString on it
		// throws KeyNotFoundException.
		return LookupKey3._stringMap[this];
	}

	public override string ToString()
	{
		return this.GetFieldTypeName();
	}

	private LookupKey3(int value)
	{
		this._value = value;
	}

	public static LookupKey3 Create(string name)
	{
		// Static initializers run in textual order, so the map is created lazily here. _counter
		// has no initializer and is zero by default when the first key is made.
		if (LookupKey3._stringMap == null)
		{
			LookupKey3._stringMap = new Dictionary<LookupKey3, string>();
		}
		int next = LookupKey3._counter + 1;
		LookupKey3._counter = next;
		LookupKey3 key = new LookupKey3(next);
		LookupKey3._stringMap.Add(key, name);
		return key;
	}

	/// <summary>
	/// Counting up from zero, Text gets 1, Date 2, Number 3, Integer 4, Boolean 5, SixthKey 6 and
	/// GUID 7.
	/// </summary>
	public static readonly LookupKey3 Text = LookupKey3.Create("text");

	public static readonly LookupKey3 Date = LookupKey3.Create("date");

	public static readonly LookupKey3 Number = LookupKey3.Create("number");

	public static readonly LookupKey3 Integer = LookupKey3.Create("integer");

	public static readonly LookupKey3 Boolean = LookupKey3.Create("boolean");

	/// <summary>
	/// Has the same name as Boolean but compares unequal to it, and ToString returns the same text
	/// for both.
	/// </summary>
	public static readonly LookupKey3 SixthKey = LookupKey3.Create("boolean");

	public static readonly LookupKey3 GUID = LookupKey3.Create("guid");

	private static int _counter;

	private readonly int _value;

	private static Dictionary<LookupKey3, string> _stringMap;
}
