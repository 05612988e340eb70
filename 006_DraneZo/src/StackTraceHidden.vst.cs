/*
 * Value key made of a StatusCode2 kind and two integers, with three predefined keys; WithFirst and
 * WithSecond return changed copies because the integer fields are readonly.
 */
using System;
using System.Runtime.InteropServices;

[ComVisible(true)]
[Scope(ElementKind.Window)]
internal partial struct SlotKey : IEquatable<SlotKey>
{
	public static readonly SlotKey KindZero = new SlotKey(StatusCode2.gvbk);

	public static readonly SlotKey KindThree = new SlotKey(StatusCode2.gvbn);

	public static readonly SlotKey KindFive = new SlotKey(StatusCode2.gvbp);

	private readonly int _first;

	private readonly int _second;

	private StatusCode2 _kind;

	private SlotKey(StatusCode2 kind, int first, int second)
	{
		// Assigns every field first, as a struct constructor must before it can call the instance
		// method SetKind.
		this = default(SlotKey);
		SetKind(kind);
		_first = first;
		_second = second;
	}

	public int GetFirst()
	{
		return _first;
	}

	public int GetSecond()
	{
		return _second;
	}

	public StatusCode2 GetKind()
	{
		return _kind;
	}

	private void SetKind(StatusCode2 kind)
	{
		_kind = kind;
	}

	public SlotKey WithFirst(int first)
	{
		return new SlotKey(GetKind(), first, _second);
	}

	public SlotKey WithSecond(int second)
	{
		return new SlotKey(GetKind(), _first, second);
	}

	/// <summary>
	/// Equality and the hash use only the kind, so keys that differ only in first or second compare
	/// equal and share a hash.
	/// </summary>
	public bool Equals(SlotKey other)
	{
		return GetKind() == other.GetKind();
	}

	public override bool Equals(object obj)
	{
		if (obj is SlotKey other)
		{
			return Equals(other);
		}
		return false;
	}

	public override int GetHashCode()
	{
		return (int)GetKind();
	}

	public static bool operator ==(SlotKey left, SlotKey right)
	{
		return left.Equals(right);
	}

	public static bool operator !=(SlotKey left, SlotKey right)
	{
		return !left.Equals(right);
	}
}
