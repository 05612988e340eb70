using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

/// <summary>
/// Caches images and page resources either inline as text or as requests attached to the observers,
/// depending on Mode.
/// </summary>
internal sealed class ResourceCache2 : IStreamTextCodec
{
    private readonly List<string> cachedNames = new List<string>();
    private readonly Queue<string> pendingTexts = new Queue<string>();
    private readonly Queue<string> pendingNames = new Queue<string>();
    private readonly Dictionary<string, string> entries = new Dictionary<string, string>();
    private readonly IObserverRegistry2 observers;
    private readonly Encoding encoding;
    private readonly ConfigNode4 encoder;
    internal int[] Indices;
    internal CacheMode Mode;
    protected static readonly char[] InvalidNameChars;

    internal ResourceCache2(Encoding a, IObserverRegistry2 b)
    {
        this.observers = b;
        this.encoding = a;
        // Mode still holds its default value here, so this initial encoder setting follows that
        // value; an undefined Mode throws.
        ConfigNode4 node = new ConfigNode4(StringTable5.Lookup(-845051002));
        node.eiqs(ResourceCache2.IsDeferred(this.Mode) ? null : StringTable5.Lookup(-844740420));
        this.encoder = node;
    }

    bool IStreamTextCodec.TryLookup(string a, ref string b)
    {
        if (!this.entries.ContainsKey(a))
        {
            // A miss leaves b unchanged.
            return false;
        }
        b = this.entries[a];
        return true;
    }

    void IStreamTextCodec.__nbae1d3bdab74ccc113f5d8ab(string a, string b)
    {
        // The first value stored for a key wins; later adds with the same key are ignored.
        if (!this.entries.ContainsKey(a))
        {
            this.entries.Add(a, b);
        }
    }

    string IStreamTextCodec.ReadText(Stream a, string b)
    {
        return this.CachePageLink(Convert.ToBase64String(StreamHelpers.ReadAllBytes(a)), b);
    }

    string IStreamTextCodec.Encode(byte[] a, ImageFormat2 b, string c)
    {
        return this.CacheFileOutput(Convert.ToBase64String(a), b, c, ProcessingOption.None);
    }

    string IStreamTextCodec.Decode(byte[] a, ImageFormat2 b, string c)
    {
        return this.CacheFileOutput(Convert.ToBase64String(a), b, c, ProcessingOption.Normalize);
    }

    ConfigNode4 IStreamTextCodec.GetEncoder()
    {
        return (ConfigNode4)this.encoder.Clone();
    }

    void IStreamTextCodec.WriteStream(Stream a, string b)
    {
        this.FlushQueue(StreamHelpers.ReadAllText(a, this.encoding), b);
    }

    string IStreamTextCodec.ReadToken(Stream stream, string name)
    {
        return this.ReadCachedValue(StreamHelpers.ReadAllText(stream, this.encoding), name);
    }

    string IStreamTextCodec.GetSeparator()
    {
        return this.BeginSession();
    }

    string IStreamTextCodec.FormatRange(int page, int id)
    {
        return this.BuildKey(page, id);
    }

    internal string CachePageLink(string fileName, string dest)
    {
        // In Embedded mode the link is returned inline, and no name is recorded and no request is
        // sent.
        if (ResourceCache2.IsEmbedded(this.Mode))
        {
            return ResourceCache2.FormatInline(StringTable5.Lookup(-844941431), fileName);
        }
        // A name already saved is returned without a second save request.
        if (this.cachedNames.Contains(dest))
        {
            return dest;
        }
        ResourceCache2.ValidateName(ref dest);
        this.cachedNames.Add(dest);
        string text = dest;
        // The suffix goes only on the saved file name; the caller still gets dest as validated.
        if (text.EndsWith(StringTable5.Lookup(-844748579)))
        {
            text += StringTable5.Lookup(-845050989);
        }
        SaveRequest message = new SaveRequest(fileName, text, this.encoding);
        this.observers.Attach(message);
        return dest;
    }

    internal string CacheFileOutput(string text, ImageFormat2 formatFlags, string name, ProcessingOption rendListFlag)
    {
        string text2 = ResourceCache2.GetFormatName(formatFlags);
        if (ResourceCache2.IsEmbedded(this.Mode))
        {
            return ResourceCache2.FormatInline(text2, text);
        }
        // The request carries the name as passed; validation and normalization change only the
        // returned name.
        ConvertRequest message = new ConvertRequest(text, name, text2, this.encoding);
        this.observers.Attach(message);
        ResourceCache2.ValidateName(ref name);
        if (rendListFlag == ProcessingOption.Normalize)
        {
            name = ResourceCache2.NormalizeName(name);
        }
        return name;
    }

    internal void FlushQueue(string pngDataString, string name)
    {
        // Outside deferred mode the data goes out at once, and the pending queues are not drained.
        if (!ResourceCache2.IsDeferred(this.Mode))
        {
            FlushRequest message = new FlushRequest(pngDataString, name, this.encoding);
            this.observers.Attach(message);
            return;
        }
        // Texts and names pair up by queue position, so both queues must stay the same length.
        while (this.pendingTexts.Count > 0)
        {
            string text = this.pendingTexts.Dequeue().Replace(StringTable5.Lookup(-845050971), pngDataString);
            this.SendResult(text, this.pendingNames.Dequeue());
        }
    }

    internal string ReadCachedValue(string text, string name)
    {
        // PrepareText enqueues the text before the name is enqueued here, keeping the two queues
        // aligned.
        string item = this.PrepareText(text);
        this.pendingNames.Enqueue(name);
        if (ResourceCache2.IsDeferred(this.Mode))
        {
            // In deferred mode the result is sent later, by FlushQueue.
            return name;
        }
        return this.SendResult(item, name);
    }

    private static string GetFormatName(ImageFormat2 a)
    {
        switch (a)
        {
            default:
                break;
            case ImageFormat2.Png:
                return StringTable5.Lookup(-844738684);
            case ImageFormat2.Jpeg:
                return StringTable5.Lookup(-844738572);
            case ImageFormat2.Gif:
                return StringTable5.Lookup(-844738653);
            case ImageFormat2.Bmp:
                return StringTable5.Lookup(-844738669);
            case ImageFormat2.Tiff:
                return StringTable5.Lookup(-844738637);
            case ImageFormat2.Svg:
                return StringTable5.Lookup(-845050949);
            case ImageFormat2.Emf:
                return StringTable5.Lookup(-845048757);
            case ImageFormat2.Wmf:
                return StringTable5.Lookup(-844764385);
        }
        // Any format outside the listed cases throws.
        throw new ApplicationException(StringTable5.Lookup(-845048742));
    }

    private static string NormalizeName(string path)
    {
        // The path is left unchanged if it lacks the token or already holds its replacement.
        if (!path.Contains(StringTable5.Lookup(-844755696)) || path.Contains(StringTable5.Lookup(-844711639)))
        {
            return path;
        }
        return path.Replace(StringTable5.Lookup(-844755696), StringTable5.Lookup(-844711639));
    }

    private static string FormatInline(string name, string text)
    {
        return string.Format(StringTable5.Lookup(-845048828), name, text);
    }

    private string SendResult(string text, string name)
    {
        ResultRequest message = new ResultRequest(text, name, this.encoding);
        this.observers.Detach(message);
        return name;
    }

    private string PrepareText(string text)
    {
        bool flag = ResourceCache2.IsDeferred(this.Mode);
        if (flag)
        {
            // Markers are searched case-insensitively, and a missing marker throws.
            int num = text.IndexOf(StringTable5.Lookup(-845048806), StringComparison.OrdinalIgnoreCase);
            if (num == -1)
            {
                throw new ApplicationException(StringTable5.Lookup(-845048627));
            }
            int num2 = text.IndexOf(StringTable5.Lookup(-844706391), num, StringComparison.OrdinalIgnoreCase);
            if (num2 == -1)
            {
                throw new ApplicationException(StringTable5.Lookup(-845048690));
            }
            // The removed span runs two characters past the end marker's start; for a start at 10
            // and an end marker at 40 it is the 32 characters at 10 to 41.
            num2 += 2;
            string oldValue = text.Substring(num, num2 - num);
            // Replace removes every occurrence of that span, not only the first.
            text = text.Replace(oldValue, string.Empty);
            text = text.Replace(StringTable5.Lookup(-845048511), StringTable5.Lookup(-845048492));
        }
        this.pendingTexts.Enqueue(text);
        return text;
    }

    protected static void ValidateName(ref string a)
    {
        if (a == null)
        {
            // Null is treated as an empty name, which passes the check.
            a = string.Empty;
        }
        if (a.IndexOfAny(ResourceCache2.InvalidNameChars) > -1)
        {
            throw new ApplicationException(StringTable5.Lookup(-845048565));
        }
    }

    internal void ClearCache(int page)
    {
        // The page number is ignored; every entry is cleared.
        this.entries.Clear();
    }

    internal string BuildKey(int page, int id)
    {
        // Each call resets the encoder setting, so clones from GetEncoder reflect the most recent
        // BuildKey or BeginSession.
        if (ResourceCache2.IsDeferred(this.Mode))
        {
            this.encoder.eiqs(null);
            return null;
        }
        this.encoder.eiqs(StringTable5.Lookup(-844740420));
        // The unformatted template is filled with the key text built from page and id.
        string arg = this.GetTemplate(false);
        string text = string.Format(StringTable5.Lookup(-845048430), page, id);
        string result = string.Format(arg, text);
        return result;
    }

    internal string BeginSession()
    {
        if (ResourceCache2.IsDeferred(this.Mode))
        {
            this.encoder.eiqs(null);
            return null;
        }
        this.encoder.eiqs(StringTable5.Lookup(-844740420));
        return this.GetTemplate(true);
    }

    private string GetTemplate(bool start)
    {
        string text = StringTable5.Lookup(-845048407);
        if (start)
        {
            // For a session start the template's placeholder is filled with an empty string.
            return string.Format(text, string.Empty);
        }
        return text;
    }

    private static bool IsEmbedded(CacheMode a)
    {
        switch (a)
        {
            default:
                break;
            case CacheMode.Embedded:
                return true;
            case CacheMode.Deferred:
                return false;
            case CacheMode.External:
                return false;
        }
        throw new ApplicationException(StringTable5.Lookup(-845048252));
    }

    /// <summary>
    /// Embedded also counts as deferred, so Embedded mode both inlines and defers.
    /// </summary>
    private static bool IsDeferred(CacheMode a)
    {
        switch (a)
        {
            default:
                break;
            case CacheMode.Embedded:
                return true;
            case CacheMode.Deferred:
                return true;
            case CacheMode.External:
                return false;
        }
        throw new ApplicationException(StringTable5.Lookup(-845048252));
    }
}
