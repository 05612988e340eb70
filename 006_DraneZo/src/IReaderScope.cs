/*
 * Hands out a byte cursor inside a disposable scope.
 */
using System;
internal interface IReaderScope : IDisposable {
    IByteCursor GetReader();
}
