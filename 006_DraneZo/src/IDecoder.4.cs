/// <summary>
/// Contract with a single method that maps one string to another.
/// </summary>
internal interface IDecoder
{
	string Decode(string p0);
}
