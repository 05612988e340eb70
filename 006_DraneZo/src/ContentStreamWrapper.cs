/*
 * Wraps a source stream as a content item, pairing it with a new empty in-memory buffer and a size
 * that SetSize fills in later.
 */
using System.IO;

internal sealed class ContentStreamWrapper : ContentItem
{
	private Stream source;

	private Stream buffer;

	private System.Drawing.SizeF size;

	internal ContentStreamWrapper(Stream original)
	{
		source = original;
		// The buffer starts empty and is separate from the source; GetBuffer hands out this same
		// instance each time.
		buffer = new MemoryStream();
	}

	public Stream GetBuffer()
	{
		return buffer;
	}

	public System.Drawing.SizeF GetSize()
	{
		return size;
	}

	internal void SetSize(System.Drawing.SizeF val)
	{
		size = val;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public bool CanSeek()
	{
		return false;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public bool CanRead()
	{
		return true;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public bool CanWrite()
	{
		return false;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public bool CanTimeout()
	{
		return false;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public object SourceObject()
	{
		return source;
	}

	public string GetSourceText()
	{
		// CanSeek returns false, so this method returns null on every call.
		if (!CanSeek())
		{
			return null;
		}
		return SourceObject() as string;
	}

	public Stream GetSourceStream()
	{
		return source;
	}
}
