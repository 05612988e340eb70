/// <summary>
/// An indexed collection of shorts that can be read and written by int or long index.
/// </summary>
internal interface IShortSequence : IIndexedCollection2
{
	short this[int p0] { get; set; }

	short this[long p0] { get; set; }
}
