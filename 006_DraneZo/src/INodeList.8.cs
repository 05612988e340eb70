/*
 * XMP field container that enumerates its fields, adds properties, removes them by name and
 * returns its values.
 */
using System.Collections;
using System.Collections.Generic;

internal interface INodeList : IXmpField, INodeHolder, IXmpContainer, IEnumerable<IXmpField>, IEnumerable
{
	XmpProperty GetItem();
	void Add(XmpProperty property);
	DraneZo.XmpValue[] GetXmpValues();
	void Remove(string name);
}
