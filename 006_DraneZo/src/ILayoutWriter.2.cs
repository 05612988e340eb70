/*
 * A disposable writer that writes through an item appender the caller supplies.
 */
using System;

internal interface ILayoutWriter : IDisposable
{
	void Write(IItemAppender appender);
}
