/*
 * Defines an ayy node that pairs two optional child nodes under a BinaryOperator2 context. It
 * exposes the children and the context through getters and setters, and sends visitors to a Visit
 * overload.
 */
using System;
using System.Diagnostics;

[Serializable]
internal sealed class ChainedPair : ayy
{
	private ayy? first;

	private ayy? second;

	private BinaryOperator2 context;

	public ChainedPair(BinaryOperator2 context, ayy? first, ayy? second)
	{
		this.context = context;
		this.first = first;
		this.second = second;
	}

	public ayy? GetFirst()
	{
		return first;
	}

	public void SetFirst(ayy? value)
	{
		first = value;
	}

	public ayy? GetSecond()
	{
		return second;
	}

	public void SetSecond(ayy? value)
	{
		second = value;
	}

	public BinaryOperator2 GetContext()
	{
		return context;
	}

	public void SetContext(BinaryOperator2 value)
	{
		context = value;
	}

	[DebuggerStepThrough]
	public override void Accept(IVisitor5 visitor)
	{
		visitor.Visit(this);
	}

	public override string ToString()
	{
		// A null child adds nothing between the separator strings, because first?.ToString()
		// yields null and string concatenation treats null as empty.
		return GetContext().ToString() + StringTable3.evnc(561102928) + first?.ToString() + StringTable3.evnc(561406477) + second?.ToString() + StringTable3.evnc(561406484);
	}
}
