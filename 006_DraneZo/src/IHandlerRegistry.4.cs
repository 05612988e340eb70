/*
 * Adds and removes ISegmentVisitor handlers, registers a pzs source, reports an enabled flag and
 * looks up adapters by Type.
 */
using System;

internal interface IHandlerRegistry
{
	void AddHandler(ISegmentVisitor p0);

	void RemoveHandler(ISegmentVisitor p0);

	bool IsEnabled();

	void RegisterSource(pzs p0);

	qhe GetAdapter(Type p0);
}
