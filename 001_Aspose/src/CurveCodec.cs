/*
 * Splits a scalar using the curve's parameter set through ScalarSplitter. It also exposes a
 * resolver that the constructor builds once from the curve and the holder's primary value, and
 * IsScoped always returns true.
 */
using System;

internal sealed class CurveCodec : IValueSplitter, IPointCodec
{
	protected readonly ParameterHolder parameters;

	protected readonly BaseVisitor resolver;

	public CurveCodec(Curve curve, ParameterHolder holder)
	{
		parameters = holder;
		resolver = new ExpressionResolver(curve.lfd(holder.GetPrimary()));
	}

	public Org.BouncyCastle.Math.BigInteger[] SplitValue(Org.BouncyCastle.Math.BigInteger value)
	{
		return ScalarSplitter.buxb(parameters.GetParameterSet(), value);
	}

	public BaseVisitor Scope()
	{
		return resolver;
	}

	public bool IsScoped()
	{
		return true;
	}
}
