// File: ContextHolder5.cs
using System;

/// <summary>
/// Holds a CreationContext reference with an offset and an owned flag. The constructor starts the
/// offset at zero and the flag at false. Disposing only drops the reference to the source and does
/// not dispose the source itself.
/// </summary>
internal sealed class ContextHolder5 : IDisposable
{
    private float offset;
    private bool owned;
    private CreationContext source;

    public ContextHolder5(CreationContext source)
    {
        SetSource(source);
        SetOffset(0f);
        SetOwned(false);
    }

    internal float GetOffset()
    {
        return offset;
    }

    internal void SetOffset(float value)
    {
        offset = value;
    }

    internal bool IsOwned()
    {
        return owned;
    }

    internal void SetOwned(bool value)
    {
        owned = value;
    }

    internal CreationContext GetSource()
    {
        return source;
    }

    private void SetSource(CreationContext value)
    {
        source = value;
    }

    /// <summary>
    /// A value that implements ICloneableValue is replaced by its CloneValue result cast back to T,
    /// and that cast throws if the clone is not a T. Any other value, null included, comes back as
    /// passed. element and attributeName are not read.
    /// </summary>
    public T CoerceValue<T>(T value, SvgElement element, string attributeName)
    {
        ICloneableValue cloneable = value as ICloneableValue;
        if (cloneable != null)
        {
            return (T)(object)cloneable.CloneValue();
        }

        return value;
    }

    public void Dispose()
    {
        ReleaseManaged(true);
    }

    /// <summary>
    /// Clears the source only when disposing is true and a source is set, so repeated calls do
    /// nothing more.
    /// </summary>
    protected void ReleaseManaged(bool disposing)
    {
        if (disposing && GetSource() != null)
        {
            SetSource(null);
        }
    }
}
