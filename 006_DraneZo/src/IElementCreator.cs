/*
 * Builds an IDataRecord from a byte code, two strings, two objects and a DomLocator.
 */
using DraneZo;
using System.Runtime;

internal interface IElementCreator
{
	IDataRecord Create(byte op, string prefix, string masterName, object masterValue, object lib, DomLocator doc);
}
