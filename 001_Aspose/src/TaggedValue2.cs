/*
 * Pairs a short tag with a value whose shape the tag fixes: tag 0 carries null, tags 1 and 3 a
 * 20-byte array, and tag 2 a ConfigDefaults. The constructor rejects mismatches and throws on
 * unknown tags, so reads and WriteTo cast without checks. WriteTo writes the tag through
 * BinaryHelper3 and then the raw bytes, nothing, or the ConfigDefaults as UCS-2LE.
 */
using System;
using System.IO;

internal sealed class TaggedValue2
{
	private readonly short tag;

	private readonly object value;

	public TaggedValue2(short type, object value)
	{
		if (!IsValid(type, value))
		{
			throw new ArgumentException("data does not match length", "data");
		}
		tag = type;
		this.value = value;
	}

	public short GetTag()
	{
		return tag;
	}

	public object GetValue()
	{
		return value;
	}

	/// <summary>
	/// Both byte accessors cast the value unchecked, so tag 2 throws InvalidCastException and tag 0
	/// passes null to ArrayCopier.acrp.
	/// </summary>
	public byte[] GetRawBytes()
	{
		return ArrayCopier.acrp((byte[])value);
	}

	public byte[] GetRawBytesCopy()
	{
		return ArrayCopier.acrp((byte[])value);
	}

	public ConfigDefaults GetStructuredValue()
	{
		EnsureType(2);
		return (ConfigDefaults)value;
	}

	public void WriteTo(Stream stream)
	{
		BinaryHelper3.bhlu(tag, stream);
		switch (tag)
		{
		case 3:
		case 1:
		{
			byte[] buf = (byte[])value;
			stream.Write(buf, 0, buf.Length);
			break;
		}
		case 0:
			break;
		case 2:
			BinaryHelper3.bhlv(((ConfigDefaults)value).ToBytesOf("UCS-2LE"), stream);
			break;
		default:
			throw new ShortCodeException(80);
		}
	}

	private void EnsureType(short expectedType)
	{
		if (tag != expectedType || !IsValid(expectedType, value))
		{
			throw new InvalidOperationException("Not a " + exj.aust(expectedType));
		}
	}

	private static bool IsValid(short type, object data)
	{
		switch (type)
		{
		case 0:
			return data == null;
		case 1:
		case 3:
			return HasDigestLength(data);
		case 2:
			return data is ConfigDefaults;
		default:
			throw new ArgumentException("unknown signature type", "type");
		}
	}

	private static bool HasDigestLength(object data)
	{
		return data is byte[] && ((byte[])data).Length == 20;
	}
}
