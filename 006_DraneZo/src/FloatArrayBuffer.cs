/// <summary>
/// Creates a Buffer sized to the array's length, then fills it from that array.
/// </summary>
internal sealed class FloatArrayBuffer : BufferBase
{
	public Buffer Create(float[] intArray)
	{
		Buffer array = (Buffer)(object)base.__nb227e850ba5a021e1f89e4d8(new xaq[1] { (xaq)intArray.Length }, (xaq)this);
		BufferBase.ftxk(array, intArray);
		return array;
	}
}
