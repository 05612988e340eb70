/// <summary>
/// Visitor with a single callback, Visit, which receives an annotation of type mie.
/// </summary>
internal interface IAnnotationVisitor2
{
	void Visit(mie annotation);
}
