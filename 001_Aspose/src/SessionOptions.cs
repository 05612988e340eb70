/*
 * Holds a profile name, a profile mode, a timeout and a 32-bit mask of option bits, with a getter
 * and a setter for each named bit. Each of the two reset methods assigns a profile name, its
 * matching mode and a timeout of 120000, then sets a fixed group of bits. SetProfileName keeps
 * Mode in step whenever one of three known names is assigned. CopyFrom copies all four values.
 */
using System;

internal sealed class SessionOptions
{
	private string profileName;

	internal int TimeoutMs;

	internal ProfileMode Mode;

	internal int Flags;

	internal SessionOptions()
	{
		// A new instance starts with Mode Unset, a null profile name, a timeout of 0 and all flag
		// bits clear.
		Mode = ProfileMode.Unset;
	}

	internal void CopyFrom(SessionOptions other)
	{
		Mode = other.Mode;
		profileName = other.profileName;
		Flags = other.Flags;
		TimeoutMs = other.TimeoutMs;
	}

	/// <summary>
	/// Bits are only ORed in, never cleared, so bits set before the call stay set; starting from a
	/// clear mask, Flags ends as 1349173424.
	/// </summary>
	internal void ResetToDefaults()
	{
		profileName = aze.xjd(-301285240);
		Mode = ProfileMode.Standard;
		TimeoutMs = 120000;
		SetFlag16(value: true);
		SetFlag32(value: true);
		SetFlag128(value: true);
		SetFlag16384(value: true);
		SetFlag32768(value: true);
		SetFlag131072(value: true);
		SetFlag524288(value: true);
		SetFlag2097152(value: true);
		SetFlag4194304(value: true);
		SetFlag268435456(value: true);
		SetFlag1073741824(value: true);
	}

	/// <summary>
	/// Same as ResetToDefaults except bit 1073741824 is not set here, and the profile name and mode differ.
	/// </summary>
	internal void ResetToLegacyDefaults()
	{
		// Starting from a clear mask the bits set here total 275431600. Any bit set earlier,
		// including 1073741824, stays set.
		profileName = aze.xjd(-301285222);
		Mode = ProfileMode.Legacy;
		TimeoutMs = 120000;
		SetFlag16(value: true);
		SetFlag32(value: true);
		SetFlag128(value: true);
		SetFlag16384(value: true);
		SetFlag32768(value: true);
		SetFlag131072(value: true);
		SetFlag524288(value: true);
		SetFlag2097152(value: true);
		SetFlag4194304(value: true);
		SetFlag268435456(value: true);
	}

	private void SetFlag(int flag, bool value)
	{
		// True ORs the bit in, and false ANDs Flags with the bit's complement; every other bit is
		// left unchanged.
		if (value)
		{
			Flags |= flag;
		}
		else
		{
			Flags &= ~flag;
		}
	}

	private bool HasFlag(int flag)
	{
		// Any overlap counts, so a mask of several bits reports true if just one of them is set.
		return (Flags & flag) != 0;
	}

	internal string GetProfileName()
	{
		return profileName;
	}

	internal void SetProfileName(string value)
	{
		profileName = value;
		// Only these three names change Mode; any other name, including null, is stored while Mode
		// keeps its previous value. The Standard and Legacy names are the same ones the reset
		// methods assign.
		if (value == aze.xjd(-301284519))
		{
			Mode = ProfileMode.Strict;
		}
		else if (value == aze.xjd(-301285222))
		{
			Mode = ProfileMode.Legacy;
		}
		else if (value == aze.xjd(-301285240))
		{
			Mode = ProfileMode.Standard;
		}
	}

	/// <summary>
	/// Each IsFlagN and SetFlagN pair reads or writes the single bit of value N through HasFlag and
	/// SetFlag.
	/// </summary>
	internal bool IsFlag1()
	{
		return HasFlag(1);
	}

	internal void SetFlag1(bool value)
	{
		SetFlag(1, value);
	}

	internal bool IsFlag2()
	{
		return HasFlag(2);
	}

	internal void SetFlag2(bool value)
	{
		SetFlag(2, value);
	}

	internal bool IsFlag4()
	{
		return HasFlag(4);
	}

	internal void SetFlag4(bool value)
	{
		SetFlag(4, value);
	}

	internal bool IsFlag8()
	{
		return HasFlag(8);
	}

	internal void SetFlag8(bool value)
	{
		SetFlag(8, value);
	}

	internal bool IsFlag16()
	{
		return HasFlag(16);
	}

	internal void SetFlag16(bool value)
	{
		SetFlag(16, value);
	}

	internal bool IsFlag32()
	{
		return HasFlag(32);
	}

	internal void SetFlag32(bool value)
	{
		SetFlag(32, value);
	}

	internal bool IsFlag64()
	{
		return HasFlag(64);
	}

	internal void SetFlag64(bool value)
	{
		SetFlag(64, value);
	}

	internal bool IsFlag128()
	{
		return HasFlag(128);
	}

	internal void SetFlag128(bool value)
	{
		SetFlag(128, value);
	}

	internal bool IsFlag256()
	{
		return HasFlag(256);
	}

	internal void SetFlag256(bool value)
	{
		SetFlag(256, value);
	}

	internal bool IsFlag512()
	{
		return HasFlag(512);
	}

	internal void SetFlag512(bool value)
	{
		SetFlag(512, value);
	}

	internal bool IsFlag1024()
	{
		return HasFlag(1024);
	}

	internal void SetFlag1024(bool value)
	{
		SetFlag(1024, value);
	}

	internal bool IsFlag2048()
	{
		return HasFlag(2048);
	}

	internal void SetFlag2048(bool value)
	{
		SetFlag(2048, value);
	}

	internal bool IsFlag4096()
	{
		return HasFlag(4096);
	}

	internal void SetFlag4096(bool value)
	{
		SetFlag(4096, value);
	}

	internal bool IsFlag8192()
	{
		return HasFlag(8192);
	}

	internal void SetFlag8192(bool value)
	{
		SetFlag(8192, value);
	}

	internal bool IsFlag16384()
	{
		return HasFlag(16384);
	}

	internal void SetFlag16384(bool value)
	{
		SetFlag(16384, value);
	}

	internal bool IsFlag32768()
	{
		return HasFlag(32768);
	}

	internal void SetFlag32768(bool value)
	{
		SetFlag(32768, value);
	}

	internal bool IsFlag65536()
	{
		return HasFlag(65536);
	}

	internal void SetFlag65536(bool value)
	{
		SetFlag(65536, value);
	}

	internal bool IsFlag131072()
	{
		return HasFlag(131072);
	}

	internal void SetFlag131072(bool value)
	{
		SetFlag(131072, value);
	}

	internal bool IsFlag262144()
	{
		return HasFlag(262144);
	}

	internal void SetFlag262144(bool value)
	{
		SetFlag(262144, value);
	}

	internal bool IsFlag524288()
	{
		return HasFlag(524288);
	}

	internal void SetFlag524288(bool value)
	{
		SetFlag(524288, value);
	}

	internal bool IsFlag1048576()
	{
		return HasFlag(1048576);
	}

	internal void SetFlag1048576(bool value)
	{
		SetFlag(1048576, value);
	}

	internal bool IsFlag2097152()
	{
		return HasFlag(2097152);
	}

	internal void SetFlag2097152(bool value)
	{
		SetFlag(2097152, value);
	}

	internal bool IsFlag4194304()
	{
		return HasFlag(4194304);
	}

	internal void SetFlag4194304(bool value)
	{
		SetFlag(4194304, value);
	}

	/// <summary>
	/// Accessors cover every bit from 1 up to 4194304 and then jump to 268435456, so bits 8388608
	/// through 134217728 and the sign bit can be changed only through Flags directly or CopyFrom.
	/// </summary>
	internal bool IsFlag268435456()
	{
		return HasFlag(268435456);
	}

	internal void SetFlag268435456(bool value)
	{
		SetFlag(268435456, value);
	}

	internal bool IsFlag536870912()
	{
		return HasFlag(536870912);
	}

	internal void SetFlag536870912(bool value)
	{
		SetFlag(536870912, value);
	}

	internal bool IsFlag1073741824()
	{
		return HasFlag(1073741824);
	}

	internal void SetFlag1073741824(bool value)
	{
		SetFlag(1073741824, value);
	}
}
