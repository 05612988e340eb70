/*
 * Provides one shared instance for each expression type T, which reports typeof(T) as its provider
 * type.
 */
using System;
using System.Runtime.CompilerServices;

internal sealed class TypeProvider<T> : ProviderBase where T : Expression4
{
	public static readonly TypeProvider<T> Instance = new TypeProvider<T>();

	[SpecialName]
	public override Type GetProviderType()
	{
		return typeof(T);
	}
}
