/// <summary>
/// Two overloads: the float form scales x, y and z by w and ignores the second vector; the Vector4
/// form multiplies left's three components by right's and keeps left's W.
/// </summary>
internal sealed class TransformMath : MatrixTransformBase
{
	public override void __n7102807eefa71fabad004834(float x, float y, float z, float w, float x2, float y2, float z2, float w2, out float resultX, out float resultY, out float resultZ, out float resultW)
	{
		// For x=1, y=2, z=3, w=2 the outputs are 2, 4, 6 and 2.
		resultX = w * x;
		resultY = w * y;
		resultZ = w * z;
		resultW = w;
	}

	public override Vector4 __n7102807eefa71fabad004834(Vector4 left, Vector4 right)
	{
		return new Vector4(new Vector3(left.gzol, left.Y, left.gzon) * new Vector3(right.gzol, right.Y, right.gzon), left.W);
	}
}
