/*
 * Declares lookups that return every reflected field for a type and object, or one chosen by a
 * string and a flag.
 */
using System;
using System.Collections.Generic;

internal interface IAttributeLookup 
{
	System.Collections.Generic.IEnumerable<IReflectedField> FindAttributes(System.Type member, object item);

	IReflectedField FindAttribute(System.Type member, object item, string info, bool value);
}
