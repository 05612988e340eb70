/*
 * Lets the current AppDomain load dependency assemblies that are embedded as manifest resources of
 * the executing assembly. RegisterResolver attaches ResolveAssembly to AssemblyResolve once. For
 * each request the handler first skips names that already failed, then returns a matching assembly
 * that is already loaded, and otherwise looks the name up in _resNames and loads the image from
 * bytes, passing symbol bytes from _resPdfCom when that map has an entry. Resources whose name
 * ends in a given suffix are deflate-decompressed into memory before loading.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows;

internal static class AssemblyResolver
{
    /// <summary>
    /// Guards _hasAssembliesChecked, because AssemblyResolve can be raised on more than one thread.
    /// </summary>
    static object _lck = new object();
    /// <summary>
    /// Keys are request names whose resolution from resources failed; only the presence of a key
    /// matters, and it makes ResolveAssembly return null at once.
    /// </summary>
    static Dictionary<string, bool> _hasAssembliesChecked = new Dictionary<string, bool>();  // with lock

    /// <summary>
    /// Maps a lowercased lookup key (prefixed with the culture name for satellite assemblies) to
    /// the manifest resource name of the assembly image.
    /// </summary>
    static Dictionary<string, string> _resNames = new Dictionary<string, string>();
    /// <summary>
    /// Uses the same keys as _resNames, mapped to resources whose bytes are passed to Assembly.Load
    /// as the symbol store.
    /// </summary>
    static Dictionary<string, string> _resPdfCom = new Dictionary<string, string>();

    static AssemblyResolver()
    {
        _resNames.Add(StringResolver.GetString(97331807), StringResolver.GetString(97331785));
        _resNames.Add(StringResolver.GetString(97331756), StringResolver.GetString(97331718));
        _resNames.Add(StringResolver.GetString(97331921), StringResolver.GetString(97331916));
    }


    /// <summary>
    /// Null becomes an empty string, so a request with no culture matches an assembly whose culture
    /// name is empty.
    /// </summary>
    static string _AsCulture(System.Globalization.CultureInfo cu)
    {
        return cu == null ? string.Empty : cu.Name;
    }

    /// <summary>
    /// Matches only by simple name and culture, both case-insensitive, so a loaded assembly of any
    /// version or key satisfies the request; returns the first match, or null.
    /// </summary>
    static Assembly _GetLoadedAssembly(System.Reflection.AssemblyName aName)
    {
        foreach (var item in AppDomain.CurrentDomain.GetAssemblies())
        {
            var a2Nm = item.GetName();
            if (string.Equals(a2Nm.Name, aName.Name, StringComparison.InvariantCultureIgnoreCase))
            {
                if (string.Equals(_AsCulture(a2Nm.CultureInfo), _AsCulture(aName.CultureInfo), StringComparison.InvariantCultureIgnoreCase))
                {
                    return item;
                }
            }
        }

        return null;
    }


    /// <summary>
    /// Copies until Read returns 0, using a buffer of 16*1024*5 = 81920 bytes.
    /// </summary>
    static void _CopyStream(Stream input, Stream output)
    {
        byte[] buffer = new byte[16 * 1024 * 5]; // 80KB;
        int read;
        while ( ( read = input.Read( buffer, 0, buffer.Length ) ) > 0 )
        {
            output.Write( buffer, 0, read );
        }
    }

    /// <summary>
    /// For compressed resources, both source streams are disposed before returning, so the content
    /// is copied into a MemoryStream and rewound to 0 for the caller to read and take its Length.
    /// </summary>
    static Stream _GetAsResource(string resName)
    {
        var usingAssm = Assembly.GetExecutingAssembly();

        if (resName.EndsWith( StringResolver.GetString(97331840) ))
        {
            using (var rawS = usingAssm.GetManifestResourceStream(resName))
            using (var zipS = new System.IO.Compression.DeflateStream(rawS, System.IO.Compression.CompressionMode.Decompress ))
            {
                var outS = new MemoryStream();
                _CopyStream(zipS, outS);
                outS.Position = 0;
                return outS;
            }
        }

        return usingAssm.GetManifestResourceStream(resName);
    }

    /// <summary>
    /// Returns null when name is not a key, which callers treat as "not embedded".
    /// </summary>
    static Stream _GetAsResource(Dictionary<string, string> dic, string name)
    {
        string resName;
        if (!dic.TryGetValue(name, out resName)) return null;

        return _GetAsResource(resName);
    }
    /// <summary>
    /// Sizes the buffer from Length, so the stream must be seekable.
    /// </summary>
    static byte[] _ToByteAry(Stream raw)
    {
        byte[] ba = new byte[raw.Length];
        raw.Read(ba, 0, ba.Length);
        return ba;
    }

    static Assembly _ResolveAssm(Dictionary<string, string> NameMap, Dictionary<string, string> CulturePack, AssemblyName aName)
    {
        // Key example: "Foo" with culture "ja-JP" becomes "ja-JP", then the separator, then "foo";
        // the culture part is not lowercased.
        var fileName = aName.Name.ToLowerInvariant();

        if( aName.CultureInfo != null )
        {
            if( !string.IsNullOrEmpty( aName.CultureInfo.Name ) )
            {
                fileName = aName.CultureInfo.Name + StringResolver.GetString(97332086) + fileName;
            }
        }

        byte[] modBA;
        using( var mod = _GetAsResource( NameMap, fileName ) )
        {
            if( mod == null ) return null;
            modBA = _ToByteAry( mod );
        }

        using( var resS = _GetAsResource( CulturePack, fileName ) )
        {
            if( resS != null )
            {
                var resBA = _ToByteAry(resS);
                // Loads the image together with its symbol bytes.
                return Assembly.Load(modBA, resBA);
            }

            return Assembly.Load(modBA);
        }
    }

    public static Assembly ResolveAssembly(object sender, System.ResolveEventArgs args)
    {
        lock( _lck )
        {
            // The lock covers only this check, so two threads can resolve the same name at the
            // same time.
            if( _hasAssembliesChecked.ContainsKey( args.Name ) ) return null;
        }

        var targetAssemblyName = new AssemblyName( args.Name );


        // 既に読み込まれていたら抜ける
        var ls = _GetLoadedAssembly( targetAssemblyName );
        // Returning the loaded instance avoids loading a second copy from bytes.
        if( ls != null ) return ls;

        var assm = _ResolveAssm( _resNames, _resPdfCom, targetAssemblyName );

        if (assm == null)
        {
            // This is recorded before the Assembly.Load below, so if that load raises
            // AssemblyResolve for the same name, the check above returns null instead of
            // recursing.
            lock( _lck ) _hasAssembliesChecked[args.Name] = true;
            
            // リソースから読み込んではいけない Retargetable 参照か？
            if ((targetAssemblyName.Flags & AssemblyNameFlags.Retargetable) != 0)
            {
                // 普通に AssemblyName でロードすることでセカンダリな配置場所のassembly も読み込み可能とする
                assm = Assembly.Load(targetAssemblyName);
            }
        }

        return assm;
    }

    /// <summary>
    ///  先陣を切ってこのアセンブリの外部アセンブリを読み込むことでリソースに埋め込まれた依存ライブラリを透過的に読み込めるようにします
    /// </summary>
    static int _committed = 0;
    public static void RegisterResolver()
    {
        // Interlocked.Exchange lets only the first caller subscribe, so the handler is never
        // attached twice.
        if (Interlocked.Exchange(ref _committed, 1) == 1) return;
        AppDomain.CurrentDomain.AssemblyResolve += new ResolveEventHandler(ResolveAssembly);
    }
}
