/*
 * Disposable tree walker and marker that reports its input and output channels.
 */
using System;

internal interface IDisposableSource : ITreeWalker2, IMarker, IDisposable {
    ChannelId GetInputChannel();
    ChannelId GetOutputChannel();
}
