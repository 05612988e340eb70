/// <summary>
/// Surface writer that visits a node collection with a transformer to yield a speed mode, holds a
/// replaceable transformer list, and clones itself.
/// </summary>
internal interface ITreeVisitor : ISurfaceWriter {
	SpeedMode Visit(INodeCollection nodes, ITransformer transformer);
	ITreeVisitor Clone();
	System.Collections.Generic.List<ITransformer> GetTransformers();
	void SetTransformers(System.Collections.Generic.List<ITransformer> transformers);
}
