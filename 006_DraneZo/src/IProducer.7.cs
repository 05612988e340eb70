/*
 * Produces a T; it is covariant in T, so a producer of a derived type can be used where a producer
 * of its base is expected.
 */
#pragma warning disable CS1591
internal interface IProducer<out T>
{
	T Produce();
}
#pragma warning restore CS1591
