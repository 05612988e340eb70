/*
 * Abstract record type whose read and write overrides do nothing, leaving decoding to the
 * length-based method that subclasses supply.
 */
using System.IO;

internal abstract class BinaryRecord4 : RecordBase
{
	private int recordOffset;

	private int recordLength;

	private bool isLoaded;

	/// <summary>
	/// Subclasses decode a value from the reader given a length.
	/// </summary>
	protected abstract object __naed9cc902123d8f73f8c726b(BinaryReader reader, int length);

	protected override void ReadFrom(BinaryReader reader)
	{
	}

	protected override void WriteTo(BinaryWriter writer)
	{
	}
}
