internal abstract partial class Asn1Collection
{
	private sealed partial class CollectionCursor : AlgorithmInfo, IStreamBase
	{
		private readonly Asn1Collection collection;

		/// <summary>
		/// Cursor index into the owning collection, set to zero when the cursor is created.
		/// </summary>
		private int position;

		public CollectionCursor(Asn1Collection owner)
		{
			collection = owner;
			position = 0;
		}
	}
}
