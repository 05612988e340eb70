/*
 * Disposable cursor and series that exposes input and output streams as ElementAlignment.
 */
using System;

internal interface IStreamSession : IElementCursor, ISeries, IDisposable
{
	ElementAlignment GetInputStream();

	ElementAlignment GetOutputStream();
}
