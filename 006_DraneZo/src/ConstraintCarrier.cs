internal sealed partial class ConstraintCarrier : ScaledElement
{
	/// <summary>
	/// Calls the visitor's enter hook, then OnEmit, then the base visit, and the leave hook last,
	/// so the visitor sees this node's own output before the base visit's.
	/// </summary>
	internal override void __n8434553e4cedd6c23429b2a2(ContentVisitorBase visitor)
	{
		visitor.OnEnterPath(this);
		
		OnEmit(visitor);
		
		base.Visit(visitor);
		
		visitor.OnLeavePath(this);
		return;
	}
	
	public ConstraintInfo GetConstraint()
	{
		ConstraintInfo b = this.cons;
		
		return b;
	}
	
	public void SetConstraint(ConstraintInfo constraint)
	{
		this.cons = constraint;
		return;
	}
	
	public ConstraintCarrier CloneNode()
	{
		ConstraintCarrier result = (ConstraintCarrier)Instantiate(true, context3, (ItemContainer)null, -1);
		
		return result;
	}
	
	internal override void AddChild(TreeNode4 node)
	{
		// The cast throws InvalidCastException unless node is a ConstraintCarrier; that node's
		// constraint replaces this one before the base add.
		ConstraintCarrier obj = (ConstraintCarrier)node;
		this.cons = obj.cons;
		base.AddChild(node);
		return;
	}
}
