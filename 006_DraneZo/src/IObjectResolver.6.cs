/*
 * Looks up an object for a given runtime Type.
 */
using System;

#pragma warning disable CS1591
internal interface IObjectResolver
{
	object GetObject(Type type);
}
#pragma warning restore CS1591
