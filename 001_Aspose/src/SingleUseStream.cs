/*
 * Hands out a wrapped stream exactly once: Open returns it, while ReplaceStream copies it into
 * target and disposes it. A second call to either throws InvalidOperationException, checked under
 * a lock.
 */
using System;
using System.IO;

internal sealed class SingleUseStream : IStreamConsumer, IStreamOpener
{
	private readonly Stream stream;

	private bool consumed;

	public SingleUseStream(Stream stream)
	{
		this.stream = stream;
	}

	public Stream Open()
	{
		MarkConsumed();
		return stream;
	}

	public void ReplaceStream(Stream target)
	{
		MarkConsumed();
		using (stream)
		{
			StreamUtil.CopyStream(stream, target);
		}
	}

	protected void MarkConsumed()
	{
		lock (this)
		{
			if (consumed)
			{
				throw new InvalidOperationException(StringTable.GetString(-301765871));
			}
			consumed = true;
		}
	}
}
