/// <summary>
/// Abstract StoreHolder2 whose subclasses report white and black points as float arrays.
/// </summary>
internal abstract class ColorSpaceBase : StoreHolder2
{
	public abstract float[] GetWhitePoint();

	public abstract float[] GetBlackPoint();
}
