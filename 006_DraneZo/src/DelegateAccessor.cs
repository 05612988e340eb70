/*
 * An expression node that wraps a delegate with a declared result type. Kind reports it as a
 * delegate, ValueType returns the stored type, and Accept routes it to the visitor's VisitGroup.
 */
using System;
using System.Runtime.CompilerServices;

internal sealed class DelegateAccessor : Expression
{
	private Type returnType;
	
	private Delegate target;
	
	public DelegateAccessor(Delegate delegate_, Type returnType)
	{
		this.returnType = returnType;
		SetDelegate(delegate_);
	}
	
	[SpecialName]
	public override ExpressionKind Kind()
	{
		return ExpressionKind.Delegate;
	}
	
	[SpecialName]
	public override Type ValueType()
	{
		return returnType;
	}
	
	internal Delegate GetDelegate()
	{
		return target;
	}
	
	private void SetDelegate(Delegate delegate_)
	{
		target = delegate_;
	}
	
	protected internal override void Accept(ContentVisitor visitor)
	{
		visitor.VisitGroup(this);
	}
}
