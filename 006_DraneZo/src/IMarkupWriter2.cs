/*
 * Draws, fills and marks DomNode values; BeginGroup returns an IDisposable, so callers can scope a
 * group with a using block.
 */
using System;

internal interface IMarkupWriter2
{
    void DrawLine(DomNode start, DomNode end);
    void Fill(DomNode node);
    void DrawCurve(DomNode start, DomNode end, LockTarget target, bool closed);
    void Mark(DomNode node, LockTarget target);
    void Draw(DomNode node);
    IDisposable BeginGroup(IConnectionManager manager);
}
