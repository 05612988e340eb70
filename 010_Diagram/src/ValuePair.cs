/// <summary>
/// An immutable unsigned/signed 16-bit pair, read from an EndianReader and written through abdn,
/// both First then Second.
/// </summary>
internal sealed class ValuePair
{
	internal readonly ushort First;

	internal readonly short Second;

	internal ValuePair(ushort first, short second)
	{
		First = first;
		Second = second;
	}

	internal ValuePair(EndianReader reader)
	{
		First = reader.ReadUShort();
		Second = reader.ReadShort();
	}

	internal void WriteTo(BlockWriter2 writer)
	{
		writer.abdn((int)First);
		writer.abdn((int)Second);
	}
}
