using System;

/// <summary>
/// Reference node holding a copyable payload.
/// </summary>
internal sealed class CopyableItem : ReferenceNodeBase
{
    private ValueBase2 payload;

    /// <summary>
    /// Initializes a new instance of the <see cref="CopyableItem" /> class.
    /// </summary>
    public CopyableItem() : base(2)
    {
    }

    /// <summary>
    /// Gets the payload.
    /// </summary>
    /// <returns>The payload.</returns>
    public ValueBase2 GetPayload()
    {
        return payload;
    }

    /// <summary>
    /// Sets the payload.
    /// </summary>
    /// <param name="value">The payload.</param>
    public void SetPayload(ValueBase2 value)
    {
        payload = value;
    }

    /// <summary>
    /// Copies the state of another item into this one.
    /// </summary>
    /// <param name="source">The source item.</param>
    /// <returns>This item.</returns>
    public override ValueBase2 CopyFrom(ValueBase2 source)
    {
        // The base state is copied before the type check, so a mismatching source still changes
        // this item before the exception is thrown.
        this.dgb(source.jgf());
        // Only a source whose kind is 2, the value this class passes to its base, carries a
        // payload and can be copied.
        if (source.dgb() == 2)
        {
            SetPayload(((CopyableItem)source).GetPayload());
        }
        else
        {
            throw new ArgumentOutOfRangeException();
        }

        return this;
    }

    /// <summary>
    /// Creates a copy of this item.
    /// </summary>
    /// <returns>The copy.</returns>
    public override ValueBase2 Clone()
    {
        var copy = new CopyableItem();
        // The payload reference is shared with the copy and is not duplicated.
        copy.SetPayload(GetPayload());
        copy.dgb(jgf());
        return copy;
    }
}
