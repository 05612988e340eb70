/*
 * Disposable input source and container node that exposes input and output Channel objects.
 */
using System;
internal interface IStreamContext : IContainerNode2, IInputSource, IDisposable
{
	Channel GetInputChannel();
	Channel GetOutputChannel();
}
