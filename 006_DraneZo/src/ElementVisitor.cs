/// <summary>
/// Abstract visitor over images, frames and link targets, with start, reset and finish steps;
/// subclasses implement each step and share the context given at construction.
/// </summary>
internal abstract class ElementVisitor
{
	protected AssignNode context;

	internal abstract void VisitImage(ImageXObjectInfo image);

	internal abstract void VisitFrame(ProfileComponent frame);

	internal abstract void Start();

	internal abstract void Emit(LinkTarget target);

	internal abstract void EmitAt(LinkTarget target);

	internal abstract void Reset();

	internal abstract void Finish();

	protected ElementVisitor(AssignNode context)
	{
		this.context = context;
	}
}
