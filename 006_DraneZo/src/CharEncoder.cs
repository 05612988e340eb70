/*
 * Holds a major/minor version pair and a SerializerBase target, and turns a single char into bytes
 * according to that version. Version 3.4 converts the char through code page 1250. Every other
 * version returns the char's raw 16-bit value. The virtual hooks do nothing or return null here,
 * so any real behaviour comes from subclasses.
 */
using System;
using System.Runtime.CompilerServices;
using System.Text;

internal class CharEncoder
{
	private ushort majorVersion;

	private ushort minorVersion;

	private SerializerBase target;

	public CharEncoder(SerializerBase conv)
	{
		target = conv;
	}

	public CharEncoder(ushort majorVersion, ushort minorVersion, SerializerBase conv)
		: this(conv)
	{
		this.majorVersion = majorVersion;
		this.minorVersion = minorVersion;
	}

	internal SerializerBase GetTarget()
	{
		return target;
	}

	public ushort GetMajorVersion()
	{
		return majorVersion;
	}

	public void SetMajorVersion(ushort val)
	{
		majorVersion = val;
	}

	public ushort GetMinorVersion()
	{
		return minorVersion;
	}

	public void SetMinorVersion(ushort val)
	{
		minorVersion = val;
	}

	internal virtual void AttachReader(ReaderAdapter operand)
	{
	}

	internal virtual void OnSegmentEnd(BinaryPacker operand)
	{
	}

	internal virtual void OnSizeChanged(ushort hashCodeHigh, ushort hashCodeLow)
	{
	}

	internal virtual SymbolMap BuildSymbolMap(PackedTable selectors)
	{
		return null;
	}

	/// <summary>
	/// Returns false only for version 3.4, the same case in which EncodeChar goes through the code
	/// page instead of the raw 16-bit value.
	/// </summary>
	internal bool RequiresFallbackEncoding()
	{
		if (majorVersion == 3 && minorVersion == 4)
		{
			return false;
		}
		return true;
	}

	internal byte[] EncodeChar(char data)
	{
		if (majorVersion == 3 && minorVersion == 4)
		{
			// GetEncoding can find code-page encodings only once this provider is registered.
			Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
			Encoding encoding = Encoding.GetEncoding("1250");
			return Encoding.Convert(Encoding.Unicode, encoding, Encoding.Unicode.GetBytes(new char[1] { data }));
		}
		// For example, 'A' becomes the two bytes of 0x0041 in machine byte order, which is 41 00
		// on little-endian hosts.
		return BitConverter.GetBytes((short)data);
	}

	public virtual int MeasureChar(char symbol)
	{
		return 0;
	}
}
