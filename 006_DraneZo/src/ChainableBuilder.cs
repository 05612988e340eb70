/// <summary>
/// Abstract base for a builder that exposes prefix, suffix, separator and format strings and has
/// chaining append and reset calls that return a builder. Disposal goes through a virtual
/// DisposeCore. A nested EmptyBuilder returns empty strings and ignores every append, reset and
/// flush, returning itself each time; Empty holds one instance of it.
/// </summary>
internal abstract class ChainableBuilder : System.IDisposable
{
    /// <summary>
    /// Empty is a different EmptyBuilder instance from EmptyBuilder.Instance. The two behave the
    /// same because the class holds no state.
    /// </summary>
    public static readonly ChainableBuilder Empty = new ChainableBuilder.EmptyBuilder();

    public abstract string GetPrefix();

    public abstract string GetSuffix();

    public abstract string GetSeparator();

    public abstract string GetFormat();

    public abstract ChainableBuilder AppendPair(string name, string value);

    public abstract ChainableBuilder AppendValue(string name, object value);

    public abstract ChainableBuilder AppendName(string name);

    public abstract ChainableBuilder Reset();

    public abstract void Flush();

    /// <summary>
    /// The base DisposeCore does nothing. Dispose calls it with true and then suppresses
    /// finalization, so subclasses release their resources by overriding it.
    /// </summary>
    protected virtual void DisposeCore(bool disposing)
    {
    }

    public void Dispose()
    {
        DisposeCore(true);
        System.GC.SuppressFinalize(this);
    }

    private sealed class EmptyBuilder : ChainableBuilder
    {
        internal static readonly ChainableBuilder.EmptyBuilder Instance = new ChainableBuilder.EmptyBuilder();

        public override string GetPrefix()
        {
            return string.Empty;
        }

        public override string GetSuffix()
        {
            return string.Empty;
        }

        public override string GetSeparator()
        {
            return string.Empty;
        }

        public override string GetFormat()
        {
            return string.Empty;
        }

        /// <summary>
        /// Returning this lets a chain of calls on Empty go on without any effect.
        /// </summary>
        public override ChainableBuilder AppendPair(string name, string value)
        {
            return this;
        }

        public override ChainableBuilder AppendValue(string name, object value)
        {
            return this;
        }

        public override ChainableBuilder AppendName(string name)
        {
            return this;
        }

        public override ChainableBuilder Reset()
        {
            return this;
        }

        public override void Flush()
        {
        }
    }
}
