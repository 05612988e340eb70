internal sealed partial class ZeroValueProvider : RangeSequence
{
	/// <summary>
	/// Behaves as an empty sequence: every index gives NotFound, the count is 0 and no cursor is
	/// created.
	/// </summary>
	public override int GetOffsetAt(int index)
	{
		return RecordTable7.NotFound;
	}

	public override int GetCount()
	{
		return 0;
	}

	public override ICursor<int> CreateEnumerator()
	{
		return null;
	}

	internal sealed class ProviderFactory : RangeSequence.ProviderFactoryBase
	{
		/// <summary>
		/// Each call builds a new provider for the given table and the factory's target object.
		/// </summary>
		protected override CachedValue CreateValue(BigEndianTable table)
		{
			return new ZeroValueProvider(table, this.GetTargetObject());
		}
	}
}
