/// <summary>
/// Abstract base exposing a URI's scheme, host and path, plus whether it is absolute.
/// </summary>
internal abstract class IUriParts
{public abstract string GetScheme();
	public abstract string GetHost();
	public abstract string GetPath();
	public abstract bool IsAbsolute();
}
