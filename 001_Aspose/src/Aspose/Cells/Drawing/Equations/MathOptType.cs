/*
 * Lists the operator symbols an equation can hold, from set relations and logic signs to n-ary
 * sums, products and integrals.
 */
namespace Aspose.Cells.Drawing.Equations
{
	public enum MathOptType
	{
		/// <summary>
		/// Unknown is -1, so ForAll is 0 and the rest count up by one.
		/// </summary>
		Unknown = -1,
		ForAll,
		Complement,
		PartialDifferential,
		Exists,
		NotExists,
		EmptySet,
		Increment,
		Nabla,
		ElementOf,
		NotAnElementOf,
		SmallElementOf,
		Contain,
		NotContain,
		SmallContain,
		EndOfProof,
		NaryProduct,
		NaryCoproduct,
		NarySummation,
		LogicalAnd,
		LogicalOr,
		Intersection,
		Union,
		Integral,
		DoubleIntegral,
		TripleIntegral,
		ContourIntegral,
		SurfaceIntegral,
		VolumeIntegral,
		Clockwise,
		ClockwiseContourIntegral,
		AnticlockwiseContourIntegral,
		NaryLogicalAnd,
		NaryLogicalOr,
		NaryIntersection,
		NaryUnion
	}
}
