/// <summary>
/// Extends ISizeInfo with float get and set indexers taking an int or a long.
/// </summary>
internal interface IScaleTable : ISizeInfo
{
	float this[int i] { get; set; }

	float this[long i] { get; set; }
}
