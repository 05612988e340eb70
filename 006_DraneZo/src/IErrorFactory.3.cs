/*
 * Builds an error object from an int and an Exception.
 */
using System;

internal interface IErrorFactory
{
	object CreateError(int p0, Exception p1);
}
