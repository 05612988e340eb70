/// <summary>
/// Maps indices to stored values over one contiguous range. Its start is an int32 at offset 12 and
/// its length a uint16 at offset 16. An index inside the range reads gamg() at index minus start,
/// and any index outside it returns RecordTable7.akts. GetCount reads a separate int32 at offset 8.
/// </summary>
internal sealed class RangeSequence2 : RangeSequence
{
	private int start;
	private int count;
	protected RangeSequence2(BigEndianTable table, ProtocolVersion version) : base(table, 10, version)
	{
		start = gamf.ReadInt32Checked(12);
		count = gamf.ReadUInt16(16);
	}
	public override int GetOffsetAt(int index)
	{
		if (index < start)
		{
			return RecordTable7.akts;
		}
		if (index < start + count)
		{
			// With start 32 and count 3, index 33 reads entry 1.
			return gamg().ReadUInt16(index - start);
		}
		return RecordTable7.akts;
	}
	public override int GetCount()
	{
		return gamf.ReadInt32Checked(8);
	}
	public override ICursor<int> CreateEnumerator()
	{
		return new RangeEnumerator(this);
	}
	internal sealed class RangeSequenceFactory : RangeSequence.ProviderFactoryBase
	{
		protected override CachedValue __n658b16fafea0e8158428062b(BigEndianTable table)
		{
			return new RangeSequence2(table, this.GetTargetObject());
		}
	}
	private sealed class RangeEnumerator : ICursor<int>
	{
		private int position;
		private RangeSequence2 owner;
		public RangeEnumerator(RangeSequence2 owner)
		{
			this.owner = owner;
			position = owner.start;
		}
		public bool MoveNext()
		{
			if (position >= owner.start + owner.count)
			{
				return false;
			}
			return true;
		}
		/// <summary>
		/// Checks and advances in one call, so successive calls yield start through start + count -
		/// 1; MoveNext itself never moves the position.
		/// </summary>
		public int GetCurrent()
		{
			if (!MoveNext())
			{
				throw new System.InvalidOperationException(StringDecoder2.GetString(1580482704));
			}
			int current = position;
			position = current + 1;
			return current;
		}
		public void Reset()
		{
			throw new System.NotSupportedException(StringDecoder2.GetString(1580483407));
		}
	}
}
