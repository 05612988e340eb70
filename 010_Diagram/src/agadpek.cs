/*
 * Declares small record types. Each passes a fixed table-string name and numeric code, along with
 * any byte data and offset, to its base record class. There are two constructors: one parses from
 * a byte array at an offset, and one creates an empty record. The file also declares an empty
 * holder class and an exception type with the standard four constructors.
 */
using System;
using System.Runtime.Serialization;

internal sealed class NamedRecord : NamedStringRecord
{
	public NamedRecord(byte[] data, int offset)
		: base(data, offset, StringTable.GetString2(-231418432), 1073741853)
	{
	}

	public NamedRecord()
		: base(StringTable.GetString2(-231418432), 1073741853)
	{
	}
}

internal sealed class TypedRecord : CodedRecord
{
	public TypedRecord(byte[] data, int offset, ShapeSheetLookup lookup)
		: base(data, offset, lookup)
	{
	}

	public TypedRecord(int code, ShapeSheetLookup lookup)
		: base(code, lookup)
	{
	}

	/// <summary>
	/// This record type returns the fixed code 25, whichever constructor was used.
	/// </summary>
	protected override int GetCode2()
	{
		return 25;
	}
}

internal sealed class DefaultStyleRecord : LabeledIntToken
{
	/// <summary>
	/// Passes fixed values, 1, a table-string name and a code, to LabeledIntToken.
	/// </summary>
	public DefaultStyleRecord()
		: base(1, StringTable.GetString2(-231465493), 1073742051)
	{
	}
}

internal sealed class DefaultTextRecord : TextNodeBase
{
	public DefaultTextRecord()
		: base(4, StringTable.GetString2(-231448360), 16580)
	{
	}
}

internal sealed class StubHolder
{
	public StubHolder()
	{
	}
}

internal sealed class LineStyleRecord : NamedStringRecord
{
	public LineStyleRecord(byte[] data, int offset)
		: base(data, offset, StringTable.GetString2(-231465047), 1073741973)
	{
	}

	public LineStyleRecord()
		: base(StringTable.GetString2(-231465047), 1073741973)
	{
	}
}

internal sealed class ShapeRecord : LabeledRecord
{
	public ShapeRecord(byte[] data, int offset)
		: base(data, offset, StringTable.GetString2(-231434150), 16524)
	{
	}

	public ShapeRecord()
		: base(StringTable.GetString2(-231434150), 16524)
	{
	}
}

internal sealed class DiagramFormatException : ReaderException3
{
	public DiagramFormatException()
	{
	}

	public DiagramFormatException(string message)
		: base(message)
	{
	}

	public DiagramFormatException(string message, Exception inner)
		: base(message, inner)
	{
	}

	/// <summary>
	/// Serialization constructor, used when an exception instance is rebuilt from
	/// SerializationInfo.
	/// </summary>
	protected DiagramFormatException(SerializationInfo info, StreamingContext context)
		: base(info, context)
	{
	}
}
