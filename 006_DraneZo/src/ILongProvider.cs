/*
 * Value provider that can also return its value as a long.
 */
#pragma warning disable CS1591
internal interface ILongProvider : IValueProvider
{
	long GetLongValue();
}
#pragma warning restore CS1591
