/*
 * Exposes a SinkStream over the given channel for writing. ToBytes then reads back the buffer of
 * the sink's target and turns a BinaryFormatException into ShortCodeException 80.
 */
using System.Runtime.CompilerServices;

internal sealed class FillWriter : IStreamSource
   {
   	private readonly SinkStream sink;

   	internal FillWriter(IBinaryChannel c)
   	{
   		sink = new SinkStream(c);
   	}

   	[SpecialName]
   	public System.IO.Stream OpenStream()
   	{
   		return sink;
   	}

   	public byte[] ToBytes()
   	{
   		try
   		{
   			return sink.GetTarget().Buffer();
   		}
   		catch (BinaryFormatException exception)
   		{
   			throw new ShortCodeException(80, exception);
   		}
   	}
   }
