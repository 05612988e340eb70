/*
 * Cloneable holder that returns a single value of its type parameter.
 */
using System;

namespace DraneZo
{
	internal interface IValueHolder7<T0> : ICloneable
	{
		T0 GetValue();
	}
}
