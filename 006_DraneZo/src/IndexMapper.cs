internal sealed partial class IndexMapper : TypedElement
{
	internal sealed partial class WrapperFactory : ByteAccessBase
	{
		/// <summary>
		/// Static factory that wraps the key and the writer in a new WrapperFactory.
		/// </summary>
		public static WrapperFactory Create14(SortableKey key, ByteStreamWriter2 writer)
		{
			return new WrapperFactory(key, writer);
		}

		/// <summary>
		/// Builds an IndexMapper over this factory's source and the given table.
		/// </summary>
		protected override CachedValue __n658b16fafea0e8158428062b(BigEndianTable table)
		{
			return new IndexMapper(GetSource(), table);
		}
	}

	public int GetMappedIndex(int index)
	{
		return gamf.ReadShort(index);
	}

	public int GetHalfCount()
	{
		// Integer division truncates, so 7 gives 3.
		return gami() / 2;
	}
}
