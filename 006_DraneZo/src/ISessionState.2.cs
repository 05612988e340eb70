/*
 * Adds a replaceable list of session entries, read-only options and a settable status to the span,
 * node and disposal contracts.
 */
using System;
using System.Collections.Generic;

internal interface ISessionState : ISpanCollection, IDocumentNode5, IDisposable
{
    List<SessionEntry> GetEntries();
    void SetEntries(List<SessionEntry> entries);
    SessionOptions GetOptions();
    SessionStatus GetState();
    void SetState(SessionStatus state);
}
