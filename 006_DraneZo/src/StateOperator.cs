/*
 * Wraps a FontReference as an operator whose Process does nothing and returns true. Serialization,
 * equality, hashing and cloning are all based on that one reference.
 */
using System;
using System.Runtime.Serialization;

[Serializable]
internal sealed class StateOperator : CloneableBase, ISerializable
{
    FontReference name;

    public StateOperator(FontReference name) : base(StringDecoder2.GetString(1580211350), true)
    {
        this.name = name;

    }

    public StateOperator(SerializationInfo info, StreamingContext context) :
        base(StringDecoder2.GetString(1580211350), true)
    {
        // Reads the value under the same decoded key that GetObjectData writes, so the two keys
        // must stay identical.
        this.name = (FontReference)info.GetValue(StringDecoder2.GetString(1580697201), typeof(FontReference));
    }


    public void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        info.AddValue(StringDecoder2.GetString(1580697201), this.name, typeof(FontReference));
    }


    public override bool Process(ExecutionContext context)
    {
        return true;
    }

    public override string GetDescription()
    {
        return StringDecoder2.GetString(1580211350);
    }

    public FontReference GetState()
    {
        return this.name;
    }

    public void SetState(FontReference value)
    {
        this.name = value;
    }

    /// <summary>
    /// Hash and equality both delegate to the reference, so a null reference makes either one throw
    /// NullReferenceException.
    /// </summary>
    public override int GetHashCode()
    {
        return name.GetHashCode();
    }

    public override bool Equals(object obj)
    {
        if (obj is StateOperator)
            return this.name.Equals(((StateOperator)obj).name);
        return false;
    }

    /// <summary>
    /// The clone shares the same FontReference instance.
    /// </summary>
    public override object Clone()
    {
        object cloned = new StateOperator(this.name);
        return cloned;
    }

    public override string GetSummary()
    {
        return ToString();
    }

    public override string ToString()
    {
        // label comes from the base class; the null-conditional operator makes a null reference
        // print as an empty tail.
        return StringDecoder2.GetString(1580423844) + label + StringDecoder2.GetString(1580423844) + this.name?.ToString();
    }
}
