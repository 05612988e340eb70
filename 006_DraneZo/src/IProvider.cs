/*
 * Supplies a value source and a function that turns an object into string tokens.
 */
using System;
using System.Collections.Generic;

internal interface IProvider
{
	ValueDescriptor GetSource();
	Func<object, IEnumerable<string>> GetTokenizer();
}
