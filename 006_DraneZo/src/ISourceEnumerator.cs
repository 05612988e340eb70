/*
 * Disposable session scope that also returns a label.
 */
using System;

internal interface ISourceEnumerator : ISessionScope, IDisposable
{
	string GetLabel();
}
