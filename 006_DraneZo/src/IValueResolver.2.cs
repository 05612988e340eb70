/*
 * Resolves a value of a given Type from a cursor and receives another IValueResolver as next.
 */
using System;

internal interface IValueResolver
{
	object Resolve(IDataCursor cursor, Type type, nru options, IValueResolver next);
}
