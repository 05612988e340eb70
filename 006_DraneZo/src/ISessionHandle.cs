/*
 * A disposable handle that returns its SessionObject through GetSession.
 */
using System;

internal interface ISessionHandle : IDisposable
{
    SessionObject GetSession();
}
