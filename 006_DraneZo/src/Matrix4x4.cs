/// <summary>
/// A four-by-four matrix of int entries named by row then column. A default instance is all zeros,
/// not the identity.
/// </summary>
internal struct Matrix4x4
{
	public int M11;

	public int M12;

	public int M13;

	public int M14;

	public int M21;

	public int M22;

	public int M23;

	public int M24;

	public int M31;

	public int M32;

	public int M33;

	public int M34;

	public int M41;

	public int M42;

	public int M43;

	public int M44;
}
