// ReSharper disable All

/// <summary>
/// Element that carries a name
/// </summary>
internal sealed class NamedElement : ElementBase11
{
    private string name;

    /// <summary>
    /// Initializes a new instance of the <see cref="NamedElement"/> class.
    /// </summary>
    /// <param name="next">Next context</param>
    /// <param name="name">Name of the element</param>
    protected NamedElement(Context next, string name) : base(next)
    {
        this.name = name;
    }
    /// <summary>
    /// Gets the name
    /// </summary>
    public override string GetName()
    {
        return this.name;
    }
    public override string GetDefaultValue()
    {
        return null;
    }

    /// <summary>
    /// Prepares the element for the given context
    /// </summary>
    /// <param name="buffer">Context to prepare for</param>
    internal override void Prepare(Context buffer)
    {
        // euyj() runs lazily while euyb is null, before the base call; Prepare and WriteText both
        // check, so either may come first.
        if (this.euyb == null)
        {
            this.euyj();
        }

        base.Prepare(buffer);
    }

    /// <summary>
    /// Writes text from the buffer
    /// </summary>
    /// <param name="buffer">Buffer to write from</param>
    /// <param name="offset">The position to start in the buffer</param>
    /// <param name="count">Number of characters</param>
    /// <param name="mode">Scope</param>
    /// <param name="limit">Range</param>
    internal override void WriteText(char[] buffer, int offset, int count, ChainedScope mode, IRange limit)
    {
        if (this.euyb == null)
        {
            this.euyj();
        }

        base.WriteText(buffer, offset, count, mode, limit);
    }

    /// <summary>
    /// Creates <see cref="NamedElement"/> instances for a given name
    /// </summary>
    internal sealed class NamedElementFactory : NotificationArgs.ContextFactory
    {
        /// <summary>
        /// Every element created by this factory shares this name and takes the source context as
        /// its next context.
        /// </summary>
        private readonly string name;

        /// <summary>
        /// Initializes a new instance of the <see cref="NamedElementFactory"/> class.
        /// </summary>
        /// <param name="str">Name of the created elements</param>
        public NamedElementFactory(string str)
        {
            this.name = str;
        }

        /// <inheritdoc/>
        public override Context Create(Context source)
        {
            return new NamedElement(source, this.name);
        }
    }
}
