/*
 * Disposable INode2 reader whose Select overloads take an ebe.ebh and up to two bools and return
 * another reader, so calls can chain. Query pairs xig values with nodes.
 */
using System;
using System.Collections.Generic;

internal interface IDocumentReader : INode2, IDisposable
{
	IDocumentReader Select(ebe.ebh p0);

	IDocumentReader Select(ebe.ebh p0, bool p1);

	IDocumentReader Select(ebe.ebh p0, bool p1, bool p2);

	IEnumerable<INode2> GetChildren();

	IColorStateStore GetState();

	void SetFlags(bool p0, bool p1);

	void SetHandler(pen p0);

	IEnumerable<Tuple<xig, INode2>> Query(xig p0);
}
