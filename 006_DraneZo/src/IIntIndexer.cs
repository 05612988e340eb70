/*
 * Countable integer store, readable and writable by either an int or a long index.
 */
#pragma warning disable 1591
internal interface IIntIndexer : ICountable
{
	int this[int index] { get; set; }

	int this[long index] { get; set; }
}
