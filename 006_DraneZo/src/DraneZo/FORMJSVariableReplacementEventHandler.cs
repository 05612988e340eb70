/*
 * Delegate type that takes two doubles, an object array and an object, and returns an ITypedValue.
 */
namespace DraneZo
{
	internal delegate ITypedValue Interpolator(double p0, double p1, object[] p2, object p3);
}
