/*
 * Disposable node that hands out an ake reader.
 */
using System;

internal interface IReadableResource : INodeBase, IDisposable
{
    ake GetReader();
}
