/*
 * Four size steps, Small 0 through ExtraLarge 3, in ascending declaration order.
 */
using DraneZo;


#pragma warning disable CS1591

internal enum Size
{
	Small,
	Medium,
	Large,
	ExtraLarge
}

#pragma warning restore CS1591
