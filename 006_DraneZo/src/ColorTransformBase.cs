/// <summary>
/// Abstract base for color transforms, with one overload taking up to eight float inputs and
/// returning four through out parameters, and another mapping rrr to rrr.
/// </summary>
internal abstract class ColorTransformBase
{
	public abstract void Transform(float in1, float in2, float in3, float in4, float in5, float in6, float in7, float in8, out float out1, out float out2, out float out3, out float out4);

	public abstract rrr Transform(rrr source, rrr target);
}
