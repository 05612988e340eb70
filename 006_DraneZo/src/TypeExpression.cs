using System;

/// <summary>
/// Marker expression that carries only a type; CreateVoid builds it with void.
/// </summary>
internal sealed class TypeExpression : Expression
{
	internal TypeExpression(Type retType)
	{
		this.retType = retType;
	}

	public sealed override Type ValueType()
	{
		return this.retType;
	}

	public sealed override ExpressionKind Kind()
	{
		// Reports itself as Empty, so it does not stand for a real statement.
		return ExpressionKind.Empty;
	}

	protected internal override void Accept(ContentVisitor visitor)
	{
		visitor.VisitMarker(this);
	}

	private readonly Type retType;
}
