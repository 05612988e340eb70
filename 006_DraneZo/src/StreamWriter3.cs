/*
 * Adapts a writable Stream to IOutputSink, writing single bytes to it and closing it. It also
 * answers member requests keyed by integer ids for the stream field and two accessors.
 */
using System;
using System.IO;

internal class StreamWriter3 : IOutputSink
{
	public Stream output;

	public StreamWriter3(Stream stream)
	{
		AssignStream(this, stream);
	}

	protected static void AssignStream(StreamWriter3 writer, Stream stream)
	{
		// The field is set before the CanWrite check, so it already holds the stream when the
		// wrapped exception is thrown.
		writer.output = stream;
		if (!stream.CanWrite)
		{
			throw (Exception)ExceptionWrapper.Wrap(StringTable5.Lookup(-843928307));
		}
	}

	public override void WriteByte(int value)
	{
		// Only the low 8 bits are written: 321 becomes 65.
		output.WriteByte((byte)value);
	}

	public virtual void Close()
	{
		output.Close();
	}

	public override object __nccbf0bf152ed9c36c4ffae95(string a, int b, object c, bool d)
	{
		switch (b)
		{
		case 288167040:
			output = (Stream)c;
			return c;
		default:
			return base.__nccbf0bf152ed9c36c4ffae95(a, b, c, d);
		}
	}

	public override object GetField(string a, int b, bool c, bool d, bool e)
	{
		switch (b)
		{
		case 288167040:
			return output;
		case 1214453688:
			return new PropertyAccessor(this, StringTable5.Lookup(-844424345), 1214453688);
		case 1238832007:
			return new PropertyAccessor(this, StringTable5.Lookup(-843928282), 1238832007);
		default:
			return base.GetField(a, b, c, d, e);
		}
	}

	public override object InvokeMember(string a, int b, object[] c)
	{
		// Id 1214453688 closes the stream, id 1238832007 goes to ValueConverter2.cpzw, and any
		// other id falls through to the base.
		if (b != 1214453688)
		{
			if (b == 1238832007)
			{
				return ValueConverter2.cpzw(this, a, c);
			}
		}
		else
		{
			Close();
			return null;
		}
		return base.InvokeMember(a, b, c);
	}

	public override void FillInfo(ElementList3<string> a)
	{
		a.Add(StringTable5.Lookup(-844757816));
		base.FillInfo(a);
	}
}
