/*
 * Holds one control's settings as plain fields, with on/off options packed into the bits of
 * flagBits and read or changed only through HasFlag and SetFlag.
 */
using System.IO.Compression;
using System.Xml.XPath;
using System.Runtime.CompilerServices;

internal class ControlData
{
	internal int flagBits;

	internal bool isLocked;

	internal int foreColor;

	internal int backColor;

	internal byte lineStyle;

	internal int topMargin;

	internal byte fillStyle;

	internal byte shadowStyle;

	internal int bottomMargin;

	internal int extraValue;

	internal byte[] dataBytes;

	internal byte[] extraBytes;

	internal int versionInfo;

	internal char accelerator;

	internal string caption;

	internal byte reservedByte1;

	internal byte reservedByte2;

	internal byte reservedByte3;

	internal ControlData()
	{
		// 27 is binary 11011, so flags 0, 1, 3 and 4 start set, and HasFlag returns true for them
		// until SetFlag clears them.
		this.flagBits = 27;
		this.topMargin = unchecked((int)0x80000006u);
		this.foreColor = unchecked((int)0x80000012u);
		this.backColor = unchecked((int)0x8000000Fu);
		this.accelerator = '\0';
		this.versionInfo = 458753;
		this.isLocked = false;
	}

	internal bool HasFlag(air flag)
	{
		// C# keeps only the low five bits of an int shift count, so a flag value of 32 tests the
		// same bit as 0.
		int num = 1 << (int)flag;
		return (this.flagBits & num) != 0;
	}

	internal void SetFlag(air flag, bool value)
	{
		int num = 1 << (int)flag;
		if (value)
		{
			this.flagBits |= num;
		}
		else
		{
			this.flagBits &= ~num;
		}
	}
}
