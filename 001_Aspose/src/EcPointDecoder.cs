/*
 * Keeps curve parameters and a ModelTransform built once from the point the curve imports from the
 * parameters' primary value, splits scalars through ScalarSplitter and always reports itself as
 * scoped.
 */
using Org.BouncyCastle.Math;

internal sealed class EcPointDecoder : IValueSplitter, IPointCodec
{
	protected readonly CurveParameters domainParameters;

	protected readonly BaseVisitor identityElement;

	public EcPointDecoder(Curve curve, CurveParameters parameters)
	{
		domainParameters = parameters;
		identityElement = new ModelTransform(curve.ImportPoint(parameters.GetPrimaryValue()));
	}

	public BigInteger[] SplitValue(BigInteger value)
	{
		return ScalarSplitter.ComputeScalarPair(domainParameters.GetContext(), value);
	}

	public BaseVisitor Scope()
	{
		return identityElement;
	}

	public bool IsScoped()
	{
		return true;
	}
}
