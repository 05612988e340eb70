/*
 * Sets a property on an object, given the object and a string.
 */
namespace DraneZo
{
	internal interface IPropertySetter
	{
		void SetProperty(object p0, string p1);
	}
}
