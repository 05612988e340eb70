using System.Runtime.InteropServices;

[ComVisible(true)]
[Exposure(ExposureLevel.All)]
internal abstract class BinaryEncoder
{
	/// <summary>
	/// The length is passed alongside the source rather than read from it.
	/// </summary>
	public abstract byte[] Encode(abfc source, int length);
}
