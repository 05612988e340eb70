/*
 * Holds three boolean flags as a value type with field-by-field equality. The flags are set only
 * through the constructor's private setters and are read through the Is methods. Equals and
 * GetHashCode both cover all three flags. ToString picks one of three decoded strings by priority.
 */
using System;

internal partial struct FlagSet3 : IEquatable<FlagSet3>
{
	public static readonly FlagSet3 Default = new FlagSet3(true, false);

	public static readonly FlagSet3 None = new FlagSet3(false, false);

	public static readonly FlagSet3 Alternate = new FlagSet3(false, true);

	private bool firstFlag;

	private bool secondFlag;

	private bool thirdFlag;

	/// <summary>
	/// The parameters come in the order first, third, second, so the middle argument sets
	/// thirdFlag.
	/// </summary>
	public FlagSet3(bool first, bool third, bool second)
	{
		// A struct constructor must assign every field before it calls instance methods, so the
		// struct is zeroed first and then the setters run.
		this = default(FlagSet3);
		SetFirstFlag(first);
		SetThirdFlag(third);
		SetSecondFlag(second);
	}

	internal bool IsFirstFlag()
	{
		return firstFlag;
	}

	private void SetFirstFlag(bool value)
	{
		firstFlag = value;
	}

	internal bool IsSecondFlag()
	{
		return secondFlag;
	}

	private void SetSecondFlag(bool value)
	{
		secondFlag = value;
	}

	internal bool IsThirdFlag()
	{
		return thirdFlag;
	}

	private void SetThirdFlag(bool value)
	{
		thirdFlag = value;
	}

	public bool Equals(FlagSet3 other)
	{
		if (IsFirstFlag() != other.IsFirstFlag())
		{
			return false;
		}
		if (IsSecondFlag() != other.IsSecondFlag())
		{
			return false;
		}
		return IsThirdFlag() == other.IsThirdFlag();
	}

	public override bool Equals(object obj)
	{
		if (!(obj is FlagSet3))
		{
			return false;
		}
		return Equals((FlagSet3)obj);
	}

	public override int GetHashCode()
	{
		bool num = IsFirstFlag();
		// Multiplying by 397 before each XOR makes the position of a flag matter. For example,
		// (true,false,false) hashes to 157609 while (false,true,false) hashes to 397.
		int num2 = num.GetHashCode() * 397;
		num = IsSecondFlag();
		int num3 = (num2 ^ num.GetHashCode()) * 397;
		num = IsThirdFlag();
		return num3 ^ num.GetHashCode();
	}

	public override string ToString()
	{
		// The second flag is never consulted here. The first flag wins over the third, and a set
		// with neither flag gets the last string.
		if (IsFirstFlag())
		{
			return StringDecoder2.GetString(1580450975);
		}
		if (IsThirdFlag())
		{
			return StringDecoder2.GetString(1580450991);
		}
		return StringDecoder2.GetString(1580451007);
	}
}
