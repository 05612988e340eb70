/*
 * Holds writer settings as plain fields behind paired getter and setter methods, which store
 * values without checks. The constructor seeds three of them: the base path becomes the process's
 * current working directory at construction time, the serializer becomes a new TextWriterFactory2,
 * and the secondary flag is set false. The host, viewport, enabled flag and session keep their
 * default values until a caller sets them.
 */
using System.IO;

internal sealed class DocumentContext3 : WriterSettings
{
    private Url host;

    private ResourceResolver3 viewport;

    private bool isEnabled;

    private ISerializer2 resolver;

    private bool secondaryFlag;

    private DocumentSession2 scope;

    private string basePath;

    /// <summary>
    /// The working directory is read once here, so a later change of directory does not alter the
    /// stored base path.
    /// </summary>
    public DocumentContext3()
    {
        __n91bc841b2ce7a3a469e326db(Directory.GetCurrentDirectory());
        __n9ed1f0ab70019e72cbb9185e(new TextWriterFactory2());
        __nac2b26f26d6d473e18c86a7e(false);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public Url Host()
    {
        return host;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public void __n8a553eb2f028f2981103b592(Url value)
    {
        host = value;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public ResourceResolver3 Viewport()
    {
        return viewport;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public void __ne0e6de5672734b7586c8e902(ResourceResolver3 value)
    {
        viewport = value;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public bool IsEnabled()
    {
        return isEnabled;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public void __n284e64bca7eeb55944e6f73c(bool value)
    {
        isEnabled = value;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public ISerializer2 Resolver()
    {
        return resolver;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public void __n9ed1f0ab70019e72cbb9185e(ISerializer2 value)
    {
        resolver = value;
    }

    /// <summary>
    /// Reads the secondary flag, which the constructor sets to false.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    public bool __nd03daa62c80acee38c9fa079()
    {
        return secondaryFlag;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public void __nac2b26f26d6d473e18c86a7e(bool value)
    {
        secondaryFlag = value;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public DocumentSession2 Scope()
    {
        return scope;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public void __n8bef6fa69e90165da786b50e(DocumentSession2 value)
    {
        scope = value;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public string BasePath()
    {
        return basePath;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public void __n91bc841b2ce7a3a469e326db(string value)
    {
        basePath = value;
    }
}
