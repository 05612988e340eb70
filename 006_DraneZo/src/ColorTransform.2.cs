/// <summary>
/// Abstract base deriving from zks that makes each subclass supply its input values and its output
/// values as float arrays.
/// </summary>
internal abstract class ColorTransform : zks
{
	public abstract float[] GetInputValues();

	public abstract float[] GetOutputValues();
}
