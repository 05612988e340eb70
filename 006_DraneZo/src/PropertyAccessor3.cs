/// <summary>
/// Represents an accessor-property member that passes key and computed to MemberNode2 and stores a
/// return-type node, a static flag and a DecoratorExpression list. The fields are assigned only in
/// the constructor, so changes go through WithAccessors, which builds a new node through Create.
/// Rewrite hands the parameters, __n50c225292431c851574b6944() and the return type to the
/// enumerator. AcceptVisitor passes this node to the visitor.
/// </summary>
internal sealed class PropertyAccessor3 : MemberNode2
{
	private NodeList<DecoratorExpression> parameters;
	private AstNode returnType;
	private bool isStatic;

	public PropertyAccessor3(AstNode key, bool computed, AstNode returnType, bool isStatic, NodeList<DecoratorExpression> parameters) :
		base(NodeKind2.AccessorProperty, MemberKind.Property, key, computed)
	{
		SetReturnType(returnType);
		SetIsStatic(isStatic);
		this.parameters = parameters;
	}

	internal AstNode GetReturnType()
	{
		return returnType;
	}

	private void SetReturnType(AstNode value)
	{
		returnType = value;
	}

	protected override AstNode __n9c6a5aa9bc2bd7d9df971a27()
	{
		return GetReturnType();
	}

	internal bool GetIsStatic()
	{
		return isStatic;
	}

	private void SetIsStatic(bool value)
	{
		isStatic = value;
	}

	internal NodeList<DecoratorExpression> GetParameters()
	{
		return parameters;
	}

	private PropertyAccessor3 Create(NodeList<DecoratorExpression> newParameters, AstNode newKey, AstNode newReturnType)
	{
		return new PropertyAccessor3(newKey, __n0d8cccdcb0a3ffc0f261ae20(), newReturnType, GetIsStatic(), newParameters);
	}

	internal override Expression4 Rewrite(ref NodeSequence.NodeEnumerator enumerator)
	{
		return enumerator.TakeListThenOptional<DecoratorExpression>(GetParameters(), (Expression4)__n50c225292431c851574b6944(),
			(Expression4)GetReturnType());
	}

	protected internal override object AcceptVisitor(IVisitor2 visitor)
	{
		return visitor.__n385b6a74ea71286240358010(this);
	}

	public PropertyAccessor3 WithAccessors(NodeList<DecoratorExpression> newParameters, AstNode newKey, AstNode newReturnType)
	{
		// Returns this instance when ajpp matches the parameter lists and the key and return type
		// are the same references. Otherwise Create builds a new node that keeps the computed and
		// static flags.
		if (newParameters.ajpp(GetParameters())
			&& newKey == __n50c225292431c851574b6944()
			&& newReturnType == GetReturnType())
		{
			return this;
		}

		return Create(newParameters, newKey, newReturnType);
	}
}
