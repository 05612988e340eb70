/// <summary>
/// Opens an assembly's manifest resource whose name is formatted from a prefix and a name, and
/// throws InvalidOperationException with that name when no such resource exists; the caller owns
/// the returned stream.
/// </summary>
sealed class EmbeddedResourceLoader2
{
    public static System.IO.Stream OpenEmbeddedResource(string resourceName, string resourcePrefix, System.Reflection.Assembly assembly)
    {
        string primaryBaseUri = string.Format(StringTable5.Lookup(-844903623), resourcePrefix, resourceName);
        System.IO.Stream json = assembly.GetManifestResourceStream(primaryBaseUri);
        if (json == null)
        {
            string format = string.Format(StringTable5.Lookup(-844999711), primaryBaseUri);
            throw new System.InvalidOperationException(format);
        }

        return json;
    }
}
