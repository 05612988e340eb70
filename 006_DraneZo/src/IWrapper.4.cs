/*
 * Wraps any object and returns PropertyFlags for it.
 */
#pragma warning disable CS1591
internal interface IWrapper
{
	PropertyFlags Wrap(object value);
}
#pragma warning restore CS1591
