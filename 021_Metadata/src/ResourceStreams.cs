using System;
using System.IO;

/// <summary>
/// Provides application-specific settings.
/// </summary>
internal static class ResourceStreams
{
    private static ResourceSource resourceSource;
    [ThreadStatic]
    private static Stream resourceStream;

    /// <summary>
    /// Returns a license client.
    /// </summary>
    /// <returns>The license client.</returns>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public static LicenseClient CreateAccessor()
    {
        if (resourceSource == null)
        {
            resourceSource = new ResourceSource();
        }

        return new LicenseClient(resourceSource);
    }

    /// <summary>
    /// Returns the key of the embedded resource.
    /// </summary>
    /// <returns>The key of the embedded resource.</returns>
    public static string GetResourceKey()
    {
        return StringTable.GetTagName(-510266677);
    }

    /// <summary>
    /// Returns the decrypted embedded resource.
    /// </summary>
    /// <returns>The decrypted embedded resource stream.</returns>
    public static Stream GetResourceStream()
    {
        if (resourceStream == null)
        {
            resourceStream = EmbeddedPayloadReader.WrapDecrypted(typeof(ResourceStreams).Assembly.GetManifestResourceStream("54ba57ab185f42529027f5ad8044a085"), new byte[] { 0x00 /* RESOURCE_KEY_PLACEHOLDER */ }, GetResourceKey());
        }
        return resourceStream;
    }
}
