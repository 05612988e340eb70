/*
 * Disposable scope exposing its session as a TrimmedBounds value.
 */
using System;

internal interface ISessionScope : IDisposable
{
	TrimmedBounds GetSession();
}
