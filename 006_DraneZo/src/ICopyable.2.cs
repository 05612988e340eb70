/// <summary>
/// Contract that returns a copy as a plain object, which callers must then cast.
/// </summary>
internal interface ICopyable
{
	object Clone();
}
