using System;

/// <summary>
/// Labelled record with a fixed record type.
/// </summary>
internal sealed class DeviceStatusRecord : LabeledRecord
{
	/// <summary>
	/// Record constructor
	/// </summary>
	/// <param name="data">Base data array</param>
	/// <param name="offset">Offset in Base Data Array</param>
	public DeviceStatusRecord(byte[] data, int offset)
		: base(data, offset, StringTable.GetString2(-231421759), 0x40F9)
	{
	}
	/// <summary>
	/// Constructor for an empty record.
	/// </summary>
	public DeviceStatusRecord()
		: base(StringTable.GetString2(-231421759), 0x40F9)
	{
	}

    /// <summary>
    /// Get record flags.
    /// </summary>
    /// <returns>Record flags.</returns>
    protected override byte GetRecordFlags()
    {
        // This record always reports the same flag byte, whichever constructor created it, so
        // records parsed from data and empty ones serialize with identical flags.
        return 0x7B;
    }
}
