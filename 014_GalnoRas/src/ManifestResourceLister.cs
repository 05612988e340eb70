/*
 * Lists the manifest resource names of an assembly. For the assembly that holds this class, extra
 * names are appended.
 */
using System.Diagnostics.CodeAnalysis;
using System.Reflection;

internal static class ManifestResourceLister
{
    static readonly Assembly ownAssembly;

    static ManifestResourceLister()
        => ownAssembly = typeof(ManifestResourceLister).Assembly;

    [SuppressMessage("Microsoft.Usage", "CA2208:InstantiateArgumentExceptionsCorrectly", Justification = "Incorrect analyzer behavior.")]
    static string[] GetResourceNames(Assembly assembly)
    {
        var arr = assembly.GetManifestResourceNames();

        // Other assemblies get their names unchanged.
        if (assembly != ownAssembly)
            return arr;

        // The extra names come from one resource string split on '|' and are appended after the
        // real names. For example, an array of 5 names plus a two-item string grows to 7.
        var m = ResourceStrings.GetString(1061150236).Split(new[] { '|' });
        var l = arr.Length;
        var cnt = m.Length;
        System.Array.Resize(ref arr, l + cnt);

        for (var i = 0; i != cnt; i++)
            arr[l + i] = m[i];

        return arr;
    }
    [SuppressMessage("Microsoft.Usage", "CA2208:InstantiateArgumentExceptionsCorrectly", Justification = "Incorrect analyzer behavior.")]
    internal static string[] ListResourceNames(Assembly assembly)
    {
        var arr = GetResourceNames(assembly);
        return arr;
    }
}
