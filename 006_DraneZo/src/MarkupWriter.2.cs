/*
 * Abstract markup writer whose write methods return a MarkupWriter, so calls can be chained. It
 * also provides a shared Null instance that accepts every call and writes nothing.
 */
using System;

internal abstract class MarkupWriter : IDisposable
{
    public abstract string GetPrefix();

    public abstract string GetLocalName();

    public abstract string GetNamespaceUri();

    public abstract string GetValue();

    public abstract MarkupWriter WriteAttribute(string p0, string p1);

    public abstract MarkupWriter WriteAttributeValue(string p0, object p1);

    public abstract MarkupWriter WriteStartElement(string p0);

    public abstract MarkupWriter WriteEndElement();

    public abstract void Close();

    /// <summary>
    /// Shared do-nothing writer. Its getters return string.Empty and its write methods return the
    /// same instance, so a chain of calls on it stays on it.
    /// </summary>
    public static readonly MarkupWriter Null = new MarkupWriter.NullMarkupWriter();

    protected virtual void DisposeManaged(bool disposing)
    {
    }

    /// <summary>
    /// Calls DisposeManaged(true), which does nothing unless a subclass overrides it, then
    /// suppresses finalization.
    /// </summary>
    public void Dispose()
    {
        DisposeManaged(true);
        GC.SuppressFinalize(this);
    }

    private sealed class NullMarkupWriter : MarkupWriter
    {
        internal static readonly MarkupWriter.NullMarkupWriter Instance = new MarkupWriter.NullMarkupWriter();

        public override string GetPrefix() => string.Empty;

        public override string GetLocalName() => string.Empty;

        public override string GetNamespaceUri() => string.Empty;

        public override string GetValue() => string.Empty;

        public override MarkupWriter WriteAttribute(string a, string b)
        {
            return this;
        }

        public override MarkupWriter WriteAttributeValue(string a, object b)
        {
            return this;
        }

        public override MarkupWriter WriteStartElement(string a)
        {
            return this;
        }

        public override MarkupWriter WriteEndElement()
        {
            return this;
        }

        /// <summary>
        /// Close does nothing, so closing Null leaves it usable.
        /// </summary>
        public override void Close()
        {
        }
    }
}
