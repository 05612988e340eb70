/*
 * Adds two independent boolean flags, active and shown, each with a getter and setter, to the
 * span, node and disposal contracts.
 */
using System;

internal interface IBooleanState : ISpanCollection, IDocumentNode5, IDisposable
{
    bool IsActive();
    void SetActive(bool active);
    bool IsShown();
    void SetShown(bool shown);
}
