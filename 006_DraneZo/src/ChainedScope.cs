/// <summary>
/// Stores parsed property values for one host element, with each scope linked to a parent scope,
/// and concrete subclasses store entries by integer id. Lookups first check the values stored here,
/// then may go to the parent chain, and otherwise ask the factory registered for the id (only ids
/// 1–323 have one) for an initial or default value. ReadProperties goes through an attribute table:
/// it applies a few named keys first, then every entry, splitting dotted keys into a base key and a
/// sub-key before evaluating them through the factory. Unknown keys and failed evaluations are
/// passed to the host's reporter and do not stop the read. The inheritance flags are worked out
/// once into a static array that all instances share.
/// </summary>
internal abstract class ChainedScope
{
    /// <summary>
    /// Filled on the first IsInherited call and indexed by property id 1–323; index 0 is never
    /// written and stays false.
    /// </summary>
    private static bool[] inheritedFlags;
    /// <summary>
    /// Next scope outward, or null at the root. A null parent ends chain walks and makes parent
    /// lookups fall back to this scope's own default.
    /// </summary>
    protected ChainedScope parent;
    private ElementBase4 host;

    /// <summary>
    /// Must return null when the id has nothing stored here; GetOrLoad, LookupInChain,
    /// ApplyProperty and GetBaseValue all treat null as absent.
    /// </summary>
    public abstract IBlendResult GetEntry(int id);

    public abstract void SetEntry(int id, IBlendResult value);

    public ChainedScope(ElementBase4 host, ChainedScope parent)
    {
        this.host = host;
        this.parent = parent;
    }

    public ElementBase4 GetHost()
    {
        return this.host;
    }

    public ElementBase4 FindParentHost()
    {
        if (this.parent != null)
        {
            return this.parent.GetHost();
        }
        return null;
    }

    public ChainedScope GetParent()
    {
        return this.parent;
    }

    /// <summary>
    /// When nothing is stored, the factory's initial value (ehdc) is returned but not saved, so
    /// each such call builds it again. For ids outside 1–323 the result is null.
    /// </summary>
    public IBlendResult GetOrLoad(int id)
    {
        IBlendResult result = this.GetEntry(id);
        if (result == null)
        {
            result = this.CreateInitial(id);
        }
        return result;
    }

    /// <summary>
    /// Ids whose factory reports ehcy as true are inherited through the parent's full Lookup. At
    /// the root, and for every other id, the factory's default is returned.
    /// </summary>
    public IBlendResult Resolve(int id)
    {
        if (IsInherited(id))
        {
            return this.LookupInParent(id);
        }
        return this.CreateDefault(id);
    }

    public IBlendResult Lookup(int id)
    {
        return this.Lookup(id, true, true);
    }

    public IBlendResult Lookup(PropertyId id)
    {
        return this.Lookup((int)id, true, true);
    }

    /// <summary>
    /// The low nine bits pick the factory and the remaining bits go to it together with this scope
    /// and both flags. Example: 267 picks factory 267 and passes 0; 779 (512 + 267) picks factory
    /// 267 and passes 512. Only low values 1–323 find a factory, so anything else returns null.
    /// </summary>
    public virtual IBlendResult Lookup(int id, bool first, bool second)
    {
        FactoryBase2 maker = GetMaker(id & 0x1FF);
        if (maker != null)
        {
            return maker.__n16e33fe4304808d5555e967d(id & -512, this, first, second);
        }
        return null;
    }

    /// <summary>
    /// Reads only stored entries, starting at the parent and skipping this scope, and stops at the
    /// first non-null one. If no ancestor stores the id, this scope's default is returned.
    /// </summary>
    public IBlendResult LookupInChain(int id)
    {
        IBlendResult result = null;
        for (ChainedScope scope = this.parent; scope != null; scope = scope.parent)
        {
            result = scope.GetEntry(id);
            if (result != null)
                return result;
        }
        return this.CreateDefault(id);
    }

    /// <summary>
    /// Unlike LookupInChain, this goes through the parent's factory-based Lookup, which may compute
    /// a value instead of reading a stored one.
    /// </summary>
    public IBlendResult LookupInParent(int id)
    {
        if (this.parent != null)
        {
            return this.parent.Lookup(id);
        }
        return this.CreateDefault(id);
    }

    /// <summary>
    /// Evaluates property 267 as an int and returns whichever of the four arguments matches the
    /// resulting PropertyId. Any other value, or an EvaluationException, yields -1. Example: if 267
    /// evaluates to (int)PropertyId.PR_LEFT, the result is leftValue.
    /// </summary>
    public int ResolveInt(int rowValue, int remainValue, int leftValue, int boundaryValue)
    {
        PropertyId kind;
        int result;
        try
        {
            int raw = this.Lookup(267).__n840e4bc5f268a8b62d3903bc();
            kind = (PropertyId)raw;
            switch (kind)
            {
                case PropertyId.FO_TABLE_ROW:
                    result = rowValue;
                    break;
                case PropertyId.PR_HYPHENATION_REMAIN_CHARACTER_COUNT:
                    result = remainValue;
                    break;
                default:
                    {
                        switch (kind)
                        {
                            case PropertyId.PR_LEFT:
                                result = leftValue;
                                break;
                            case PropertyId.PR_RETRIEVE_BOUNDARY:
                                result = boundaryValue;
                                break;
                            default:
                                result = -1;
                                break;
                        }
                        break;
                    }
            }
        }
        catch (EvaluationException)
        {
            result = -1;
        }
        return result;
    }

    /// <summary>
    /// Applies the key only if the table has a label for it. It returns that label, or null, so
    /// that callers can test whether the key was present.
    /// </summary>
    private string ApplyNamed(IStringTable2 table, string key)
    {
        string value = table.GetLabel(key);
        if (value != null)
        {
            this.ApplyProperty(table, key, value);
        }
        return value;
    }

    /// <summary>
    /// The named keys are applied before the general loop. Because ApplyProperty skips a plain key
    /// whose id is already stored, these earlier values win over later entries for the same id.
    /// </summary>
    public virtual void ReadProperties(IStringTable2 table)
    {
        this.ApplyNamed(table, StringTable5.Lookup(-844673622));
        this.ApplyNamed(table, StringTable5.Lookup(-844726364));
        this.ApplyNamed(table, StringTable5.Lookup(-844717067));
        string annotation = this.ApplyNamed(table, StringTable5.Lookup(-844748956));
        // The last two named keys are applied only when the fourth one is missing or has an empty
        // label.
        if (string.IsNullOrEmpty(annotation))
        {
            this.ApplyNamed(table, StringTable5.Lookup(-844736787));
            this.ApplyNamed(table, StringTable5.Lookup(-844736801));
        }
        WorkbookLoader loader = this.GetHost().bpcf().fbos();
        // Entries with no namespace, or with either of two particular names, are applied directly.
        // Entries in namespaces the loader reports as unsupported go through the event-bus
        // handler. Entries in supported namespaces are not handled by this loop.
        for (int index = 0; index < table.GetCount(); index++)
        {
            string ns = table.GetDescription(index);
            string name = table.GetName(index);
            string value = table.GetLabel(index);
            if (ns == null || ns.Length == 0 || StringTable5.Lookup(-844710217).Equals(name) || StringTable5.Lookup(-843662724).Equals(name))
                this.ApplyProperty(table, name, value);
            else if (!loader.IsSupported(ns))
            {
                // If the handler accepts the key and has a non-null prefix, the value is applied
                // again under that prefix, a separator and the key's local part. Otherwise the
                // host receives it through bnsm. With no handler at all, the key is reported.
                NotificationArgs handler = loader.GetEventBus().emng(ns);
                AttributeKey2 key = new AttributeKey2(ns, name);
                if (handler != null)
                {
                    if (handler.__n3ea9f7fbdd80e1022f757553(key) && handler.__n2e264bb852e5aef2ff12e967() != null)
                        this.ApplyProperty(table, handler.__n2e264bb852e5aef2ff12e967() + StringTable5.Lookup(-844756051) + key.cklz(), value);
                    else
                        this.GetHost().bnsm(key, value);
                }
                else
                    this.ReportError(key);
            }
        }
    }

    /// <summary>
    /// Runs the same check ApplyProperty uses. The base part must be known, and the part after the
    /// dot must also be known when there is one. Example: for "a.b" both must resolve; for "a" only
    /// the base must.
    /// </summary>
    protected bool IsKnownKey(string key)
    {
        int baseId = mry.dfgo(GetPrefix(key));
        int subId = mry.dfgp(GetSuffix(key));
        return baseId != -1 && (subId != -1 || GetSuffix(key) == null);
    }

    /// <summary>
    /// Keys with a certain prefix, or equal to a certain string, are ignored without a report. A
    /// null value also ends the method at once.
    /// </summary>
    private void ApplyProperty(IStringTable2 table, string key, string value)
    {
        if (key.StartsWith(StringTable5.Lookup(-845110166)) || StringTable5.Lookup(-844732482).Equals(key))
            return;
        if (value != null)
        {
            int id;
            FactoryBase2 maker;
            IBlendResult result;
            string suffix;
            ElementBase4 context;
            string prefix = GetPrefix(key);
            suffix = GetSuffix(key);
            id = mry.dfgo(prefix);
            int subId = mry.dfgp(suffix);
            // Reporting does not end the method. An unknown base id (-1) still ends it just below,
            // because GetMaker returns null for it.
            if (id == -1 || subId == -1 && suffix != null)
            {
                this.ReportError(new AttributeKey2((string)null, key));
            }
            context = this.host.bnrt();
            maker = GetMaker(id);
            if (maker == null)
                return;
            try
            {
                result = null;
                // A plain key is evaluated only when nothing is stored yet, so the first value for
                // an id is kept. A dotted key is evaluated against its base value, and the result
                // replaces the stored entry.
                if (suffix == null)
                {
                    if (this.GetEntry(id) != null)
                        return;
                    else
                        result = maker.__n7203a18047cac3517ed32fe0(this, value, context);
                }
                else
                {
                    IBlendResult baseValue = this.GetBaseValue(table, context, id, prefix, maker);
                    result = maker.__n7203a18047cac3517ed32fe0(baseValue, subId, this, value, context);
                }
                if (result != null)
                    this.SetEntry(id, result);
            }
            catch (EvaluationException ex)
            {
                this.host.bpck().__n61146d5df9ec0cfab4516f44(this, this.host.bpcv(), key, value, ex, this.host.bpcc);
            }
        }
    }

    /// <summary>
    /// The base value for a dotted key is the stored entry if there is one. Otherwise it is the
    /// plain prefix key's label from the same table, evaluated but not stored, or null. Example:
    /// for "x.y" with nothing stored and label "x" = v, the base is evaluated from v.
    /// </summary>
    private IBlendResult GetBaseValue(IStringTable2 table, ElementBase4 context, int id, string prefix, FactoryBase2 maker)
    {
        IBlendResult result = this.GetEntry(id);
        if (result != null)
        {
            return result;
        }
        else
        {
            string value = table.GetLabel(prefix);
            if (value != null)
            {
                if (maker != null)
                {
                    return maker.__n7203a18047cac3517ed32fe0(this, value, context);
                }
            }
            return null;
        }
    }

    /// <summary>
    /// Keys whose local part starts with a certain string are not reported. This is the same string
    /// that ApplyProperty ignores outright.
    /// </summary>
    protected void ReportError(AttributeKey2 key)
    {
        if (!key.ckma().StartsWith(StringTable5.Lookup(-844732482)))
        {
            this.host.bpck().Emit(this, this.host.bpcv(), key, true, this.host.bpcc);
        }
    }

    /// <summary>
    /// Returns the text before the first dot, or the whole key when there is no dot. Example:
    /// "a.b.c" gives "a".
    /// </summary>
    protected static string GetPrefix(string key)
    {
        int dot = key.IndexOf('.');
        string prefix = key;
        if (dot > -1)
        {
            prefix = StringHelper.bima(key, 0, dot);
        }
        return prefix;
    }

    /// <summary>
    /// Returns the text after the first dot, or null when there is no dot. Example: "a.b.c" gives
    /// "b.c", and "a." gives an empty string.
    /// </summary>
    protected static string GetSuffix(string key)
    {
        int dot = key.IndexOf('.');
        string suffix = null;
        if (dot > -1)
        {
            suffix = key.Substring(dot + 1);
        }
        return suffix;
    }

    /// <summary>
    /// CreateInitial uses the factory's ehdc, while CreateDefault uses its one-argument overload.
    /// Both return null for ids outside 1–323.
    /// </summary>
    private IBlendResult CreateInitial(int id)
    {
        FactoryBase2 maker = GetMaker(id);
        if (maker != null)
        {
            return maker.ehdc(this);
        }
        return null;
    }

    private IBlendResult CreateDefault(int id)
    {
        FactoryBase2 maker = GetMaker(id);
        if (maker != null)
        {
            return maker.__n7203a18047cac3517ed32fe0(this);
        }
        return null;
    }

    /// <summary>
    /// The first call asks every factory for ids 1–323 and fills the table; later calls only index
    /// into it. The id has to be within 0–323 to index the 324-slot array.
    /// </summary>
    private static bool IsInherited(int id)
    {
        if (ChainedScope.inheritedFlags == null)
        {
            ChainedScope.inheritedFlags = new bool[324];
            FactoryBase2 maker = null;
            for (int index = 1; index <= 323; index++)
            {
                maker = GetMaker(index);
                ChainedScope.inheritedFlags[index] = maker != null && maker.ehcy();
            }
        }
        return ChainedScope.inheritedFlags[id];
    }

    /// <summary>
    /// Only ids 1–323 reach the host's factory table; any other id gives null.
    /// </summary>
    private static FactoryBase2 GetMaker(int id)
    {
        if (id < 1 || id > 323)
        {
            return null;
        }
        FactoryBase2 maker = ElementBase4.bnrp(id);
        return maker;
    }

    /// <summary>
    /// Each accessor below hands this scope to a view type; the ones that use new build a fresh
    /// object on every call.
    /// </summary>
    public SymbolStyle GetIcw()
    {
        return SymbolStyle.Create(this);
    }

    public ContentSinkType GetKgh()
    {
        return ContentSinkType.cnix(this);
    }

    public ResultSinkType GetXyu()
    {
        return ResultSinkType.gbll(this);
    }

    public LineBoxInfo GetYyg()
    {
        return LineBoxInfo.ghny(this);
    }

    public GlyphKey GetNzi()
    {
        return GlyphKey.Create(this);
    }

    public OutlineTree GetJat()
    {
        return new OutlineTree(this);
    }

    public etz GetEtz()
    {
        return new etz(this);
    }

    public SpanInfo GetRky()
    {
        SpanInfo info = new SpanInfo(this);
        return info;
    }

    public aaqv GetAaqv()
    {
        return new aaqv(this);
    }

    public BlockContextInfo GetCnz()
    {
        return new BlockContextInfo(this);
    }

    public TableLayoutState GetEpa()
    {
        return TableLayoutState.Create(this);
    }

    public ColorFlags GetJme()
    {
        return ColorFlags.FromElement(this);
    }

    public ChildList GetUe()
    {
        return ChildList.ahkc(this);
    }
}
