/*
 * Resolves a Type from a string.
 */
using System;

namespace DraneZo
{
	internal interface ITypeResolver2
	{
		Type ResolveType(string p0);
	}
}
