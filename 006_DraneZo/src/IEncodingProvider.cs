/// <summary>
/// Turns a CharClassMatcher into a byte array in one call.
/// </summary>
internal interface IEncodingProvider
{
	byte[] Encode(CharClassMatcher matcher);
}
