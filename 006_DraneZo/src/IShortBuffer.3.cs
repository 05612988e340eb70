/// <summary>
/// Size-aware buffer of shorts that can be indexed by either an int or a long position.
/// </summary>
interface IShortBuffer : ISizeInfo
{
	short this[int p0] { get; set; }

	short this[long p0] { get; set; }
}
