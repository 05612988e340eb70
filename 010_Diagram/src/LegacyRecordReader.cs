using Aspose.Diagram;

/// <summary>
/// Pattern entry record.
/// </summary>
sealed class LegacyRecordReader : LabeledRecord
{
    /// <summary>Initializes a new instance of the <see cref="LegacyRecordReader"/> class.</summary>
    /// <param name="buffer">buffer object.</param>
    /// <param name="index">index.</param>
    public LegacyRecordReader(byte[] buffer, int index) : base(buffer, index, IXConst.PATTERN_ENTRY,  16615) { }

    /// <summary>
    /// Initializes a new instance of the <see cref="LegacyRecordReader"/> class.
    /// </summary>
	public LegacyRecordReader() : base(IXConst.PATTERN_ENTRY, 16615) { }
}
