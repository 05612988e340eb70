/*
 * Abstract vai subclass that returns sample and spectrum data as float arrays.
 */
namespace DraneZo.Internal.Html.Dom
{
	internal abstract class SampleSource : vai
	{
		public abstract float[] ReadSamples();
		public abstract float[] ReadSpectrum();
	}
}
