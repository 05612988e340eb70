using System;
using System.IO;
using System.Runtime.Serialization;

[System.Serializable]
internal sealed class ByteStreamWriter : CommandBase2
{
	private bool initialized = false;
	public
	ByteStreamWriter()
	{
		if (!initialized)
		{
			InitializeParameterTypes();
			initialized = true;
		}
	}
	public
	ByteStreamWriter(SerializationInfo info, StreamingContext context)
	{
	}
	public override string __nd09ef8f3db70f28a52ddd134() { return StringTable.gsek(-702260629); }
	void InitializeParameterTypes()
	{
		// Registers the two expected argument types in cqsy, a StreamSource3 followed by an
		// IByteSequence.
		cqsy = new System.Type[] { typeof(StreamSource3), typeof(IByteSequence) };
	}
	public override bool __n7fa4107707d6d2a08f11f0ef(ExecutionContext context)
	{
		IByteSequence bytes;
		int index;
		System.IO.Stream output;
		bytes = context.__n171955e58cc578e105f3d4f5();
		StreamSource3 source = context.__n04ca7bab7e14ce0ce376681a();
		try
		{
			// When this context check fails, an IOException is thrown so the failure goes through
			// the same ReadFailure report as a failed write.
			if (!context.__nbf5444939531f97164994a5e())
			{
				throw new System.IO.IOException();
			}
			// If the source is not a FileStreamSource, this cast throws InvalidCastException,
			// which is reported as a CastFailure.
			output = new WrappedStream(((FileStreamSource)(object)source).__n616abc10056021599841bc8e());
			for (index = 0; index < bytes.__n9f674d021e679306c12db3ec(); index++)
			{
				// The byte cast keeps only the low 8 bits of each element, so 0x1FF is written as
				// 0xFF.
				output.WriteByte((byte)bytes.__nf0f8a000fedcdf70f7e68a44(index));
			}
		}
		catch (System.IO.IOException)
		{
			ErrorReporter.fwjc(context, new ReadFailure());
		}
		catch (System.InvalidCastException)
		{
			ErrorReporter.fwjc(context, new CastFailure());
		}
		// Returns true even after an error, so failures surface only through ErrorReporter.
		return true;
	}
}
