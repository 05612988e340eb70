/// <summary>
/// An indexed collection of floats that can be read and written by int or long index.
/// </summary>
internal interface IFloatSequence : IIndexedCollection2
{
	float this[int p0] { get; set; }

	float this[long p0] { get; set; }
}
