/*
 * Disposable content source that exposes a primary and a secondary animation.
 */
using System;

internal interface IAnimationPair : IContentSource, IPdfElement, IDisposable
{
    Animation GetPrimary();

    Animation GetSecondary();
}
