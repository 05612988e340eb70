/// <summary>
/// Writes one of four content kinds to a StreamHandle and returns a RenderOutcome. The kinds are
/// ContentSource, FontSource4, ImageContent and ShapeContent. Each kind has two overloads: one
/// names the destination with a path string, and the other takes an IStreamProvider2. Callers
/// therefore choose an overload by content kind and by how the output location is supplied.
/// </summary>
internal interface ICellWriter
{
	RenderOutcome Write(StreamHandle handle, ContentSource content, string path);

	RenderOutcome Write(StreamHandle handle, ContentSource content, IStreamProvider2 provider);

	RenderOutcome Write(StreamHandle handle, FontSource4 font, string path);

	RenderOutcome Write(StreamHandle handle, FontSource4 font, IStreamProvider2 provider);

	RenderOutcome Write(StreamHandle handle, ImageContent image, string path);

	RenderOutcome Write(StreamHandle handle, ImageContent image, IStreamProvider2 provider);

	RenderOutcome Write(StreamHandle handle, ShapeContent shape, string path);

	RenderOutcome Write(StreamHandle handle, ShapeContent shape, IStreamProvider2 provider);
}
