internal sealed partial class ScopedNode2 : TypedElement
{
	/// <summary>
	/// Reads entries as signed bytes from Table, so stored bytes 0x80 to 0xFF come back as -128 to
	/// -1; the nested factory builds nodes over a big-endian table with its source.
	/// </summary>
	public int ResolveIndex(int index)
	{
		return Table.ReadSignedByte(index);
	}

	public int GetCurrentCount()
	{
		return GetCount();
	}

	internal sealed partial class ScopedNodeFactory : ByteAccessBase
	{
		public static ScopedNode2.ScopedNodeFactory Create9(SortableKey key, ByteStreamWriter2 writer)
		{
			return new ScopedNode2.ScopedNodeFactory(key, writer);
		}

		protected override CachedValue CreateValue(BigEndianTable table)
		{
			return new ScopedNode2(GetSource(), table);
		}
	}
}
