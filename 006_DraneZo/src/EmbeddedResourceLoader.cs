using System;
using System.IO;
using System.Reflection;

internal sealed class EmbeddedResourceLoader
{
    public static Stream OpenEmbeddedResource(string folder, string fileName, Assembly assembly)
    {
        // The folder comes before the file name, so folder "Fonts" and file "a.ttf" give
        // "DraneZo.Fonts.a.ttf".
        string name = string.Format("DraneZo.{1}.{0}", fileName, folder);
        Stream manifestResourceStream = assembly.GetManifestResourceStream(name);
        if (manifestResourceStream == null)
        {
            throw new InvalidOperationException($"Cannot find resource '{name}'.");
        }

        return manifestResourceStream;
    }
}
