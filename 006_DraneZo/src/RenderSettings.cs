/// <summary>
/// Holds rendering options. The enabled and verbose flags, the limit and the callback live in its
/// own fields, and the other settings are forwarded to a ConversionOptions object exposed by
/// GetCore. Clone creates a fresh ConversionOptions and copies all nine settings across through the
/// getters and setters, so the copy and the source never share a core. Equality and hashing both
/// cover the core plus the four local fields, which keeps equal instances' hashes consistent.
/// </summary>
internal class RenderSettings : System.IEquatable<RenderSettings> {
    private bool enabled;
    private bool verbose;
    private int limit;
    private System.Action<ElementBase> callback;

    /// <summary>
    /// Used by the public constructor; the private constructor overwrites it with the object passed
    /// in.
    /// </summary>
    private readonly ConversionOptions core = new ConversionOptions();

    public RenderSettings() {
        // The default limit is 200. Clone's private constructor skips this, but Clone then copies
        // the source's limit.
        SetLimit(200);
    }

    private RenderSettings(ConversionOptions core) {
        this.core = core;
    }

    public ConversionOptions GetCore() {
        return core;
    }

    public static RenderSettings Clone(RenderSettings source) {
        RenderSettings copy = new RenderSettings(new ConversionOptions());
        copy.SetVerbose(source.GetVerbose());
        copy.SetCompact(source.GetCompact());
        copy.SetFilter(source.GetFilter());
        copy.SetLimit(source.GetLimit());
        copy.SetCallback(source.GetCallback());
        copy.SetSink(source.GetSink());
        copy.SetTimeout(source.GetTimeout());
        copy.SetEnabled(source.GetEnabled());
        copy.SetLocked(source.GetLocked());
        return copy;
    }

    public static RenderSettings Create() {
        return new RenderSettings();
    }

    /// <summary>
    /// Runs configure on the new instance before returning it; a null configure gives the same
    /// defaults as Create().
    /// </summary>
    public static RenderSettings Create(System.Action<RenderSettings> configure) {
        RenderSettings settings = new RenderSettings();
        if (configure != null) {
            configure.Invoke(settings);
        }
        return settings;
    }

    internal bool GetEnabled() {
        return enabled;
    }

    internal void SetEnabled(bool value) {
        enabled = value;
    }

    /// <summary>
    /// Compact reads and writes the core's showWarnings field, and Locked below does the same with
    /// useCache; the setting names differ from the field names.
    /// </summary>
    internal bool GetCompact() {
        return core.showWarnings;
    }

    internal void SetCompact(bool value) {
        core.showWarnings = value;
    }

    internal bool GetLocked() {
        return core.useCache;
    }

    internal void SetLocked(bool value) {
        core.useCache = value;
    }

    internal bool GetVerbose() {
        return verbose;
    }

    internal void SetVerbose(bool value) {
        verbose = value;
    }

    internal NodeBuilder GetFilter() {
        return core.intent;
    }

    internal void SetFilter(NodeBuilder value) {
        core.intent = value;
    }

    internal kur GetSink() {
        return core.precision;
    }

    internal void SetSink(kur value) {
        core.precision = value;
    }

    internal System.TimeSpan GetTimeout() {
        return core.timeout;
    }

    internal void SetTimeout(System.TimeSpan value) {
        core.timeout = value;
    }

    internal int GetLimit() {
        return limit;
    }

    internal void SetLimit(int value) {
        limit = value;
    }

    internal System.Action<ElementBase> GetCallback() {
        return callback;
    }

    internal void SetCallback(System.Action<ElementBase> value) {
        callback = value;
    }

    /// <summary>
    /// The core is compared with object.Equals, so two distinct cores match only if
    /// ConversionOptions' own Equals says so. Callbacks use delegate equality, where the same
    /// method on the same target counts as equal.
    /// </summary>
    public bool Equals(RenderSettings other) {
        if (other == null) {
            return false;
        }
        if ((object)this == (object)other) {
            return true;
        }
        return object.Equals((object)core, (object)other.core) && GetEnabled() == other.GetEnabled() && GetVerbose() == other.GetVerbose() && GetLimit() == other.GetLimit() && object.Equals((object)GetCallback(), (object)other.GetCallback());
    }

    public override bool Equals(object obj) {
        if (obj == null) {
            return false;
        }
        if ((object)this == obj) {
            return true;
        }
        // The types must match exactly, so an instance of a subclass is never equal to a plain
        // RenderSettings.
        if (obj.GetType() != GetType()) {
            return false;
        }
        return Equals((RenderSettings)obj);
    }

    /// <summary>
    /// Multiply-by-397 folding over the same five members Equals compares. Because multiplication
    /// binds tighter than XOR, the verbose step computes ((h ^ verbose) * 397) ^ limit before the
    /// final multiply by 397, and overflow simply wraps.
    /// </summary>
    public override int GetHashCode() {
        int hash = (core != null ? core.GetHashCode() : 0) * 397;
        hash = (hash ^ GetEnabled().GetHashCode()) * 397;
        hash = ((hash ^ GetVerbose().GetHashCode()) * 397 ^ GetLimit()) * 397;
        int callbackHash = GetCallback() != null ? GetCallback().GetHashCode() : 0;
        return hash ^ callbackHash;
    }
}
