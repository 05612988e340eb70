/// <summary>
/// Abstract base: ComputeBounds takes eight floats and outputs four, and Multiply combines two fti
/// values.
/// </summary>
internal abstract class MatrixBase
{
	public abstract void ComputeBounds(float p0, float p1, float p2, float p3, float p4, float p5, float p6, float p7, out float p8, out float p9, out float p10, out float p11);

	public abstract fti Multiply(fti p0, fti p1);
}
