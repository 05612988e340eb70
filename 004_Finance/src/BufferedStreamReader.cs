/*
 * Adapts a FailoverWrapper as a block transform. The constructor rejects a null wrapper or one
 * whose IsForward returns true, sizes a byte buffer from the wrapper's output size and caches both
 * block sizes. Dispose releases the wrapper once, then nulls it so later calls do nothing.
 */
using System;
using System.Security.Cryptography;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;

internal sealed partial class BufferedStreamReader : IBlockTransform, IDisposable
{
	public BufferedStreamReader(FailoverWrapper transform)
	{
		if (transform == null)
		{
			throw new ArgumentNullException();
		}
		if (transform.IsForward())
		{
			throw new NotSupportedException();
		}
		this.transform = transform;
		this.buffer = new byte[transform.GetOutputSize()];
		this.inputBlockSize = this.GetInputBlockSize();
		this.outputBlockSize = this.GetOutputBlockSize();
	}

	public void Dispose()
	{
		if (this.transform != null)
		{
			this.transform.Dispose();
			this.transform = null;
		}
	}

	private FailoverWrapper transform;

	private byte[] buffer;

	private readonly int inputBlockSize;

	private readonly int outputBlockSize;
}
