/*
 * Opens embedded resource streams from the assembly that defines DocumentWriter4 and loads them
 * into ResourceEntry5 objects. Every Add method passes its own name, looked up through
 * StringDecoder2, to LoadResourceStream and hands the stream to SetBuffer.
 */
#nullable disable
using System.Reflection;

internal sealed class EmbeddedResourceLoader2
{
    private static EmbeddedResourceLoader2 instance = new EmbeddedResourceLoader2();

    /// <summary>
    /// The second argument to Environment2.OpenResource is also a string from StringDecoder2, and
    /// every resource opened here shares it.
    /// </summary>
    public static System.IO.Stream LoadResourceStream(string a) => Environment2.OpenResource(a, StringDecoder2.GetString(1580860396), typeof(DocumentWriter4).GetTypeInfo().Assembly);

    public static void AddIconResource(ResourceEntry5 a) => a.SetBuffer(LoadResourceStream(StringDecoder2.GetString(1580909261)));

    public static void AddTextResource(ResourceEntry5 a) => a.SetBuffer(LoadResourceStream(StringDecoder2.GetString(1580909059)));

    public static void AddSoundResource(ResourceEntry5 a) => a.SetBuffer(LoadResourceStream(StringDecoder2.GetString(1580909174)));

    public static void AddFontResource(ResourceEntry5 a) => a.SetBuffer(LoadResourceStream(StringDecoder2.GetString(1580909301)));

    public static void AddImageResource(ResourceEntry5 a) => a.SetBuffer(LoadResourceStream(StringDecoder2.GetString(1580909098)));

    public static void AddDataResource(ResourceEntry5 a) => a.SetBuffer(LoadResourceStream(StringDecoder2.GetString(1580909214)));
}
