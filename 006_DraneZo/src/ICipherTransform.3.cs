/// <summary>
/// Transforms a byte array using a caller-supplied array of object parameters.
/// </summary>
internal interface ICipherTransform
{
	byte[] Transform(byte[] data, object[] parameters);
}
