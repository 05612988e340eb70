/// <summary>
/// Single method that hosts a TwoOperandNode.
/// </summary>
internal interface IVisitorHost

{

	public abstract void Host(TwoOperandNode node);
}
