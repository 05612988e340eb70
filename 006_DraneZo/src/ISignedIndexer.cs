/// <summary>
/// Two short indexers, by int and by long; int arguments bind to the int one.
/// </summary>
internal interface ISignedIndexer: xcf
{
	short this[int index] { get; set; }
	short this[long index] { get; set; }
}
