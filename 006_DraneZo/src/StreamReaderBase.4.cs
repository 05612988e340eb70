/// <summary>
/// Abstract reader that exposes its input store, position and total size as read-only.
/// </summary>
internal abstract class StreamReaderBase : ceh { public abstract IDocumentStore Input { get; } public abstract int Position { get; } public abstract int TotalSize { get; } }
