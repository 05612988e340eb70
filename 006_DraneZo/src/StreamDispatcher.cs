using System;
using System.IO;
using System.Threading;

internal sealed class StreamDispatcher : ResourceLoaderBase
{
	/// <summary>
	/// Sends -1 to the transform handler first unless its state check returns true. This comes
	/// before any control byte is handled elsewhere.
	/// </summary>
	private void NotifyPending(Stream stream)
	{
		if (!transform.__nd78e71d6e2401433bea85b3b())
		{
			transform.__n06964ef46f979f8d0318e6eb(-1, stream);
		}
	}

	public override void Release()
	{
		try
		{
			BufferedStream bufferedStream = new BufferedStream(OutputStream);
			int num;
			// Thread.Sleep(0) gives up the rest of the time slice after every byte.
			while ((num = bufferedStream.ReadByte()) != -1)
			{
				DispatchByte(num, bufferedStream);
				Thread.Sleep(0);
			}
			bufferedStream.Close();
		}
		finally
		{
			// The null signal is posted even when reading fails. An interrupt while posting is
			// rethrown as SystemException.
			IByteBuffer val = new NullSignal();
			try
			{
				Source.__nf6ebd2ebc6f7b9013648394e().ectc(val);
			}
			catch (ThreadInterruptedException ex)
			{
				throw new SystemException(StringTable5.Lookup(-844205076), ex);
			}
		}
	}

	internal void DispatchByte(int value, Stream stream)
	{
		// Bytes 8 to 15 go to the reader and 27 goes to the decoder.
		if (value > 7 && value < 16)
		{
			NotifyPending(stream);
			reader.__n06964ef46f979f8d0318e6eb(value, stream);
		}
		else if (value == 27)
		{
			NotifyPending(stream);
			decoder.__n06964ef46f979f8d0318e6eb(value, stream);
		}
		else if (value == 64)
		{
			NotifyPending(stream);
			// The transform handler gets byte 64 only when the encoder returns false.
			if (!encoder.__n06964ef46f979f8d0318e6eb(value, stream))
			{
				transform.__n06964ef46f979f8d0318e6eb(value, stream);
			}
		}
		else
		{
			transform.__n06964ef46f979f8d0318e6eb(value, stream);
		}
	}
}
