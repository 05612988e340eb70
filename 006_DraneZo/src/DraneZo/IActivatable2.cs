/*
 * Contract that adds a readable and settable active flag on top of several base interfaces,
 * including IDisposable.
 */
using System;

#pragma warning disable 1591

namespace DraneZo;

internal interface IActivatable2 : IEnabledBase, IDocumentScope, IGraphicsState4, IDisposable
{
    bool GetActive();

    void SetActive(bool active);
}
