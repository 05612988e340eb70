/*
 * Every member forwards its work to a ResourceInvoker returned by ResourceHost2 and holds no logic
 * of its own. Each call packs its arguments into an object array, with this first for instance
 * members. It passes that array to the invoker along with the stream from ResourceHost2.bugc and a
 * fixed key string, and the key alone selects which routine runs. Members with no result call
 * hkty. Members with a result call hktl and cast the returned object to the declared type. The
 * static constructor makes one such call before the type is first used.
 */
using System;
using System.IO;
using System.Reflection;
using System.Xml;

internal sealed class EmbeddedResourceLoader
{
    private string[] items;
    private string text;
    private DateTime firstDate;
    private DateTime secondDate;
    private bool flag;
    private static EmbeddedResourceLoader instance;
    private static ResourceCache<string> primaryCache;
    private static ResourceCache<string> secondaryCache;
    private static readonly ResourceEntry[] entries;

    /// <summary>
    /// Runs once, before the first static member access or instance creation, and passes null as
    /// the argument array, so the keyed routine gets no parameters.
    /// </summary>
    static EmbeddedResourceLoader()
    {
        // Each member calls the ResourceHost2 accessors again instead of keeping the invoker or
        // the stream in a field.
        ResourceInvoker invoker = ResourceHost2.dje_zQAUAKZAE2SRZCPT7ZAJUDPMXDQDG794B797EFS72882SJYK6YBZECVA63XHQ_ejd();
        Stream stream = ResourceHost2.bugc();
        string methodName = "m3sS<.Ouol";
        // hkty is used here because nothing is returned. Value-returning members use hktl instead.
        invoker.hkty(stream, methodName, null);
    }

    /// <summary>
    /// This instance goes first in the array, so the keyed routine can act on it. The text and the
    /// assembly follow in parameter order.
    /// </summary>
    internal void DispatchByName(string text, Assembly assembly)
    {
        object[] parameters = new object[] { this, text, assembly };
        ResourceInvoker invoker = ResourceHost2.dje_zQAUAKZAE2SRZCPT7ZAJUDPMXDQDG794B797EFS72882SJYK6YBZECVA63XHQ_ejd();
        Stream stream = ResourceHost2.bugc();
        string methodName = "Ago8_.Ouop";
        invoker.hkty(stream, methodName, parameters);
    }

    internal void DispatchStream(Stream stream)
    {
        object[] parameters = new object[] { this, stream };
        ResourceInvoker invoker = ResourceHost2.dje_zQAUAKZAE2SRZCPT7ZAJUDPMXDQDG794B797EFS72882SJYK6YBZECVA63XHQ_ejd();
        // The local is named stream_ because the parameter already uses the name stream. The
        // parameter travels inside the array, and this locally fetched stream is the one passed as
        // hkty's first argument.
        Stream stream_ = ResourceHost2.bugc();
        string methodName = "<%0@M.OuoB";
        invoker.hkty(stream_, methodName, parameters);
    }

    /// <summary>
    /// Static, so no instance is packed and the argument array is null. The result is cast directly
    /// to ConfigResource: a null result stays null, and an object of another type throws
    /// InvalidCastException.
    /// </summary>
    internal static ConfigResource LoadConfig()
    {
        return (ConfigResource)ResourceHost2.dje_zQAUAKZAE2SRZCPT7ZAJUDPMXDQDG794B797EFS72882SJYK6YBZECVA63XHQ_ejd().hktl(ResourceHost2.bugc(), "LFFc+.Oup'", null);
    }

    internal static ConfigResource LoadDefaults()
    {
        return (ConfigResource)ResourceHost2.dje_zQAUAKZAE2SRZCPT7ZAJUDPMXDQDG794B797EFS72882SJYK6YBZECVA63XHQ_ejd().hktl(ResourceHost2.bugc(), "fI8@'.Oup*", null);
    }

    /// <summary>
    /// The result is unboxed to bool, so a null return from hktl would throw NullReferenceException
    /// here.
    /// </summary>
    private bool ReadStream(Stream stream)
    {
        object[] parameters = new object[] { this, stream };
        bool result = (bool)ResourceHost2.dje_zQAUAKZAE2SRZCPT7ZAJUDPMXDQDG794B797EFS72882SJYK6YBZECVA63XHQ_ejd().hktl(ResourceHost2.bugc(), "D(.\"f.Oup,", parameters);
        return result;
    }

    private static string ResolvePath(string path)
    {
        object[] parameters = new object[] { path };
        string result = (string)ResourceHost2.dje_zQAUAKZAE2SRZCPT7ZAJUDPMXDQDG794B797EFS72882SJYK6YBZECVA63XHQ_ejd().hktl(ResourceHost2.bugc(), "Rjfm?.Oup>", parameters);
        return result;
    }

    /// <summary>
    /// The three Matches overloads each send their own key. The two-string, three-string and
    /// byte-array versions therefore reach different routines even though the names match.
    /// </summary>
    private static bool Matches(string l_id, string r_id)
    {
        object[] parameters = new object[] { l_id, r_id };
        bool result = (bool)ResourceHost2.dje_zQAUAKZAE2SRZCPT7ZAJUDPMXDQDG794B797EFS72882SJYK6YBZECVA63XHQ_ejd().hktl(ResourceHost2.bugc(), ">:D*T.Oup=", parameters);
        return result;
    }

    private static bool Matches(string l_id, string r_id, string defs)
    {
        object[] parameters = new object[] { l_id, r_id, defs };
        bool result = (bool)ResourceHost2.dje_zQAUAKZAE2SRZCPT7ZAJUDPMXDQDG794B797EFS72882SJYK6YBZECVA63XHQ_ejd().hktl(ResourceHost2.bugc(), "].#9_.Ouq7", parameters);
        return result;
    }

    private static bool Matches(byte[] data1, byte[] data2, string defs)
    {
        object[] parameters = new object[] { data1, data2, defs };
        bool result = (bool)ResourceHost2.dje_zQAUAKZAE2SRZCPT7ZAJUDPMXDQDG794B797EFS72882SJYK6YBZECVA63XHQ_ejd().hktl(ResourceHost2.bugc(), "XsknR.OuqB", parameters);
        return result;
    }

    /// <summary>
    /// The name and the assembly are packed in parameter order, and whatever object hktl returns is
    /// cast to Stream.
    /// </summary>
    private static Stream GetResourceStream(string name, Assembly asm)
    {
        object[] parameters = new object[] { name, asm };
        Stream result = (Stream)ResourceHost2.dje_zQAUAKZAE2SRZCPT7ZAJUDPMXDQDG794B797EFS72882SJYK6YBZECVA63XHQ_ejd().hktl(ResourceHost2.bugc(), "(+Cdd.Ouq<", parameters);
        return result;
    }

    private static string GetResourceText(string name, Assembly asm)
    {
        object[] parameters = new object[] { name, asm };
        string result = (string)ResourceHost2.dje_zQAUAKZAE2SRZCPT7ZAJUDPMXDQDG794B797EFS72882SJYK6YBZECVA63XHQ_ejd().hktl(ResourceHost2.bugc(), "E%*=i.Ouph", parameters);
        return result;
    }

    private static string GetAssemblyKey(Assembly asm)
    {
        object[] parameters = new object[] { asm };
        string result = (string)ResourceHost2.dje_zQAUAKZAE2SRZCPT7ZAJUDPMXDQDG794B797EFS72882SJYK6YBZECVA63XHQ_ejd().hktl(ResourceHost2.bugc(), "r@'9L.Ouph", parameters);
        return result;
    }

    private static Stream OpenAssemblyResource(Assembly assembly, string path)
    {
        object[] parameters = new object[] { assembly, path };
        Stream result = (Stream)ResourceHost2.dje_zQAUAKZAE2SRZCPT7ZAJUDPMXDQDG794B797EFS72882SJYK6YBZECVA63XHQ_ejd().hktl(ResourceHost2.bugc(), "0e\"Y*.Oupg", parameters);
        return result;
    }

    private static Stream OpenAssemblyFile(string assembly_path)
    {
        object[] parameters = new object[] { assembly_path };
        Stream result = (Stream)ResourceHost2.dje_zQAUAKZAE2SRZCPT7ZAJUDPMXDQDG794B797EFS72882SJYK6YBZECVA63XHQ_ejd().hktl(ResourceHost2.bugc(), ")(@*g.Oupj", parameters);
        return result;
    }

    /// <summary>
    /// rss and fileName are packed in that order. The result is cast to
    /// ResourceCache&lt;string&gt;, the same type as primaryCache and secondaryCache.
    /// </summary>
    private static ResourceCache<string> LoadCache(string rss, string fileName)
    {
        object[] parameters = new object[] { rss, fileName };
        ResourceCache<string> result = (ResourceCache<string>)ResourceHost2.dje_zQAUAKZAE2SRZCPT7ZAJUDPMXDQDG794B797EFS72882SJYK6YBZECVA63XHQ_ejd().hktl(ResourceHost2.bugc(), "YUM+T.Oupi", parameters);
        return result;
    }

    /// <summary>
    /// The query is the only element, and the result is cast to XmlNodeList.
    /// </summary>
    private static XmlNodeList SelectNodes(string query)
    {
        object[] parameters = new object[] { query };
        XmlNodeList result = (XmlNodeList)ResourceHost2.dje_zQAUAKZAE2SRZCPT7ZAJUDPMXDQDG794B797EFS72882SJYK6YBZECVA63XHQ_ejd().hktl(ResourceHost2.bugc(), "^*tTb.Ouq'", parameters);
        return result;
    }

    private static bool Exists(string path)
    {
        object[] parameters = new object[] { path };
        bool result = (bool)ResourceHost2.dje_zQAUAKZAE2SRZCPT7ZAJUDPMXDQDG794B797EFS72882SJYK6YBZECVA63XHQ_ejd().hktl(ResourceHost2.bugc(), "3[lU3.Ouq&", parameters);
        return result;
    }

    /// <summary>
    /// Pairs a name with a location. Both fields are readonly and set only through the constructor,
    /// and this is the element type of the static entries array.
    /// </summary>
    private struct ResourceEntry
    {
        internal readonly string Name;
        internal readonly string Location;
        internal ResourceEntry(string name, string location)
        {
            Name = name;
            Location = location;
        }
    }
}
