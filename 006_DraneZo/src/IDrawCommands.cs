/// <summary>
/// Offers Draw overloads that address a node's content by either a uint index or a LookupKey,
/// optionally with a transformer and a metric; DrawWithOptions takes the fullest set of arguments.
/// </summary>
internal interface IDrawCommands { void Draw(IDocumentNode2 node, uint index); void Draw(IDocumentNode2 node, uint index, ITransformer transformer); void Draw(IDocumentNode2 node, LookupKey key); void Draw(IDocumentNode2 node, LookupKey key, ITransformer transformer); void Draw(IDocumentNode2 node, LookupKey key, Metric metric, ITransformer transformer); void DrawWithOptions(IDocumentNode2 node, LookupKey key, Metric metric, ITransformer transformer); }
