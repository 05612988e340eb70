/*
 * Writes a named data block as text: a header line with the name, optional name-value lines
 * followed by a blank line, the data in base64 at 64 characters per line, and a footer line.
 * WriteArmoredMessage predicts the character count of that output without writing anything.
 * Disposing this object disposes the wrapped writer, which it therefore owns.
 */
using System;

internal class TextWriterBase : IDisposable
{
	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	private readonly System.IO.TextWriter writer;

	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	private readonly int newLineLength;

	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	private readonly char[] lineBuffer = new char[64];

	public TextWriterBase(System.IO.TextWriter target)
	{
		writer = target ?? throw new System.ArgumentNullException(StringTable.Get(-301656399));
		// The newline length is captured once so that size estimates match the platform's line
		// ending.
		newLineLength = System.Environment.NewLine.Length;
	}
	public void Dispose()
	{
		ReleaseResources(disposing: true);
		System.GC.SuppressFinalize((object)this);
	}
	protected virtual void ReleaseResources(bool disposing)
	{
		if (disposing)
		{
			writer.Dispose();
		}
	}
	public System.IO.TextWriter GetWriter()
	{
		return writer;
	}
	public int WriteArmoredMessage(BinaryResource resource)
	{
		int length = 2 * (resource.GetName().Length + 10 + newLineLength) + 6 + 4;
		if (resource.GetItems().Count > 0)
		{
			foreach (StringPair2 item in resource.GetItems())
			{
				length = length + item.First().Length + 2 + item.Second().Length + newLineLength;
			}
			length += newLineLength;
		}
		// Base64 yields four characters for every three bytes, rounded up: 10 bytes give 16
		// characters on one line, which adds one newline.
		int encodedLength = (resource.GetData().Length + 2) / 3 * 4;
		length = length + encodedLength + (encodedLength + 64 - 1) / 64 * newLineLength;
		return length;
	}
	public void WritePacket(IBuilder builder)
	{
		BinaryResource resource = builder.Build();
		this.WriteHeaderLine(resource.GetName());
		if (resource.GetItems().Count > 0)
		{
			foreach (StringPair2 item in resource.GetItems())
			{
				// A CR or LF in either string would break the line format, so ArgumentException is
				// thrown before that pair is written.
				if (ContainsLineBreak(item.First()) || ContainsLineBreak(item.Second()))
				{
					throw new System.ArgumentException(StringTable.Get(-301656402));
				}
				writer.Write(item.First());
				writer.Write(StringTable.Get(-301394131));
				writer.WriteLine(item.Second());
			}
			writer.WriteLine();
		}
		this.WriteEncodedData(resource.GetData());
		this.WriteFooterLine(resource.GetName());
	}
	private void WriteEncodedData(byte[] data)
	{
		data = Base64Helper.EncodeToBytes(data);
		int offset = 0;
		while (offset < data.Length)
		{
			int count = 0;
			while (count != lineBuffer.Length)
			{
				if (offset + count >= data.Length)
				{
					break;
				}
				lineBuffer[count] = (char)data[offset + count];
				count++;
			}
			writer.WriteLine(lineBuffer, 0, count);
			// Advancing by the full buffer length is correct because only the last chunk can be
			// shorter.
			offset += lineBuffer.Length;
		}
	}
	private void WriteHeaderLine(string name)
	{
		writer.WriteLine(StringTable.Get(-301656442) + name + StringTable.Get(-301777214));
	}
	private void WriteFooterLine(string name)
	{
		writer.WriteLine(StringTable.Get(-301656332) + name + StringTable.Get(-301777214));
	}
	private static bool ContainsLineBreak(string text)
	{
		return text != null && (text.IndexOf('\r') >= 0 || !(text.IndexOf('\n') < 0));
	}
}
