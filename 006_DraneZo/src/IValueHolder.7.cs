/*
 * Extension of rjr that holds a value of type T, which can be read and replaced.
 */
using System.Runtime.CompilerServices;

internal interface IValueHolder<T> : rjr
{
	T GetValue();

	void SetValue(T value);
}
