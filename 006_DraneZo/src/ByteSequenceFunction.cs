/// <summary>
/// Appends every entry of the static ByteSequence to the function, each narrowed to a byte, then
/// lets the base class write it; the two attribute pairs come from the string table.
/// </summary>
internal sealed class ByteSequenceFunction : FunctionObject
{
	internal static readonly int[] ByteSequence;

	public override void WriteTo(AttributeWriter writer)
	{
		for (int i = 0; i < ByteSequence.Length; i++)
		{
			AppendByte((byte)ByteSequence[i]);
		}

		base.WriteTo(writer);
	}

	internal override void WriteAttributes(AttributeWriter writer)
	{
		writer.WriteAttribute(StringTable5.Lookup(-845089386), StringTable5.Lookup(-845089248));
		writer.WriteAttribute(StringTable5.Lookup(-845089637), StringTable5.Lookup(-844731475));
	}
}
