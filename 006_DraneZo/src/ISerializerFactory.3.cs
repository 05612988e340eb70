/*
 * Supplies a serializer and a function that maps an object to a sequence of names.
 */
using System;
using System.Collections.Generic;

internal interface ISerializerFactory
{
	nww GetSerializer();

	Func<object, IEnumerable<string>> GetNameSelector();
}
