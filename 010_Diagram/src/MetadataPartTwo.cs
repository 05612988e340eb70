using Aspose.Diagram;

/// <summary>
/// Hyperlink DataExtensionBE
/// </summary>
sealed class MetadataPartTwo : LabeledRecord
{
    /// <summary>
    /// Initializes a new instance of the <see cref="MetadataPartTwo"/> class.
    /// </summary>
    /// <param name="buffer">buffer object.</param>
    /// <param name="index">index.</param>
    public MetadataPartTwo(byte[] buffer, int index) : base(buffer, index, IXConst.HYPERLINK_DATA_EXTENSION_BE, 16587) { }

    /// <summary>
    /// Initializes a new instance of the <see cref="MetadataPartTwo"/> class.
    /// </summary>
	public MetadataPartTwo() : base(IXConst.HYPERLINK_DATA_EXTENSION_BE, 16587) { }
}
