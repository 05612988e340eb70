/// <summary>
/// Takes AnnotationItem entries alone or paired with a font descriptor, flow node or Appearance. It
/// also builds Appearances from rendering state and reports a count.
/// </summary>
internal interface IAnnotationCollection
{
	void Add(AnnotationItem p0);

	void Add(AnnotationItem p0, IFontDescriptor p1);

	void Add(AnnotationItem p0, IFlowNode p1);

	void Add(AnnotationItem p0, Appearance p1);

	Appearance CreateAppearance(ITextRenderingState p0, IFontDescriptor p1);

	int GetCount();
}
