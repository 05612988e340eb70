/*
 * Generic value provider; SpecialName sets the special-name metadata flag on GetValue.
 */
using DraneZo;
using System.Runtime.CompilerServices;


#pragma warning disable 1591

internal interface IValueProvider<T> : IObjectHolder, IFlushable4
{
	[SpecialName]
	T GetValue();
}

#pragma warning restore 1591
