/// <summary>
/// Transform pipeline over child providers: Prepare returns a provider, Apply and Compose produce
/// byte holders within bounds, one Apply overload also takes a stage, and Clear has no arguments.
/// </summary>
internal interface ITransformPipeline {
	IChildProvider Prepare(IChildProvider provider, IPixelConverter converter);
	IByteHolder Apply(IChildProvider provider, IPixelConverter converter, RenderBounds bounds);
	IByteHolder Apply(TransformStage stage, IChildProvider provider, IPixelConverter converter, RenderBounds bounds);
	IByteHolder Compose(IChildProvider provider, IPixelConverter converter, RenderBounds bounds);
	void Clear();
}
