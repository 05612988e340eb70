/// <summary>
/// Abstract base for matrix math: decomposing four points into scale, angle and skew, and
/// multiplying.
/// </summary>
internal abstract class MatrixBase {
  public abstract void Decompose(float x1, float y1, float x2, float y2, float x3, float y3, float x4, float y4, out float scaleX, out float scaleY, out float angle, out float skew);
  public abstract obt Multiply(obt left, obt right);
}
