/// <summary>
/// Renders four content kinds (ContentSource, FontSource4, ImageContent and ShapeContent) into a
/// StreamHandle. Each kind has one overload taking a string and one taking an IStreamProvider2, and
/// every overload returns a RenderOutcome.
/// </summary>
internal interface IBindingFactory {
RenderOutcome Render(StreamHandle p0, ContentSource p1, string p2);
RenderOutcome Render(StreamHandle p0, ContentSource p1, IStreamProvider2 p2);
RenderOutcome Render(StreamHandle p0, FontSource4 p1, string p2);
RenderOutcome Render(StreamHandle p0, FontSource4 p1, IStreamProvider2 p2);
RenderOutcome Render(StreamHandle p0, ImageContent p1, string p2);
RenderOutcome Render(StreamHandle p0, ImageContent p1, IStreamProvider2 p2);
RenderOutcome Render(StreamHandle p0, ShapeContent p1, string p2);
RenderOutcome Render(StreamHandle p0, ShapeContent p1, IStreamProvider2 p2);
}
