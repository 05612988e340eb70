/// <summary>
/// Base for operands that keep the owner context given at construction, passing the flag on to
/// FlagOperand.
/// </summary>
internal abstract class SheetContextBase : FlagOperand {
	
	private readonly OwnerContext owner;
	
	internal SheetContextBase(bool flag, OwnerContext ownerContext) : base(flag) {
		owner = ownerContext;
	}
	
	public OwnerContext GetOwner() {
		return owner;
	}
}
