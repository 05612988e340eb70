/*
 * Executable item reader that yields a current value of type T; GetCurrent carries SpecialName.
 */
using System.Runtime.CompilerServices;

internal interface IValueHolder3<T> : IItemReader, IExecutable
{
	[SpecialName]
	T GetCurrent();
}
