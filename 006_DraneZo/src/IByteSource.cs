using System;

internal sealed class IByteSource : StreamBase
{
	// Doc: Reads the all stream and returns the converted array of bytes.
	// Returns: An array of bytes.
	public byte[] ReadTransformedBytes()
	{
		System.IO.MemoryStream memoryStream;
		byte[] buffer = null;
		memoryStream = new System.IO.MemoryStream();
		try
		{
			int num;
			while ((num = cebc.ReadByte()) != -1)
			{
				memoryStream.WriteByte((byte)num);
			}
			memoryStream.Flush();
			buffer = memoryStream.GetBuffer();
		}
		finally
		{
			((IDisposable)memoryStream).Dispose();
		}
		ManagedImage image = new ManagedImage(buffer);
		try
		{
			StreamData obj = image.ToPixelData(false, false);
			byte[] result = obj.GetData();
			return result;
		}
		finally
		{
			((IDisposable)image).Dispose();
		}
	}

	// Doc: Reads the all stream and returns array of bytes.
	// Returns: An array of bytes.
	public byte[] ReadAllBytes()
	{
		byte[] result = null;
		System.IO.MemoryStream memoryStream = new System.IO.MemoryStream();
		try
		{
			int num;
			while ((num = cebc.ReadByte()) != -1)
			{
				memoryStream.WriteByte((byte)num);
			}
			memoryStream.Flush();
			memoryStream.Seek(0L, System.IO.SeekOrigin.Begin);
			result = memoryStream.ToArray();
			return result;
		}
		finally
		{
			((IDisposable)memoryStream).Dispose();
		}
	}
}
