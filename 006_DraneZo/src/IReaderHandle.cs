/*
 * Disposable node-info handle that hands out its ihe reader.
 */
using System;

internal interface IReaderHandle : INodeInfo, IDisposable {
    ihe GetReader();
}
