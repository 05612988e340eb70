/*
 * Converts an IObjectDictionary into an iau result.
 */
using System;

internal interface IObjectConverter
{
	iau Convert(IObjectDictionary dictionary);
}
