/// <summary>
/// Accepts a visitor, typed as ISerializable, through its single method.
/// </summary>
internal interface IVisitorAcceptor
{
	void Accept(ISerializable visitor);
}
