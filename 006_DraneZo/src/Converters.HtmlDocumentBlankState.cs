/*
 * A serializable named command: when enabled, Accept pushes the command itself onto the evaluation
 * stack; otherwise it fetches this key's state from the session and pushes it onto the data
 * storage, reporting an EmptyResultMarker error if none exists. Equality and hashing go by the
 * name only, and serialization stores the name and the Enabled flag.
 */
using System;

[Serializable]
internal sealed class NamedKey : CommandBase, System.Runtime.Serialization.ISerializable
{
    private string m_instance;
    public NamedKey(string instance, bool isStatic) : base(StringTable5.Lookup(-844749392), isStatic)
    { 
        m_instance = instance;
    }
    /// <summary>
    /// Restores the name and Enabled flag under the same keys GetObjectData writes, after passing
    /// false to the base.
    /// </summary>
    public NamedKey(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(StringTable5.Lookup(-844749392), false)
    { 
        m_instance = (string)info.GetValue(StringTable5.Lookup(-844755475), typeof(System.String));
        Enabled = (bool)info.GetValue(StringTable5.Lookup(-845022877), typeof(System.Boolean));
    }
    public override Boolean Accept(EvalStack options) 
    {
        if(IsEnabled()) 
        {
            options.Push(this);
            return true;
        }
        DocumentItem st = options.GetSessionState().GetState(this);
        if(st == null) 
        {
            DocumentItem.ReportError(options, new EmptyResultMarker());
            return false;
        }
        // OnBeginData runs before the push; the storage must be an ObjectList or the cast throws.
        options.GetDataStorage().OnBeginData();
        ((ObjectList)options.GetDataStorage()).Push(st);
        return false;
    }
    public int Length()
    {
        return m_instance.Length;
    }
    public override string Kind()
    {
        return StringTable5.Lookup(-845022859);
    }
    public string Name()
    {
        return m_instance;
    }
    public override object Clone()
    {
        string instance = m_instance;
        NamedKey res = new NamedKey(instance, this.Enabled);
        return res;
    }
    public void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
    {
        info.AddValue(StringTable5.Lookup(-844755475), m_instance, typeof(System.String));
        info.AddValue(StringTable5.Lookup(-845022877), this.Enabled, typeof(System.Boolean));
    }
    /// <summary>
    /// Also equals a TextSegment6 whose string matches the name; null and other types are unequal.
    /// m_instance must not be null here or in GetHashCode.
    /// </summary>
    public override bool Equals(object that) 
    {
        if (that is NamedKey) 
            return this.Name().Equals(((NamedKey)(that)).Name());
        return that is TextSegment6 && this.Name().Equals(((TextSegment6)(that)).GetString());
    }
    public override Int32 GetHashCode() 
    {
        Int32 hash = m_instance.GetHashCode();
        return hash;
    }
    public override string DisplayName()
    {
        return m_instance;
    }
    public override string ToString()
    {
        string sign = string.Empty;
        if(this.IsEnabled()) sign = StringTable5.Lookup(-844751364);
        return sign + this.m_instance;
    }
}
