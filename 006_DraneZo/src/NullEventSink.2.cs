/// <summary>
/// Event sink whose handlers all do nothing.
/// </summary>
internal sealed class NullEventSink : IPdfTextWriter, IEventSink
{
    /// <summary>
    /// Ignores every argument, so a null location info or any image number is accepted without a
    /// check.
    /// </summary>
    public void OnIntTriple(object arg, int left, int top, int imageNum, ILocationInfo textProperties)
	{
	}

    public void OnImage(object image, ILocationInfo textProperties)
	{
	}

    public void OnImageContent(object image, string content, int left, int top, ILocationInfo textProperties)
	{
	}

    public void OnStringInt(object arg, string content, int top, ILocationInfo textProperties)
	{
	}

    public void OnStringIntFlags(object arg, string content, int pNumber, bool OCG, bool artifact, ILocationInfo textProperties)
	{
	}

    /// <summary>
    /// Takes artifact before OCG, the reverse of OnStringIntFlags; nothing here reads either flag,
    /// so the order matters only to callers.
    /// </summary>
    public void OnStringPairFlags(object arg, string ftpFile, string alterContent, int pNumber, bool artifact, bool OCG, ILocationInfo textProperties)
	{
	}

    public void OnNamedPair(object arg, string str, string font, ILocationInfo textProperties)
	{
	}

    public void OnStringBool(object arg, string fileName, bool alterContent, ILocationInfo textProperties)
	{
	}

    public void OnString(object arg, string fileName, ILocationInfo textProperties)
	{
	}

    public void OnNamedValue(object arg, string annotationName, string destinationName, ILocationInfo textProperties)
	{
	}

    /// <summary>
    /// Returns without touching the context, so repeated calls or a null context have no effect.
    /// </summary>
    public void OnObject(object context)
	{
	}
}
