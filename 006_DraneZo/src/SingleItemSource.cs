internal sealed class SingleItemSource : PathSplitter
{
	/// <exclude/>
	public override AnnotationBase[] GetElements(float arcLength, AnnotationBase arcStart)
	{
		return new AnnotationBase[] { arcStart };
	}
}
