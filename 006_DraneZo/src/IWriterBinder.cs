/// <summary>
/// Binds a content item to a Context4 or an hqi and returns a RenderOutcome. The content is
/// ImageContent, fhk, DocumentSource, ContentSource, ShapeContent, ToggleState or FontHost. Every
/// content type has a path-string overload for both Context4 and hqi. Only ImageContent,
/// ContentSource, ShapeContent and FontHost add an IStreamProvider2 overload, and that overload
/// takes an hqi, never a Context4.
/// </summary>
internal interface IWriterBinder
{
	RenderOutcome Bind(Context4 context, ImageContent content, string path);

	RenderOutcome Bind(hqi target, ImageContent content, string path);

	RenderOutcome Bind(hqi target, ImageContent content, IStreamProvider2 provider);

	RenderOutcome Bind(Context4 context, fhk content, string path);

	RenderOutcome Bind(hqi target, fhk content, string path);

	RenderOutcome Bind(Context4 context, DocumentSource content, string path);

	RenderOutcome Bind(hqi target, DocumentSource content, string path);

	RenderOutcome Bind(Context4 context, ContentSource content, string path);

	RenderOutcome Bind(hqi target, ContentSource content, string path);

	RenderOutcome Bind(hqi target, ContentSource content, IStreamProvider2 provider);

	RenderOutcome Bind(Context4 context, ShapeContent content, string path);

	RenderOutcome Bind(hqi target, ShapeContent content, string path);

	RenderOutcome Bind(hqi target, ShapeContent content, IStreamProvider2 provider);

	RenderOutcome Bind(Context4 context, ToggleState content, string path);

	RenderOutcome Bind(hqi target, ToggleState content, string path);

	RenderOutcome Bind(Context4 context, FontHost content, string path);

	RenderOutcome Bind(hqi target, FontHost content, string path);

	RenderOutcome Bind(hqi target, FontHost content, IStreamProvider2 provider);
}
