internal sealed partial class CloneableElement : NodeBase
{
	internal override void Accept(IVisitor visitor)
	{
		visitor.Visit(this);
	}

	internal override int GetKind()
	{
		return 3;
	}

	public CloneableElement CloneNode()
	{
		// Passes true and the current parent; CreateClone below ignores the depth flag and always
		// builds a fresh element whose fields are filled through CopyFrom.
		CloneableElement copy = (CloneableElement)CreateShallowCopy(true, parent);
		return copy;
	}

	internal override CopyableItem CreateClone(bool deep, AnnotationParent newParent)
	{
		EnsureInitialized();
		CloneableElement copy = new CloneableElement(newParent);
		copy.CopyFrom(this);
		CopyableItem result = copy;
		return result;
	}
}
