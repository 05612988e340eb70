using System;

/// <summary>
/// Holds a stream object either strongly or through a weak reference.
/// </summary>
internal sealed class WeakTargetHolder
{
    private WeakReference weakTarget;
    private IStreamObject target;
    private bool isWeak;
    private XrefTable xrefTable;

    public WeakTargetHolder(IStreamObject target)
    {
        this.target = target;
        // The target has to be a DocumentContext; otherwise the cast gives null and the
        // GetXrefTable call throws.
        xrefTable = (target as DocumentContext).GetXrefTable() as XrefTable;
    }

    /// <summary>
    /// False when the cross-reference table is missing or not of type XrefTable.
    /// </summary>
    internal bool HasController()
    {
        if (xrefTable == null)
        {
            return false;
        }
        return xrefTable.IsRebuilt();
    }

    internal void SetControllerActive(bool value)
    {
        xrefTable.SetRebuilt(value);
    }

    /// <summary>
    /// A strong holder always reports alive; a weak one reports whether its target has not yet been
    /// collected.
    /// </summary>
    public bool IsAlive()
    {
        if (!IsWeak())
        {
            return true;
        }
        return weakTarget.IsAlive;
    }

    public bool IsWeak()
    {
        return isWeak;
    }

    public void SetWeak(bool weak)
    {
        // Without an active controller the holder is kept strong, whatever was asked.
        if (!HasController())
        {
            weak = false;
        }
        if (isWeak != weak)
        {
            if (weak)
            {
                // The strong reference is dropped, so the target can now be collected.
                weakTarget = new WeakReference(target);
                target = null;
            }
            else
            {
                // If the target has already been collected, the holder returns to strong mode
                // holding null.
                target = (IStreamObject)weakTarget.Target;
                weakTarget = null;
            }
        }
        isWeak = weak;
    }

    public IStreamObject GetTarget()
    {
        if (isWeak)
        {
            return (IStreamObject)weakTarget.Target;
        }
        return target;
    }
}
