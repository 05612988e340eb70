/*
 * Writes an image node into the document as a stream-backed object. The image is saved into
 * memory, wrapped in an image stream carrying its byte length, then wrapped in a dictionary
 * parented at the cursor's start and written through FontResource. The written object number is
 * recorded in id. CreateImageStream builds the stream without writing it, and Write(forms,
 * PdfStream) writes a stream built elsewhere.
 */
using System.IO;

internal sealed class ResourceWriter : IStyleApplier
{
	private readonly IDocumentCursor cursor;

	/// <summary>
	/// Object number of the last written object; 0 until a write happens.
	/// </summary>
	private int id;

	public int Id()
	{
		return id;
	}

	public ResourceWriter(IDocumentCursor mediaHelper)
	{
		cursor = mediaHelper;
	}

	public void Write(FontResource forms)
	{
		Write(forms, forms.GetMetrics());
	}

	public void Write(FontResource forms, IDocumentNode3 image)
	{
		// A null resource or image writes nothing and leaves id unchanged.
		if (forms == null || image == null)
		{
			return;
		}
		IDocumentNode3 node = image;
		byte[] buffer = null;
		using (MemoryStream memoryStream = new MemoryStream())
		{
			node.AsNode().Save(memoryStream);
			buffer = new byte[memoryStream.Length];
			// Saving leaves the position at the end, so the stream is rewound before being copied
			// into the buffer.
			memoryStream.Seek(0L, SeekOrigin.Begin);
			memoryStream.Read(buffer, 0, (int)memoryStream.Length);
		}
		PdfStream @object = null;
		// The stream gets a child entry holding the buffer length.
		@object = PdfObjectFactory.CreateStreamFromBytes((DocumentContext)forms, ObjectKind3.Image, buffer);
		((INamedValueMap)@object).SetChild(StringDecoder2.GetString(1580229068), (IStreamObject)PdfObjectFactory.CreateNumber(buffer.Length));
		if (@object != null)
		{
			IChannelState channel = PdfObjectFactory.CreateDictionaryWithParent((DocumentContext)forms, cursor.GetStart(), 0, (IStreamObject)@object);
			Write(forms, channel);
		}
	}

	public PdfStream CreateImageStream(IFontHost formsAdapter, IDocumentNode3 image)
	{
		byte[] buffer = null;
		using (MemoryStream memoryStream = new MemoryStream())
		{
			image.AsNode().Save(memoryStream);
			buffer = new byte[memoryStream.Length];
			memoryStream.Seek(0L, SeekOrigin.Begin);
			memoryStream.Read(buffer, 0, (int)memoryStream.Length);
		}
		PdfStream result = PdfObjectFactory.CreateStreamFromBytes((DocumentContext)formsAdapter, ObjectKind3.Image, buffer);
		((INamedValueMap)result).SetChild(StringDecoder2.GetString(1580229068), (IStreamObject)PdfObjectFactory.CreateNumber(buffer.Length));
		return result;
	}

	public void Write(FontResource forms, IChannelState xobject)
	{
		forms.WriteStream(xobject);
		// The resource is reloaded after each write, before the object number is captured.
		forms.Reload();
		id = xobject.GetObjectNumber();
	}

	public void Write(FontResource forms, PdfStream image)
	{
		IChannelState channel = PdfObjectFactory.CreateDictionaryWithParent((DocumentContext)forms, cursor.GetStart(), 0, (IStreamObject)image);
		Write(forms, channel);
	}
}
