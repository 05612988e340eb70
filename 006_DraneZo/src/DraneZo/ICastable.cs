/*
 * Collection-like property accessor that can cast itself to a target type, report support and
 * return a value.
 */
namespace DraneZo
{
	internal interface ICastable : ICollectionLike, IPropertyAccessor
	{
		object CastTo<TTarget>();

		bool IsSupported();

		object GetValue();
	}
}
