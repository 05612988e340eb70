/// <summary>
/// Extends bpi and requires subclasses to supply a source name string.
/// </summary>
internal abstract class TextSourceBase : bpi
{
	internal abstract string GetSourceName();
}
