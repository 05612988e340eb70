/*
 * Writes typed entries with a type resolver, and visitable objects with a type callback.
 */
using System;
using DraneZo;

internal interface IEntryWriter
{
	void WriteEntry(arm p0, Type p1, TypeResolver p2);

	void WriteObject(IVisitable p0, TypeCallback p1);
}
