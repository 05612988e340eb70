/*
 * Tries to resolve an aanj name to a Type and reports success. The Type is passed by ref, so the
 * method may replace it.
 */
using System;

internal interface ITypeResolver3
{
	bool TryResolveType(aanj name, ref Type type);
}
