/*
 * Every getter returns null, and the setters for primary, secondary and format throw
 * NotSupportedException with one shared decoded message. All members are virtual, so a derived
 * class can supply real values.
 */
using System;

class ValueProvider5
{
    public virtual object GetPrimaryValue()
    {
        return null;
    }

    public virtual void SetPrimaryValue(object value)
    {
        throw new NotSupportedException (StringDecoder2.DecodeString(1580708056));
    }

    public virtual object GetSecondaryValue()
    {
        return null;
    }

    public virtual void SetSecondaryValue(object value)
    {
        throw new NotSupportedException (StringDecoder2.DecodeString(1580708056));
    }
    public virtual INode GetFormat()
    {
        return null;
    }
    public virtual void SetFormat(INode value)
    {
        throw new NotSupportedException(StringDecoder2.DecodeString(1580708056));
    }

    /// <summary>
    /// Unlike the other three values, this one has no setter.
    /// </summary>
    public virtual object GetExtraValue()
    {
        return null;
    }
}
