/*
 * Wraps a source stream as a value holder, together with a separate empty MemoryStream buffer and
 * a size that SetSize fills in later. Its four flags are constants. Because IsReadOnly is false,
 * GetName always returns null, while GetValue and GetStream both return the source stream.
 */
using System;
using System.IO;
using System.Drawing;

internal sealed class StreamCanvas : IValueHolder5
{
	private Stream source;
	private Stream buffer;
	private SizeF size;
	internal StreamCanvas(Stream source)
	{
		this.source = source;
		buffer = new MemoryStream();
	}
	public Stream GetBuffer()
	{
		return buffer;
	}
	public SizeF GetSize()
	{
		return size;
	}
	internal void SetSize(SizeF value)
	{
		this.size = value;
	}
	public bool IsReadOnly() { return false; }
	public bool IsDefault() { return true; }
	public bool IsEmpty() { return false; }
	public bool IsLoaded() { return false; }
	public Object GetValue()
	{
		return source;
	}
	public String GetName()
	{
		if (!this.IsReadOnly()) return null;
		return this.GetValue() as String;
	}
	public Stream GetStream()
	{
		return source;
	}
}
