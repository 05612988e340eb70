/// <summary>
/// Record whose format is defined by a template string.
/// </summary>
internal sealed class BinaryChunk : FormattedRecord
{

	/// <summary>
	/// Initializes a new instance of the <see cref="BinaryChunk"/> class.
	/// </summary>
	/// <param name="buffer">The buffer.</param>
	/// <param name="position">The position.</param>
	/// <param name="reader">The reader.</param>
	public BinaryChunk(byte[] buffer, int position, ShapeTextResolver reader)
        : base(buffer, position, reader)
	{
	}

	/// <summary>
	/// Returns the format template of this record.
	/// </summary>
	/// <returns>The format template of this record.</returns>
    protected override string GetFormatTemplate()
	{
		return StringTable.GetString2(-231373264);
	}
}
