/// <summary>
/// Abstract color transform that combines a source color with a backdrop color. It takes either
/// eight float channel inputs with four out results, or two AlphaColor values and returns one.
/// </summary>
internal abstract class TransformBase

{
	public abstract void Transform(float sourceRed, float sourceGreen, float sourceBlue, float sourceAlpha, float backdropRed, float backdropGreen, float backdropBlue, float backdropAlpha, out float resultRed, out float resultGreen, out float resultBlue, out float resultAlpha);

	public abstract AlphaColor Transform(AlphaColor source, AlphaColor backdrop);

}
