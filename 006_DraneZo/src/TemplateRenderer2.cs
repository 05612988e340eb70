/// <summary>
/// Renders content from a RemoteStreamReader through one of four session kinds, chosen by overload:
/// DataSource2 gives DataSession, Signer3 gives PageElement, Codec gives ListSession and
/// Compressor2 gives SequenceSession. Each path overload wraps the path in an OutputFileFactory and
/// forwards to the matching ContentSource2 overload. That overload builds the session in a using
/// block and passes it to RenderSession.
/// </summary>
internal sealed class TemplateRenderer2 : IEncoderBinder
{
	public Failure2 Render(RemoteStreamReader reader, DataSource2 source, string path)
	{
		return Render(reader, source, new OutputFileFactory(path));
	}

	public Failure2 Render(RemoteStreamReader reader, DataSource2 source, ContentSource2 stream)
	{
		Failure2 result;
		// The using block disposes the session once RenderSession returns or throws, so the
		// session ends before the result is handed back.
		using (DataSession session = new DataSession(source, stream))
		{
			result = RenderSession(reader, session);
		}
		return result;
	}

	public Failure2 Render(RemoteStreamReader reader, Signer3 signer, string path)
	{
		return Render(reader, signer, new OutputFileFactory(path));
	}

	public Failure2 Render(RemoteStreamReader reader, Signer3 signer, ContentSource2 stream)
	{
		Failure2 result;
		using (PageElement element = new PageElement(signer, stream))
		{
			result = RenderSession(reader, element);
		}
		return result;
	}

	public Failure2 Render(RemoteStreamReader reader, Codec codec, string path)
	{
		return Render(reader, codec, new OutputFileFactory(path));
	}

	public Failure2 Render(RemoteStreamReader reader, Codec codec, ContentSource2 stream)
	{
		Failure2 result;
		using (ListSession session = new ListSession(codec, stream))
		{
			result = RenderSession(reader, session);
		}
		return result;
	}

	public Failure2 Render(RemoteStreamReader reader, Compressor2 compressor, string path)
	{
		return Render(reader, compressor, new OutputFileFactory(path));
	}

	public Failure2 Render(RemoteStreamReader reader, Compressor2 compressor, ContentSource2 stream)
	{
		Failure2 result;
		using (SequenceSession session = new SequenceSession(compressor, stream))
		{
			result = RenderSession(reader, session);
		}
		return result;
	}

	private Failure2 RenderSession(RemoteStreamReader reader, IPrintSession session)
	{
		using StreamRenderer renderer = new StreamRenderer();
		// The reader's content stream and options are fetched only here, as this call is made.
		renderer.Render(session, reader.ContentStream(), reader.Options());
		// Every call that returns gives Failure2.Empty, because no exception from the renderer is
		// caught and turned into a Failure2.
		return Failure2.Empty;
	}
}
