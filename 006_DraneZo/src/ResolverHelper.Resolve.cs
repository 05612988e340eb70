internal static partial class ResolverHelper
{
	public static object ResolveObject(ElementBase5 a)
	{
		object result = null;

		// A null element resolves to a null object instead of throwing.
		if (a != null)
		{
			// The element must implement IValueHolder3, or the cast throws.
			result = ((IValueHolder3)a).GetValue();
		}
		return result;
	}

	public static ResolvedValue ResolveValue(ElementBase5 element)
	{
		object item = ResolveObject(element);
		return ResolveValue(item);
	}
}
