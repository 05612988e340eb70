/// <summary>
/// Processes a byte array with an untyped parameter array and returns bytes.
/// </summary>
internal interface IStreamFilter2
{
	byte[] Process(byte[] data, object[] parameters);
}
