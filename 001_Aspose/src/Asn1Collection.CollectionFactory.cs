internal abstract partial class Asn1Collection
{
	internal sealed class CollectionFactory : ValueAdapter
	{
		/// <summary>
		/// The single shared instance; the private constructor keeps other code from creating more.
		/// </summary>
		internal static readonly ValueAdapter Factory = new CollectionFactory();

		private CollectionFactory()
			: base(typeof(Asn1Collection), 16)
		{
		}
	}
}
