/*
 * Distance between two values as a double; contravariant, so a metric for a base type fits derived
 * types.
 */
using System.Runtime.CompilerServices;

internal interface IDistanceMetric<in T>

{

	public abstract double Distance(T first, T second);
}
