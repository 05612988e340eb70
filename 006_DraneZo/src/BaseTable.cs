/*
 * Abstract node of a keyed, tree-shaped table that can also act as an array. Subclasses say which
 * shape they have through IsArray and IsTable, answer key lookups, and convert themselves to a
 * plain .NET value with ToNativeValue.
 */
#pragma warning disable 1591

internal abstract class BaseTable
{
    public abstract bool Contains(string key);

    public abstract BaseTable GetChild(string key);

    /// <summary>
    /// Returns a bool for the outcome. The strict flag is passed to each implementation, which
    /// decides what it changes.
    /// </summary>
    public abstract bool Delete(string key, bool strict);

    public abstract bool IsArray();

    public abstract bool IsTable();

    /// <summary>
    /// Length is a uint, so it can never be negative, and it matches the uint index type of the
    /// indexer below.
    /// </summary>
    public abstract uint GetLength();

    public abstract void SetLength(uint length);

    public abstract BaseTable this[uint index] { get; }

    public abstract object ToNativeValue();
}
