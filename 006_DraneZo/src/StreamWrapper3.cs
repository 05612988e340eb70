using System;
using System.IO;

/// <summary>
/// Adapts a .NET Stream to an OutputStream.
/// </summary>
internal class StreamWrapper3 : OutputStream
{
	public Stream Output;

	public StreamWrapper3(Stream output)
	{
		InitializeInstanceFields(this, output);
	}

	protected static void InitializeInstanceFields(StreamWrapper3 thih, Stream output)
	{
		thih.Output = output;
		// The stream is stored before the check, so a non-writable stream is still referenced when
		// the exception is thrown.
		if (!output.CanWrite)
		{
			throw (Exception)WrappedException.Unwrap(StringDecoder2.GetString(1579382449));
		}
	}

	public override void Write(int v)
	{
		// Only the low 8 bits of v are written.
		Output.WriteByte((byte)v);
	}

	public virtual void Close()
	{
		Output.Close();
	}

	public override object SetProperty(string command, int pdfop, object arg, bool sshe)
	{
		if (pdfop == 288167040)
		{
			// Replaces the target stream without checking CanWrite, unlike the constructor.
			Output = (Stream)arg;
			return arg;
		}
		else
		{
			return base.SetProperty(command, pdfop, arg, sshe);
		}
	}

	public override object GetFlags(string creationNamer, int ressourceType, bool outputElem, bool canBeWritten, bool thereIsFilterData)
	{
		switch (ressourceType)
		{
			case 288167040:
				return Output;

			case 1214453688:
				return new TargetMethodBinding(this, StringDecoder2.GetString(1580917258), 1214453688);

			case 1238832007:
				return new TargetMethodBinding(this, StringDecoder2.GetString(1579381086), 1238832007);
		}

		return base.GetFlags(creationNamer, ressourceType, outputElem, canBeWritten, thereIsFilterData);
	}

	/// <summary>
	/// The same codes that GetFlags binds are routed here: one closes the stream, the other goes to
	/// StringOps.Dispatch.
	/// </summary>
	public override object Invoke(string command, int pdfop, object[] args)
	{
		switch (pdfop)
		{
			case 1214453688:
				Close();
				return null;

			case 1238832007:
				return StringOps.Dispatch(this, command, args);

			default:
				return base.Invoke(command, pdfop, args);
		}
	}

	public override void SetHandler(DynamicArray<string> v)
	{
		v.Add(StringDecoder2.GetString(1580706915));
		base.SetHandler(v);
	}
}
