/*
 * Finds reflection info for a type and an instance, either every entry or one entry by name, with
 * an inherit option.
 */
using System;
using System.Collections.Generic;

internal interface IAttributeFinder
{
	IEnumerable<IReflectionInfo> FindAttributes(Type type, object instance);

	IReflectionInfo FindAttribute(Type type, object instance, string name, bool inherit);
}
