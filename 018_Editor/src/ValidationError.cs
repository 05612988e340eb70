/*
 * Defines a fixed set of named validation errors as static instances. Each one passes a shared
 * looked-up category plus its own looked-up name to the base.
 */
using GalnoRas.Editor;

internal sealed class ValidationError : NamedItemBase
{
    private ValidationError(string name)
        : base(StringTable.Lookup(2080298428), name)
    {
    }

    /// <summary>
    /// Leaves the name and category to the base's parameterless constructor, unlike the shared
    /// instances.
    /// </summary>
    public ValidationError() { }

    /// <summary>
    /// These fields initialize in textual order when the type is first used, each calling the
    /// private constructor once.
    /// </summary>
    public static readonly ValidationError Unexpected = new ValidationError(StringTable.Lookup(2080298445));
    public static readonly ValidationError Expired = new ValidationError(StringTable.Lookup(2080298463));
    public static readonly ValidationError Rejected = new ValidationError(StringTable.Lookup(2080298482));
    public static readonly ValidationError Truncated = new ValidationError(StringTable.Lookup(2080297987));
    public static readonly ValidationError Unsupported = new ValidationError(StringTable.Lookup(2080298000));
    public static readonly ValidationError Mismatched = new ValidationError(StringTable.Lookup(2080298022));
    public static readonly ValidationError Missing = new ValidationError(StringTable.Lookup(2080135069));
    public static readonly ValidationError Oversized = new ValidationError(StringTable.Lookup(2080117887));
    public static readonly ValidationError Malformed = new ValidationError(StringTable.Lookup(2080281797));
}
