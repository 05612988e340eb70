/*
 * Disposable IColorBase resource that reports a location string.
 */
using System;

[ComponentVersion(AttributeTarget.Secondary)]
internal interface IStreamResource : IColorBase, IDisposable
{
    string GetLocation();
}
