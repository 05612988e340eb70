/*
 * Holds a server URL as a processing token that appends itself to the execution context; it
 * serializes the URL under the key ServerUrl and compares equal to any other instance.
 */
using System;
using System.Runtime.Serialization;

[Serializable]
internal sealed class TextToken2 : CloneableBase
{
    private string serverUrl = string.Empty;

    public TextToken2() : base("ServerURL", true)
    {
    }

    public TextToken2(string url) : base("ServerURL", true)
    {
        serverUrl = url;
    }

    /// <summary>
    /// Reads the same key that GetObjectData writes; the two keys must match for a round trip.
    /// </summary>
    public TextToken2(SerializationInfo info, StreamingContext context) : base("ServerURL", true)
    {
        serverUrl = (string)info.GetValue("ServerUrl", typeof(string));
    }

    public void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        info.AddValue("ServerUrl", serverUrl, typeof(string));
    }

    public override bool Process(ExecutionContext context)
    {
        context.Append((ProtocolMessage)this);
        return true;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override string GetDescription()
    {
        return "ServerURL";
    }

    /// <summary>
    /// Equality ignores the URL, so the hash uses only the type to stay consistent with Equals.
    /// </summary>
    public override int GetHashCode()
    {
        return GetType().GetHashCode();
    }

    public override bool Equals(object obj)
    {
        return obj is TextToken2;
    }

    public override object Clone()
    {
        return new TextToken2();
    }

    public override string GetSummary()
    {
        return ToString();
    }

    public override string ToString()
    {
        return StringDecoder2.GetString(1580423844) + label + StringDecoder2.GetString(1580445852) + serverUrl + StringDecoder2.GetString(1580423844);
    }
}
