/*
 * Disposable factory whose CreateSession returns a new byte cell.
 */
using System;

internal interface ISessionFactory : IDisposable
{
	IByteCell CreateSession();
}
