/*
 * Adds a generic typed getter, an attached flag and a type name to IPropertyAccessor.
 */
using DraneZo.Tagged;

internal interface IFormattedValueAccessor : IPropertyAccessor, IAccessor
{
	object GetValueAs<T_c>();
	bool IsAttached();
	string GetTypeName();
}
