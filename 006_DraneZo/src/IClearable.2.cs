/*
 * Contract for objects whose contents can be cleared.
 */
using DraneZo;


#pragma warning disable 1591

internal interface IClearable
{
	void Clear();
}

#pragma warning restore 1591
