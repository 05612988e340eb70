using System;


internal sealed class BlankRecord : RecordBase
{
	/// <summary>
	/// Constructor
	/// </summary>
	public BlankRecord() : base(2)
	{
	}

	public override String FormatText(params String[] options)
	{
		return StringTable.GetString2(-231453475);
	}

	/// <summary>
	/// Returns the raw data for this record.
	/// </summary>
	public override byte[] SerializeBytes()
	{
		byte[] retValue = new byte[GetLength()];
		// Tag 0x61 followed by one zero byte.
		retValue[0] = 0x61;
		retValue[1] = 0;

		return retValue;
	}
}
