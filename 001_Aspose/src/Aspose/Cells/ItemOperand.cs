namespace Aspose.Cells;

using System;

/// <summary>
/// Non-leaf Area tokens should be derived from this class. Its function is to hold a non-null
/// Area value.
/// </summary>
internal abstract class ItemOperand : FlagOperand
{
    /// <summary>
    /// Never null; the constructor rejects null.
    /// </summary>
    private readonly CacheDimensions item;

    internal ItemOperand(bool flag, CacheDimensions value)
        : base(flag)
    {
        item = value ?? throw new ArgumentNullException(StringTable.xjd(-301619907));
    }

    /// <summary>
    /// Gets the held item.
    /// </summary>
    /// <returns>The held item.</returns>
    public CacheDimensions GetItem()
    {
        return item;
    }
}
