/// <summary>
/// Extends IImageDecoder with a matrix getter that returns IPdfPageRenderer and a double array of
/// values.
/// </summary>
internal interface IDoubleArrayProvider : IImageDecoder

{

	public abstract IPdfPageRenderer GetMatrix();

	public abstract double[] GetValues();
}
