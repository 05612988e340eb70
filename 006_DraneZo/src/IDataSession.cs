/*
 * Disposable session that is also a factory and opens a SessionStream from a SessionConfig.
 */
using System;

interface IDataSession : IFactory2 , IDisposable {
  SessionStream Open(SessionConfig config);
}
