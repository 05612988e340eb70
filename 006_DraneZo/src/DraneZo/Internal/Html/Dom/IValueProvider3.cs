/*
 * Generic GetValue<T> that still returns object, so callers cast the result.
 */
namespace DraneZo.Internal.Html.Dom
{
	internal interface IValueProvider3 : IRoot, IPropertyAccessor
	{
		object GetValue<T>();
	}
}
