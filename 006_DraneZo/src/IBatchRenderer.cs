/// <summary>
/// Renders an array of items for a job onto a drawing context, with cancellation.
/// </summary>
internal interface IBatchRenderer { void RenderAll(jce job, rma[] items, IDrawingContext context, System.Threading.CancellationToken cancellationToken); }
