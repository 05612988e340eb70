/*
 * Contract for a matrix of six float elements (M11, M12, M21, M22, OffsetX, OffsetY). Invert,
 * Reset, Multiply, Translate, Assign and SetElements return void and so act on the instance they
 * are called on. Point and vector results come back through out parameters.
 */
using System.Drawing.Drawing2D;

internal interface IMatrix

{

	public abstract float GetM11();

	public abstract float GetM12();

	public abstract float GetM21();

	public abstract float GetM22();

	public abstract float GetOffsetX();

	public abstract float GetOffsetY();

	/// <summary>
	/// Returns all six elements at once as a float array.
	/// </summary>
	public abstract float[] GetElements();

	/// <summary>
	/// Clone is the only operation here that returns a new IMatrix instead of changing this one.
	/// </summary>
	public abstract IMatrix Clone();

	public abstract void Invert();

	public abstract void Reset();

	public abstract void Multiply(IMatrix matrix);

	/// <summary>
	/// MatrixOrder is the System.Drawing.Drawing2D enum with Prepend and Append.
	/// </summary>
	public abstract void MultiplyWithOrder(IMatrix matrix, MatrixOrder order);

	public abstract void Translate(float offsetX, float offsetY);

	public abstract void Assign(IMatrix matrix);

	public abstract void SetElements(float m11, float m12, float m21, float m22, float offsetX, float offsetY);

	public abstract void TransformPoint(float x, float y, out float resultX, out float resultY);

	public abstract void TransformVector(float x, float y, out float resultX, out float resultY);

	public abstract void InverseTransformPoint(float x, float y, out float resultX, out float resultY);
}
