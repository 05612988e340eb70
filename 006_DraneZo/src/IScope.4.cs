/*
 * Disposable scope that exposes its byte-holder context.
 */
using System;
using System.Drawing.Drawing2D;

internal interface IScope : IDisposable
{
    IByteHolder GetContext();
}
