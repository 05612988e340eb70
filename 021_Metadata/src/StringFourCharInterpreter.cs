/*
 * Converts metadata values between a 4-byte array and a 4-character ASCII string, in both
 * directions. Input of any other type or length gives null rather than a converted value.
 */
using System.Text;
using GalnoRas.Metadata.Common;

internal sealed class StringFourCharInterpreter : ValueInterpreter
{
	public override MetadataPropertyType InterpretedValueType
	{
		get
		{
			return MetadataPropertyType.String;
		}
	}

	/// <inheritdoc />
	internal override PropertyValue InterpretValue(PropertyValue value)
	{
		// Only byte arrays of exactly 4 bytes are interpreted; every other case falls through to
		// null.
		if (value.Type == MetadataPropertyType.ByteArray)
		{
			byte[] bytes = (byte[])value.RawValue;
			if (bytes.Length == 4)
			{
				return new PropertyValue(System.Text.Encoding.ASCII.GetString(bytes));
			}
		}

		return null;
	}

	/// <inheritdoc />
	internal override PropertyValue UninterpretValue(PropertyValue value)
	{
		if (value.Type == MetadataPropertyType.String)
		{
			string str = (string)value.RawValue;
			// The length is checked in .NET characters, and Encoding.ASCII writes '?' for any
			// non-ASCII character. For example, "abcd" becomes the 4 bytes 0x61 0x62 0x63 0x64.
			if (str.Length == 4)
			{
				return new PropertyValue(System.Text.Encoding.ASCII.GetBytes(str));
			}
		}

		return null;
	}
}
