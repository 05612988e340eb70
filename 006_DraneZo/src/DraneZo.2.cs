/*
 * Defines a serializable kind tag that names itself with a decoded string, and a token that
 * carries one integer code. The token's equality, hash, clone and text form all depend only on
 * that code. It serializes the code under one key and reads it back under the same key.
 */
using System;
using System.Runtime.Serialization;
[Serializable]
internal sealed class KindTag : DescriptorBase3
{
    public override string GetKindName()
    {
        return StringDecoder2.GetString(1580225812);
    }
}
[Serializable]
internal sealed class CodeToken : CloneableBase
{
    private int code;
    /// <summary>
    /// Both constructors pass the same decoded string and true to the base.
    /// </summary>
    public CodeToken(int value) : base(StringDecoder2.GetString(1580225206), true)
    {
        code = value;
    }
    public CodeToken(SerializationInfo info, StreamingContext context) : base(StringDecoder2.GetString(1580225206), true)
    {
        // Reads the key SaveState writes, so a saved token comes back with the same code.
        code = (int)info.GetValue(StringDecoder2.GetString(1580227909), typeof(int));
    }
    public int GetCode()
    {
        int num = code;
        return num;
    }
    public override bool Process(ExecutionContext context)
    {
        // Appends itself to the context, then reports success.
        context.Append((ProtocolMessage)this);
        bool result = true;
        return result;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override string GetDescription()
    {
        return StringDecoder2.GetString(1580211343);
    }
    public override int GetHashCode()
    {
        // Hash is the code itself, matching Equals: two tokens with code 7 are equal and both hash
        // to 7.
        int num = code;
        return num;
    }
    public override bool Equals(object other)
    {
        bool flag = other != null && other is CodeToken && ((CodeToken)other).code == code;
        bool result;
        if (flag)
        {
            result = true;
        }
        else
        {
            result = false;
        }
        return result;
    }
    public override object Clone()
    {
        object obj = new CodeToken(code);
        return obj;
    }
    public override string GetSummary()
    {
        string text = ToString();
        return text;
    }
    public override string ToString()
    {
        // The same decoded string wraps the code on both sides.
        string text = StringDecoder2.GetString(1580423844) + code + StringDecoder2.GetString(1580423844);
        return text;
    }
    public void SaveState(SerializationInfo info, StreamingContext context)
    {
        string key = StringDecoder2.GetString(1580227909);
        info.AddValue(key, code, typeof(int));
    }
}
