/// <summary>
/// Abstract base whose subclasses return a blocking queue of IBinaryData items.
/// </summary>
internal abstract class ResourceBase3 {
    internal abstract BlockingQueue<IBinaryData> GetQueue();
}
