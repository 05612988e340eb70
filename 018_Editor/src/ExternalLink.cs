/*
 * Holds an immutable name, value and kind. The constructor requires a non-empty name.
 */
using System;
using GalnoRas.Editor;

internal sealed partial class ExternalLink : IEquatableValue, EntryRecord, System.IEquatable<EntryRecord>, System.IEquatable<ExternalLink>
{
    private readonly string name;
    private readonly string value;
    private readonly LinkKind kind;

    public ExternalLink(string name, string value, LinkKind kind)
    {
        if (StringUtil.IsNullOrEmpty(name)) { throw new System.ArgumentException(string.Format(StringTable.Lookup(2080122290), (object)StringTable.Lookup(2080285288))); }

        this.name = name;

        // Kind 0 is the enum's zero value. Every other kind needs a non-null value.
        if (kind != 0 && value == null) { throw new System.ArgumentNullException(StringTable.Lookup(2080285309), string.Format(StringTable.Lookup(2080285320), kind.ToString())); }

        this.value = value;
        this.kind = kind;
    }

    /// <summary>
    /// Encloses GetContent() between two looked-up strings.
    /// </summary>
    public override string ToString() { return StringTable.Lookup(2080286069) + GetContent() + StringTable.Lookup(2080156368); }

    /// <summary>
    /// The EntryRecord overload uses a ValueComparer instance, while the typed one uses its static
    /// AreEqual.
    /// </summary>
    public bool Equals(EntryRecord other) { return new ValueComparer().Equals(this, other); }
    public bool Equals(ExternalLink other) { return ValueComparer.AreEqual(this, other); }
}
