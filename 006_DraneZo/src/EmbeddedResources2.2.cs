/*
 * Opens resources embedded in the executing assembly through PlatformHelper, always with the same
 * fixed second argument. Each Load method opens one fixed resource name and hands the resulting
 * stream to the given entry's bjoo. OpenResource can also be called directly with any resource
 * name.
 */
using System.IO;
using System.Reflection;


sealed class EmbeddedResources2
{
    private static EmbeddedResources2 instance = new EmbeddedResources2();

    public static Stream OpenResource(string resourceName)
    {
        Stream stream = PlatformHelper.OpenEmbeddedResourceIn(resourceName, StringTable5.Lookup(-844400049),
                                Assembly.GetExecutingAssembly());
        return stream;
    }

    public static void LoadHeader(ArchiveEntry2 entry)
    {
        entry.bjoo(OpenResource(StringTable5.Lookup(-844416375)));
    }

    public static void LoadFooter(ArchiveEntry2 entry)
    {
        entry.bjoo(OpenResource(StringTable5.Lookup(-844416270)));
    }

    public static void LoadStyles(ArchiveEntry2 entry)
    {
        entry.bjoo(OpenResource(StringTable5.Lookup(-844416283)));
    }

    public static void LoadScripts(ArchiveEntry2 entry)
    {
        entry.bjoo(OpenResource(StringTable5.Lookup(-844416339)));
    }

    public static void LoadIcons(ArchiveEntry2 entry)
    {
        entry.bjoo(OpenResource(StringTable5.Lookup(-844416163)));
    }

    public static void LoadTemplates(ArchiveEntry2 entry)
    {
        entry.bjoo(OpenResource(StringTable5.Lookup(-844416190)));
    }
}
