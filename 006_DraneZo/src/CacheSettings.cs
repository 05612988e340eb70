/*
 * Holds a settings record, a rule that checks a context, a per-index marker and a factory that
 * turns filter descriptors into filter objects. CacheSettings only stores values through get/set
 * pairs, and no other type here reads it. DiqCheckRule claims a context only when it wraps an
 * ArrayNode2, and passes it on only when a check on its scope succeeds. SlotTracker keeps one flag
 * per segment of a PathSegmentList, sized once at construction. ResultFactory3 maps a kind, a name
 * or a nested descriptor to an IStreamFilter2, chaining the filters when the descriptor holds a
 * list.
 */
using System;
using System.Text;

#region interno
internal sealed class CacheSettings
{
    private ItemHolder3 primaryStore;
    private string host;
    private string path;
    private string key;
    private ItemHolder3 fallbackStore;
    private int capacity;
    private double[] weights;
    private double[] limits;
    private double[] scores;
    private double[] samples;
    private double ratio;
    private int offset;
    private int size;
    private string label;
    private string prefix;
    private string suffix;
    private string region;
    private bool enabled;
    private int retries;
    private int timeout;
    private int priority;
    private string owner;
    private bool isLocked;
   
    
    /// <summary>
    /// Only the primary store is created here, so the fallback store, the strings and the arrays
    /// stay null until their setters run.
    /// </summary>
    public CacheSettings() { this.primaryStore = new ItemHolder3(); }

    public ItemHolder3 GetPrimaryStore() { return primaryStore; }

    public void SetPrimaryStore(ItemHolder3 value) { this.primaryStore = value; }

    public ItemHolder3 GetFallbackStore() { return fallbackStore; }

    public void SetFallbackStore(ItemHolder3 value) { this.fallbackStore = value; }

    public string GetHost() { return host; }

    public void SetHost(string value) { this.host = value; }

    public string GetPath() { return path; }

    public void SetPath(string value) { this.path = value; }

    public string GetKey() { return key; }

    public void SetKey(string value) { this.key = value; }

    public int GetCapacity() { return capacity; }

    public void SetCapacity(int value) { this.capacity = value; }

    /// <summary>
    /// The array reference itself is returned and stored, so a caller who changes an element
    /// changes this object's data too; the other array accessors behave the same way.
    /// </summary>
    public double[] GetWeights() { return weights; }

    public void SetWeights(double[] value) { this.weights = value; }

    public double[] GetLimits() { return limits; }

    public void SetLimits(double[] value) { this.limits = value; }

    public double[] GetScores() { return scores; }

    public void SetScores(double[] value) { this.scores = value; }

    public double[] GetSamples() { return samples; }

    public void SetSamples(double[] value) { this.samples = value; }

    public double GetRatio() { return ratio; }

    public void SetRatio(double value) { this.ratio = value; }

    public int GetOffset() { return offset; }

    public void SetOffset(int value) { this.offset = value; }

    public int GetSize() { return size; }

    public void SetSize(int value) { this.size = value; }

    public string GetLabel() { return label; }

    public void SetLabel(string value) { this.label = value; }

    public string GetPrefix() { return prefix; }

    public void SetPrefix(string value) { this.prefix = value; }

    public string GetSuffix() { return suffix; }

    public void SetSuffix(string value) { this.suffix = value; }

    public string GetRegion() { return region; }

    public void SetRegion(string value) { this.region = value; }

    public bool IsEnabled() { return enabled; }

    public void SetEnabled(bool value) { this.enabled = value; }

    public int GetRetries() { return retries; }

    public void SetRetries(int value) { this.retries = value; }

    public int GetTimeout() { return timeout; }

    public void SetTimeout(int value) { this.timeout = value; }

    public int GetPriority() { return priority; }

    public void SetPriority(int value) { this.priority = value; }

    public string GetOwner() { return owner; }

    public void SetOwner(string value) { this.owner = value; }

    public bool GetIsLocked() { return isLocked; }

    public void SetIsLocked(bool value) { this.isLocked = value; }
}


#endregion


#region interno
internal sealed class DiqCheckRule : NotifierBase
{
   
    /// <summary>
    /// Claims the options only when their context is an ArrayNode2; any other context type, or a
    /// null context, gives false.
    /// </summary>
    public override bool Accept(StreamContext options)
    {
        return options.GetContext() is ArrayNode2;
    }

    public override void Process(StreamContext options)
    {
        // If the scope check on the context's value fails, eomn is called on the context's gcca
        // and the method returns without dispatching; only a passing check reaches Dispatch.
        if (!options.GetScope().ceub().drlh().__ne15745263b457d3d4669f14f(options.GetContext().gcbs()))
        {
            options.GetContext().gcca().eomn();
            return;
        }

        this.Dispatch(options);
    }
}


#endregion


#region interno
internal sealed class SlotTracker
{
    private int count;
    private bool[] marks;
    private PathSegmentList owner;

    /// <summary>
    /// The count is read once here, so segments added to the list later have no flag, and their
    /// indexes fall outside the array.
    /// </summary>
    internal SlotTracker(PathSegmentList a)
    {
        owner = a;
        count = a.GetCount();

        marks = new bool[count];
        for (int i = 0; i < count; i++)
        {
            marks[i] = false;
        }
    }

    internal PathSegmentList GetOwner() { return this.owner; }

    /// <summary>
    /// CheckIndex has an empty body, so an index below 0 or at or above the captured count raises
    /// the array's IndexOutOfRangeException.
    /// </summary>
    internal bool IsMarked(int a)
    {
        this.CheckIndex(a);
        return this.marks[a];
    }

    internal void Mark(int a)
    {
        this.CheckIndex(a);
        this.marks[a] = true;
    }

    private void CheckIndex(int a)
    {
    }
}


#endregion


#region interno
internal sealed class ResultFactory3
{
    /// <summary>
    /// Each call builds a new filter instance. Kinds without a case of their own get a
    /// StreamWrapper2 that carries the kind, the same type used for None.
    /// </summary>
    public static IStreamFilter2 CreateByKind(ObjectKind3 a)
    {
        switch (a)
        {
            case ObjectKind3.None:
                return new StreamWrapper2(ObjectKind3.None);
            case ObjectKind3.Flate:
                return new DeflateEncoder();
            case ObjectKind3.AsciiHex:
                return new HexStreamDecoder();
            case ObjectKind3.Ascii85:
                return new Ascii85Decoder();
            case ObjectKind3.Dct:
                return new StreamCopier5();
            case ObjectKind3.Ccitt:
                return new ByteStreamCopier();
            case ObjectKind3.Lzw:
                return new StreamDecoder2();
            case ObjectKind3.Jbig2:
                return new StreamCopier3();
            case ObjectKind3.Jpx:
                return new StreamCodec();
            case ObjectKind3.RunLength:
                return new PackBitsDecodeFilter();
            default:
                return new StreamWrapper2(a);
        }
    }

    /// <summary>
    /// Any exception, whether from resolving the name or from building the filter, reaches the
    /// caller wrapped in a ConfigurationException.
    /// </summary>
    internal static IStreamFilter2 CreateFromText(string a)
    {
        try
        {
            return CreateByKind(FilterKindNames.FromName(a));
        }
        catch (Exception ex)
        {
            throw new ConfigurationException(ex);
        }
    }

    /// <summary>
    /// A null descriptor or one where HasFme is true yields the None filter. A list descriptor is
    /// handled recursively, one filter per element in list order, so a list of two names gives a
    /// ChainedFilter of two filters. Anything else is read as a single name.
    /// </summary>
    public static IStreamFilter2 CreateFromDescriptor(IStreamObject a)
    {
        try
        {
            if (a == null || a.HasFme())
            {
                return CreateByKind(ObjectKind3.None);
            }

            if (a.GetSdl() != null)
            {
                IMutableNodeList items = a.GetSdl();
                IStreamFilter2[] filters = new IStreamFilter2[items.GetCount()];
                for (int i = 0; i < items.GetCount(); i++)
                {
                    filters[i] = CreateFromDescriptor(items[i]);
                }

                return new ChainedFilter(filters);
            }
            else
            {
                return CreateFromText(a.GetYuv().__ncb307a60288bfc4318d72642());
            }
        }
        catch (System.NullReferenceException ex)
        {
            throw new ConfigurationException(ex);
        }
    }

    /// <summary>
    /// Looks up a child under a decoded key and resolves it once through GetWav when HasWav is
    /// true. A single Osu entry gives its map, and a list gives the map of element b.
    /// </summary>
    public static INamedValueMap ResolveTypeArgument(INamedValueMap a, int b)
    {
        INamedValueMap c = null;

        if (a.ContainsKey(StringDecoder2.GetString(1581179903)))
        {
            IStreamObject d = a.GetChild(StringDecoder2.GetString(1581179903));

            if (d.HasWav())
            {
                d = d.GetWav().__n7b9781da62d03563a96c605b();
            }

            if (d.HasOsu())
            {
                // The map is taken from the child stored under the key, not from the resolved d
                // that the HasOsu test examined.
                c = a.GetChild(StringDecoder2.GetString(1581179903)).__na9da9eac0c02df734c1add76();
            }
            else if (d.HasSdl())
            {
                IMutableNodeList e = d.GetSdl();

                // An empty list leaves c null, so the default map below is used. When the list is
                // not empty, b is used as given, without a check against the count.
                if (e.GetCount() > 0)
                {
                    IStreamObject f = e[b];

                    if (f.HasWav())
                    {
                        f = f.GetWav().__n7b9781da62d03563a96c605b();
                    }

                    if (f.HasOsu())
                    {
                        c = f.__na9da9eac0c02df734c1add76();
                    }
                }
            }
        }

        if (c == null)
        {
            // Reached when the key is absent or nothing matched. The cast requires a to be a
            // DocumentContext; otherwise it throws InvalidCastException.
            c = PdfObjectFactory.CreateStreamDictionary((DocumentContext)a, (bool?)null);
        }

        return c;
    }
}

#endregion
