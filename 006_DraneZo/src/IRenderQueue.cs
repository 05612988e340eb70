/// <summary>
/// Queues a page and its items for rendering, with a cancellation token.
/// </summary>
internal interface IRenderQueue
{
    void Enqueue(bfw page, rtj[] items, IGraphicsContext2 context, System.Threading.CancellationToken cancellationToken);
}
