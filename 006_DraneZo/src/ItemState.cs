/*
 * Item states with implicit values 0 to 4; Unset is 0, the default value.
 */
using DraneZo;


#pragma warning disable CS1591

internal enum ItemState
{
	Unset,
	Pending,
	Active,
	Completed,
	Removed
}

#pragma warning restore CS1591
